/*
 * Shows a soup sprite that grows as the player collects items. It reads counts from the manMove on
 * the object named "man" and sets GameEnd once the collected share reaches 0.88.
 */
using UnityEngine;

public class SoupDisplay : MonoBehaviour
{
    public Sprite[] soupImage;
    private manMove man;
    private int itemCount;
    public int itemMax;
    private float time;
    public bool GameEnd;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<SpriteRenderer>().sprite = null;
        man = GameObject.Find("man").GetComponent<manMove>();
    }

    // Update is called once per frame
    void Update()
    {
        // time stops growing once it passes 1, so itemMax is copied only on frames while time is
        // between 0.5 and 1 second.
        if (time > 0.5 && time < 1)
        {
            itemMax = man.itemMax;
        }
        if (time > 1)
        {
            itemCount = man.waterMelonCount + man.iceCount;
            // Thresholds are checked from highest down, so the first match wins. For example, 4 of
            // 9 items gives 0.444 and selects soupImage[2]. Below 0.22 the sprite is left as it
            // is.
            if ((float)itemCount / itemMax >= 0.88)
            {
                transform.GetComponent<SpriteRenderer>().sprite = soupImage[4];
                GameEnd = true;
            }
            else if ((float)itemCount / itemMax >= 0.66)
            {
                transform.GetComponent<SpriteRenderer>().sprite = soupImage[3];
            }
            else if ((float)itemCount / itemMax >= 0.44)
            {
                transform.GetComponent<SpriteRenderer>().sprite = soupImage[2];
            }
            else if ((float)itemCount / itemMax >= 0.22)
            {
                transform.GetComponent<SpriteRenderer>().sprite = soupImage[1];
            }
        }
        else
        {
            time += Time.deltaTime;
        }
    }
}

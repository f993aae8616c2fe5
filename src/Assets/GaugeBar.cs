using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Fills a UI Image from the player's `thirty` value, where 100 means a full bar.
/// </summary>
public class GaugeBar : MonoBehaviour
{
    private manMove man;

    public int thirty;

    // Start is called before the first frame update
    void Start()
    {
        man = GameObject.Find("man").GetComponent<manMove>();
    }

    // Update is called once per frame
    void Update()
    {
        thirty=man.thirty;
        // Dividing by 100f keeps the division in float; integer division would give 0 for every
        // value below 100. Example: thirty 45 gives fillAmount 0.45.
        transform.GetComponent<Image>().fillAmount = thirty / 100f;
    }
}

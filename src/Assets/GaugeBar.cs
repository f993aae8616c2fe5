using UnityEngine;
using UnityEngine.UI;
public class GaugeBar : MonoBehaviour
{
    private manMove manv;

    public int thirty;

    // Start is called before the first frame update
    void Start()
    {
        manv = GameObject.Find("man").GetComponent<manMove>();
    }

    // Update is called once per frame
    void Update()
    {
        thirty=manv.thirty;
        transform.GetComponent<Image>().fillAmount = thirty / 100f;
    }
}

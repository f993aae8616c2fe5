using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Title screen: releasing Space starts the "main" scene.
/// </summary>
public class title : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Same full-screen 1350x1000 resolution that `manMove` sets.
        Screen.SetResolution(1350, 1000, true);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Space)){
            SceneManager.LoadScene("main");
        }
    }
}

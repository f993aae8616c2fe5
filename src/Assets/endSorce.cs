/*
 * Reveals the objects in end one by one, half a second apart, playing audioClip with each reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class endSorce : MonoBehaviour
{
    public GameObject[] end;
    public AudioClip audioClip;
    public AudioSource audio;

    void sound()
    {
        audio.clip = audioClip;
        audio.Play();
    }
    IEnumerator endGame()
    {
        for (int i = 0; i < 7; i++)
        {
            if (i < 6) {
                end[i].SetActive(true); sound();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    void Start()
    {
        // The coroutine runs to its first yield immediately, showing end[0], before this loop
        // hides end[1] to end[5].
        StartCoroutine(endGame());
        for (int i = 1; i < 6; i++)
        {
            end[i].SetActive(false);
        }
    }
}

/*
 * Keeps stage across scene loads; manMove raises or resets it.
 */
using UnityEngine;

public class stageSave : MonoBehaviour
{
    private void Awake() {
        DontDestroyOnLoad(this);
    }
    public int stage=1;
}

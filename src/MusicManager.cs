/*
 * Keeps its first instance alive across scene loads and destroys any later copy, so one such
 * object persists through scene changes.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    private static MusicManager instance;
    private void Awake() {
        if(instance != null && instance != this){
            Destroy(gameObject);
        }else{
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}

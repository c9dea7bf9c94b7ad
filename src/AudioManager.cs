/*
 * Keeps one scene-wide audio object whose AudioSource plays either of two serialized clips through
 * static calls. Awake keeps the first instance and destroys later copies, and Start must have run
 * before PlayFanfare or PlayMetalGear swap the clip and restart playback.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    [SerializeField]
    private AudioClip metalGearSolid;
    [SerializeField]
    private AudioClip fanfare;
    private AudioSource audioSource;
    private void Awake()
    {
        if(instance != null && instance != this){
            Destroy(gameObject);
        }else{
            instance = this;
        }
    }

    void Start()
    {
        instance.audioSource = GetComponent<AudioSource>();
    }

    public static void PlayFanfare(){
        instance.audioSource.clip = instance.fanfare;
        instance.audioSource.Play();
    }

    public static void PlayMetalGear(){
        instance.audioSource.clip = instance.metalGearSolid;
        instance.audioSource.Play();
    }
}

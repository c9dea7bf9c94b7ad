/*
 * Plays a meow or a scratch sound through one AudioSource on the same object.
 */
using UnityEngine;

public class MichuAnimation : MonoBehaviour
{
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip meow;
    [SerializeField]
    private AudioClip scratch;
    
    // Start is called before the first frame update
    void Start(){
        audioSource = GetComponent<AudioSource>();
    }

    public void Meow(){
        // Swapping the clip and calling Play cuts off whatever sound was playing.
        audioSource.clip = meow;
        audioSource.Play();
    }

    public void Scratch(){
        audioSource.clip = scratch;
        audioSource.Play();
    }
}

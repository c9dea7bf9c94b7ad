/*
 * Exposes the granny's Animator to other scripts and plays a random footstep clip each time Step
 * is called.
 */
using UnityEngine;

public class GrannyAnimation : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] steps;

    private AudioSource audioSource;
    [HideInInspector]
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    public void Step()
    {
        // The int overload of Random.Range excludes its top, so any index from 0 to Length-1 can
        // be picked.
        audioSource.clip = steps[Random.Range(0, steps.Length)];
        audioSource.Play();
    }
}

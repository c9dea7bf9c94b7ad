/*
 * A reaction asset that puts a clip on a given AudioSource and plays it after delay seconds; both
 * ImmediateReaction overloads do the same and ignore the passed objects.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Reaction/PlayAudio")]
public class AudioReaction : Reaction
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    public float delay;

    protected override void ImmediateReaction()
    {
        audioSource.clip = audioClip;
        audioSource.PlayDelayed(delay);
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour, GameObject gameObject)
    {
        audioSource.clip = audioClip;
        audioSource.PlayDelayed(delay);
    }
}

/*
 * A reaction base that runs ImmediateReaction only after delay seconds, using a coroutine started
 * on the caller's MonoBehaviour. Its Init and React hide the Reaction methods rather than override
 * them, so they run only through a DelayedReaction reference, as in ReactionCollection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class DelayedReaction : Reaction
{
    public float delay;
    protected WaitForSeconds wait;
    public void Init()
    {
        // Every later React reuses this one wait object, so Init must run before React.
        wait = new WaitForSeconds(delay);
        SpecificInit();
    }

    public void React(MonoBehaviour monoBehaviour){
        monoBehaviour.StartCoroutine(ReactCoroutine());
    }
    public void React(MonoBehaviour monoBehaviour, GameObject gameObject){
        monoBehaviour.StartCoroutine(ReactCoroutine(monoBehaviour, gameObject));
    }

    protected IEnumerator ReactCoroutine()
    {
        yield return wait;
        ImmediateReaction();
    }

    /// <summary>
    /// Waits for delay seconds, then runs the reaction on the given object.
    /// </summary>
    protected IEnumerator ReactCoroutine(MonoBehaviour monoBehaviour, GameObject gameObject)
    {
        yield return wait;
        ImmediateReaction(monoBehaviour, gameObject);
    }
}

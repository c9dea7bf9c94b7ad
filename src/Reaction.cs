/*
 * Base asset for reactions: Init runs SpecificInit, and each React overload calls the matching
 * ImmediateReaction at once, with the one-argument form ignoring its MonoBehaviour.
 */
using UnityEngine;

public abstract class Reaction : ScriptableObject
{
    public void Init()
    {
        SpecificInit();
    }

    protected virtual void SpecificInit(){
    }
    
    public void React(MonoBehaviour monoBehaviour){
        ImmediateReaction();
    }

    public void React(MonoBehaviour monoBehaviour, GameObject gameObject){
        ImmediateReaction(monoBehaviour, gameObject);
    }

    protected abstract void ImmediateReaction();
    protected abstract void ImmediateReaction(MonoBehaviour monoBehaviour, GameObject gameObject);
}

/*
 * Holds the reaction assets of an interactable and walks them in array order in Start and on each
 * React call, hosting their coroutines. Each entry is cast to DelayedReaction so that class's
 * hiding Init and React run and its reactions wait; other entries use the Reaction versions
 * directly.
 */
using UnityEngine;

public class ReactionCollection : MonoBehaviour
{
    public Reaction[] reactions = new Reaction[0];
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            // The as-cast gives null for other types, and Unity's bool conversion of null picks
            // the else branch.
            DelayedReaction delayedReaction = reactions[i] as DelayedReaction;
            if(delayedReaction){
                delayedReaction.Init();
            }else{
                reactions[i].Init();
            }
        }
    }

    public void React()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            DelayedReaction delayedReaction = reactions[i] as DelayedReaction;
            if(delayedReaction){
                delayedReaction.React(this);
            }else{
                reactions[i].React(this);
            }
        }
    }

    public void React(GameObject gameObject)
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            DelayedReaction delayedReaction = reactions[i] as DelayedReaction;
            if(delayedReaction){
                delayedReaction.React(this, gameObject);
            }else{
                reactions[i].React(this, gameObject);
            }
        }
    }
}

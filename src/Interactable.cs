/*
 * Marks an object the player can use: it holds the icon shown over the player and passes React
 * calls, with or without the acting object, to its ReactionCollection.
 */
using UnityEngine;

public class Interactable : MonoBehaviour
{
    public Sprite icon;

    [SerializeField]
    public ReactionCollection defaultReactionCollection;

    public void React(){
        defaultReactionCollection.React();
    }

    public void React(GameObject gameObject){
        defaultReactionCollection.React(gameObject);
    }
}

/*
 * A reaction that moves the acting object to the position of a serialized Transform; without an
 * object it only logs a message.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Reaction/Move")]
public class MoveReaction : Reaction
{
    [SerializeField]
    private Transform pointToMove;

    protected override void ImmediateReaction()
    {
        Debug.Log("Need a object to move");
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour, GameObject gameObject)
    {
        gameObject.transform.position = pointToMove.position;
    }

}

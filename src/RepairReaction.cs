using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName ="Reaction/Repair")]
public class RepairReaction : Reaction
{
    [SerializeField]
    private float timeToRepair;
    /// <summary>
    /// Kept on the asset, so SpecificInit sets it back to 0 on each load of the scene, and so does
    /// a repair that starts after one has finished.
    /// </summary>
    private float timeElapsed;

    private PlayerInteraction playerInteraction;

    protected override void SpecificInit()
    {
        timeElapsed = 0;
    }

    protected override void ImmediateReaction()
    {
        Debug.Log("REPAIR");
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour, GameObject gameObject)
    {
        playerInteraction = gameObject.GetComponent<PlayerInteraction>();
        playerInteraction.StartToRepair();
        if(timeElapsed >= timeToRepair){
            timeElapsed = 0;
        }
        // The coroutine runs on the calling collection, so stopping that component's coroutines
        // ends the repair.
        monoBehaviour.StartCoroutine(Repair(monoBehaviour));
        
    }

    IEnumerator Repair(MonoBehaviour monoBehaviour){
        while(timeElapsed < timeToRepair){
            if(GameManager.IsGameOver()){
                // Stopping all coroutines also ends this one at its next yield, so the bar still
                // updates once on game over.
                monoBehaviour.StopAllCoroutines();
            }
            timeElapsed+=Time.deltaTime;
            // A percentage of elapsed time; with timeToRepair 4 and 1 second elapsed it gives 25.
            float percent = timeElapsed * (100/timeToRepair);
            playerInteraction.UpdateRepair(Mathf.Round(percent));
            yield return null;
        }
        playerInteraction.FinishRepair();
    }
}

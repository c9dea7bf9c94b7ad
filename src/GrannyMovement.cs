/*
 * Walks a character back and forth along a list of waypoints, pausing at each one. Start puts her
 * on the first waypoint and remembers her facing scale and walking speed. Each frame, unless the
 * game is over, she faces her current target and steps toward it. On arrival a coroutine stops her
 * for a while and the index moves on to the next waypoint, wrapping to the first.
 */
using System.Collections;
using UnityEngine;

public class GrannyMovement : MonoBehaviour
{
    [SerializeField]
    private Transform[] wayPoints;
    [SerializeField]
    private int waitGranny;
    [SerializeField]
    private float grannySpeed;

    [HideInInspector]
    public int direction = 1;
    private float originalXScale;
    private float originalSpeed;
    private int wayPointsIndex = 0;
    
    Animator anim;

    // Start is called before the first frame update
    void Start(){
        transform.position = wayPoints[wayPointsIndex].transform.position;
        originalXScale = transform.localScale.x;
        originalSpeed = grannySpeed;

        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update(){
        if(!GameManager.IsGameOver()){
            grannyMovement();
        }
    }

    void grannyMovement(){
        anim.SetFloat("horizontalSpeed", grannySpeed);

        // For example, x = 2 and a target at x = 5 gives -3, so she faces right. When the x values
        // are equal, the else branch makes her face left.
        if(transform.position.x - wayPoints[wayPointsIndex].transform.position.x < 0){
            direction = 1;
            FlipCharacterDirection();
        }
        else{
            direction = -1;
            FlipCharacterDirection();
        }

        // She walks only when the target is at her exact height. A waypoint at another height gets
        // her placed on it at once, even while she is paused.
        if (transform.position.y == wayPoints[wayPointsIndex].transform.position.y) {
            transform.position = Vector2.MoveTowards(transform.position, wayPoints[wayPointsIndex].transform.position, grannySpeed * Time.deltaTime);
        }
        else{
            transform.position = wayPoints[wayPointsIndex].transform.position;
        }

        // MoveTowards lands exactly on the target when it is within one step, so this exact
        // comparison becomes true on arrival.
        if (transform.position == wayPoints[wayPointsIndex].transform.position) {
            StartCoroutine(WaitEvent());
            wayPointsIndex++;
        }

        if(wayPointsIndex == wayPoints.Length)
            wayPointsIndex = 0;
    }

    /// <summary>
    /// Speed is set to zero for waitGranny whole seconds, so MoveTowards makes no progress while
    /// she waits.
    /// </summary>
    IEnumerator WaitEvent(){
        grannySpeed = 0;
        yield return new WaitForSeconds(waitGranny);
        // After a pause she walks on at the speed she started with.
        grannySpeed = originalSpeed;
    }

    void FlipCharacterDirection(){
        Vector3 theScale = transform.localScale;
        theScale.x = originalXScale * direction;
        transform.localScale = theScale;
    }

}

/*
 * Casts a ray every frame along the granny's facing direction while the game is not over. A
 * Player-tagged hit makes her look shocked and calls GameManager.Lose, which sets the flag that
 * stops later checks; other hits and misses only draw debug lines.
 */
using UnityEngine;

public class GrannySight : MonoBehaviour
{
    public float distance;

    private GrannyAnimation grannyAnimation;
    private GrannyMovement grannyMovement;

    [SerializeField]
    private LayerMask watchableLayer;
    // Start is called before the first frame update
    void Start()
    {
        grannyAnimation = GetComponentInParent<GrannyAnimation>();
        grannyMovement = GetComponentInParent<GrannyMovement>();
        // This global setting makes every 2D query that starts inside a collider skip that
        // collider.
        Physics2D.queriesStartInColliders = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameManager.IsGameOver()){
            // A direction of 1 looks along local right; any other value looks along local left.
            Vector3 direction = grannyMovement.direction == 1 ? transform.right : -transform.right;
            // Only colliders on watchableLayer within distance units count, so a nearer collider
            // on that layer blocks sight of the player.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, distance, watchableLayer);
            if(hit.collider != null)
            {
                if(hit.collider.CompareTag("Player")){
                    grannyAnimation.anim.SetTrigger("shocked");
                    GameManager.Lose();
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                }else{
                    Debug.DrawLine(transform.position, hit.point, Color.blue);
                }
            }else{
                Debug.DrawLine(transform.position, hit.point, Color.green); 
            }
        }
    }
}

/*
 * Moves the player sideways from the horizontal input axis and flips the sprite to face the way it
 * moves. Update reads input and starts or stops a walking sound. FixedUpdate turns that input into
 * rigidbody velocity.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public int speed;
    public Animator anim;
    public bool isReparing;
    [SerializeField]
    private Transform playerBody;

    private int direction = 1;
    private float horizontalMove;
    private float originalXScale;

    private Rigidbody2D rb;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start(){
        rb = GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();

        originalXScale = playerBody.localScale.x;
    }

    // Update is called once per frame
    void Update(){
        // Input is ignored while repairing or after game over, which stops both the motion and the
        // walking sound.
        if(!isReparing && !GameManager.IsGameOver())
            horizontalMove = Input.GetAxis("Horizontal");
        else
            horizontalMove = 0;
            
        if(horizontalMove != 0 && !audioSource.isPlaying){
            audioSource.Play();
        }
        else if(horizontalMove == 0 && audioSource.isPlaying){
            audioSource.Stop();
        }
    }

    void FixedUpdate(){
        float move = speed * horizontalMove;

        anim.SetFloat("horizontalSpeed", Mathf.Abs(horizontalMove));

        // A product below zero means the movement opposes the current facing. For example,
        // direction 1 with move -3 gives -3, so she turns to -1.
        if(move * direction < 0){
            FlipCharacterDirection();
        }

        // The vertical velocity is kept, so gravity and jumps are not overwritten.
        rb.velocity = new Vector2(move, rb.velocity.y);
    }

    void FlipCharacterDirection(){
        direction *= -1;
        // Only the body child is flipped, not this object's own transform.
        Vector3 theScale = playerBody.localScale;
        theScale.x = originalXScale * direction;
        playerBody.localScale = theScale;
    }

}

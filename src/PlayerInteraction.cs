/*
 * Links the player to the Interactable trigger it stands in: entering shows the item's icon,
 * holding Jump fires the item's reactions with the player as the target, and leaving hides the
 * icon and resets the repair bar. The repair methods are called from reaction code to drive the
 * progress bar, the player's repair flag and animation; FinishRepair also disables the
 * interactable, swaps the sprite object and calls GameManager.Victory.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInteraction : MonoBehaviour
{
    private PlayerMovement playerMovement;
    [SerializeField]
    private GameObject playerIdea;
    [SerializeField]
    private GameObject playerProgressBar;
    [SerializeField]
    private TextMeshProUGUI percent;
    [SerializeField]
    private Slider percentSlider;
    public ChangeSpriteObj changeSpriteobje;


    private Interactable interactable;
    private bool isInteracting = false;
    private SpriteRenderer playerIdeaSprite;
    // Start is called before the first frame update
    void Start()
    {
        playerIdeaSprite = playerIdea.transform.Find("PlayerIdeaSprite").GetComponent<SpriteRenderer>();
        playerMovement = GetComponent<PlayerMovement>();
    }

    void Update()
    {
        // After FinishRepair disables the component, isActiveAndEnabled is false, so a finished
        // item ignores Jump.
        if(interactable != null && interactable.isActiveAndEnabled){
            if(Input.GetButton("Jump")){
                // WaitForInteractAgain clears this flag 0.5 seconds later, so a held button fires
                // the reactions again about twice a second.
                if(!isInteracting){
                  isInteracting =  true;
                  StartCoroutine(WaitForInteractAgain());
                  interactable.React(gameObject);
                }
            }
        }
    }

    public void StartToRepair(){
        playerIdea.SetActive(false);
        percent.text = "0%";
        percentSlider.value=0;
        playerProgressBar.SetActive(true);
        playerMovement.isReparing =true;
        playerMovement.anim.SetBool("isReparing",true);
    }

    public void StopToRepair(){
        percent.text = "0%";
        percentSlider.value=0;
        playerProgressBar.SetActive(false);
        playerMovement.isReparing =false;
        playerMovement.anim.SetBool("isReparing",false);
    }

    public void UpdateRepair(float amount){
        percent.text = amount + "%";
        percentSlider.value = amount;
    }

    public void FinishRepair(){
        percent.text = "100%";
        percentSlider.value= 100;
        playerProgressBar.SetActive(false);
        interactable.enabled = false;
        playerMovement.isReparing = false;
        playerMovement.anim.SetBool("isReparing",false);
        changeSpriteobje.repair();
        GameManager.Victory();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Every trigger entered replaces the stored target, and one without an Interactable leaves
        // it null.
        interactable = other.GetComponent<Interactable>();
        if(interactable != null){
            if(interactable.isActiveAndEnabled){
                playerIdeaSprite.sprite = interactable.icon;
                playerIdea.SetActive(true);
            }
        }   
    }

    private void OnTriggerExit2D(Collider2D other) {
        interactable = null;
        playerIdea.SetActive(false);
        StopToRepair();
    }

    IEnumerator WaitForInteractAgain(){
        yield return new WaitForSeconds(.5f);
        isInteracting = false;
    }
}

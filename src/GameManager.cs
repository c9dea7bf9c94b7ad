/*
 * Holds the game-over flag and ends the round: Victory and Lose each trigger a player animation,
 * set the flag, show the matching menu panel and play the matching AudioManager clip. Awake keeps
 * the first instance and destroys later copies.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public PlayerMovement playerMovement;
    public MenuScript menuScript;
    private bool isGameOver;

    private void Awake() {
        if(instance != null && instance != this){
            Destroy(gameObject);
        }else{
            instance = this;
        }
    }

    public static bool IsGameOver(){
        // With no instance this returns false, so GrannySight keeps looking when no GameManager
        // exists.
        if(instance == null){
            return false;
        }
        return instance.isGameOver;
    }

    public static void Victory(){
        instance.playerMovement.anim.SetTrigger("victory");
        instance.isGameOver = true;
        instance.menuScript.winGame();
        AudioManager.PlayFanfare();
    }

    public static void Lose(){
        instance.playerMovement.anim.SetTrigger("lose");
        instance.isGameOver = true;
        instance.menuScript.loseGame();
        AudioManager.PlayMetalGear();
    }
}

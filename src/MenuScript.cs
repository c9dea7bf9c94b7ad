/*
 * Hides the win and lose panels in Awake and shows one of them when GameManager calls winGame or
 * loseGame. ChangeScene loads a scene by build index, and ExitGame quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuScript : MonoBehaviour
{
    public GameObject WinUI;
    public GameObject LoseUI;
    private void Awake()
    {
        WinUI.SetActive(false);
        LoseUI.SetActive(false);
    }

    public void winGame(){
        WinUI.SetActive(true);
    }

    public void loseGame(){
        LoseUI.SetActive(true);
    }

    public void ChangeScene(int SceneNum)
    {
        Debug.Log(SceneNum+" escena cargada");
        SceneManager.LoadScene(SceneNum);
    }
    public void ExitGame()
    {
        Debug.Log("Salir del juego");
        Application.Quit();
    }
}

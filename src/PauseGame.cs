/*
 * Pause-menu actions: restart through GameManager, or go home through LoadingScene.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void RestartGame()
    {

        GameManager.instance.ReStart();
        
    }
    public void GoToHome()
    {

        // Time.timeScale persists across scene loads, so it is reset first.
        Time.timeScale = 1;
        Application.LoadLevel("LoadingScene");
        Loading.LevelToLoad = "Menu";
    }

}

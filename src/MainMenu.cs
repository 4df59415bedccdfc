/*
 * Handles main menu input: Escape or the quit action exits, the first start-action press shows the
 * players image, and the next press loads scene 2.
 */
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    private const int startAction = 4;
    private const int quitAction = 5;

    public GameObject playersImage;

    private Player inputPlayer;

    /// <summary>
    /// The first start press clears canCheck, so the else-if order in Update sends the next press
    /// to the scene load.
    /// </summary>
    private bool canCheck = true;
    private bool canStart = true;

    private void Start()
    {
        inputPlayer = ReInput.players.GetPlayer(0);
    }

    public void StartButton()
    {
        playersImage.SetActive(true);
        canCheck = false;
        canStart = true;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) || inputPlayer.GetButtonDown(quitAction))
        {
            Application.Quit();
        }
        else if(canCheck && inputPlayer.GetButtonDown(startAction))
        {
            StartButton();
        }
        else if(canStart && inputPlayer.GetButtonDown(startAction))
        {
            SceneManager.LoadScene(2);
        }
    }
}

/*
 * Holds one board cell's flags and keeps its obstacle and portal objects shown to match them:
 * SetBlocked shows the obstacle, EnableFinalSprite and DisableFinalSprite show and hide the portal
 * together with revealed, and ResetMe clears both flags and hides both objects.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    public int myRow;
    public int myColumn;
    public Transform myTransform;

    public bool isBlocked;
    public bool isFinal;
    /// <summary>
    /// True while the portal is shown; Matrix.GetFinalCellRevealed reads it.
    /// </summary>
    public bool revealed;

    public GameObject obstacleSprite;
    public GameObject portalSprite;

    private void Awake()
    {
        myTransform = transform;
    }

    public void ResetMe()
    {
        isBlocked = false;
        isFinal = false;
        obstacleSprite.SetActive(false);
        DisableFinalSprite();
    }

    public void SetBlocked()
    {
        isBlocked = true;
        obstacleSprite.SetActive(true);
    }

    /// <summary>
    /// Marks the exit without showing the portal; EnableFinalSprite shows it separately.
    /// </summary>
    public void SetFinal()
    {
        isFinal = true;
    }

    public void EnableFinalSprite()
    {
        portalSprite.SetActive(true);
        revealed = true;
    }

    public void DisableFinalSprite()
    {
        portalSprite.SetActive(false);
        revealed = false;
    }
}

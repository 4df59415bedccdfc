/*
 * Slides a character over one second: the MoveMeLerped coroutine records the start, target and
 * start time and raises canMove, Update interpolates while it is raised, and the coroutine lowers
 * it after the wait. Row and column are only stored; a slide leaves them unchanged, so callers set
 * them separately.
 */
using UnityEngine;
using System.Collections;

public class CharacterMoving : MonoBehaviour
{
    public Animator myAnimator;

    public const float timeOfMoving = 1;
    private float startTime;
    private Vector3 startPosition;
    private Vector3 targetPosition;

    private WaitForSeconds waitMoving = new WaitForSeconds(timeOfMoving);

    private bool canMove;

    private int currentRow;
    private int currentColumn;

    void Update()
    {
        if (canMove)
        {
            // The fraction is the share of the one-second span that has passed, so half a second
            // in gives the midpoint, and Lerp clamps it at 1.
            transform.position = Vector3.Lerp(startPosition, targetPosition, (Time.time - startTime) / timeOfMoving);
        }
    }

    public void SetMyPosition(Vector3 position, int currentRow, int currentColumn)
    {
        // Together with clearing canMove, this halts any slide in progress before the character is
        // teleported.
        StopAllCoroutines();
        canMove = false;
        this.currentRow = currentRow;
        this.currentColumn = currentColumn;
        transform.position = position;
    }

    public int GetMyRow()
    {
        return currentRow;
    }

    public int GetMyColumn()
    {
        return currentColumn;
    }

    public void SetMyRow(int row)
    {
        currentRow = row;
    }

    public void SetMyColumn(int column)
    {
        currentColumn = column;
    }

    public IEnumerator MoveMeLerped(Vector3 position)
    {
        startTime = Time.time;
        startPosition = transform.position;
        targetPosition = position;

        canMove = true;
        myAnimator.SetTrigger("Move");
        yield return waitMoving;
        myAnimator.SetTrigger("Idle");
        canMove = false;
    }
    
}

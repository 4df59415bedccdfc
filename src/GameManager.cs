using System.Collections;
using Rewired;
using UnityEngine;

/// <summary>
/// The game scene's start: makes a level, moves the character with actions 0 to 3 (the index
/// into MoveManager.myMoves) and makes the next level once the character stands on the exit.
/// </summary>
public class GameManager : MonoBehaviour
{
    public Matrix matrix;
    public CharacterMoving character;

    private ProveduralGeneration generation = new ProveduralGeneration();
    private Player inputPlayer;
    private bool isMoving;

    private void Start()
    {
        inputPlayer = ReInput.players.GetPlayer(0);
        NewLevel();
    }

    private void NewLevel()
    {
        generation.generateLevel(matrix);
        character.SetMyPosition(matrix.GetCellTransform(matrix.startRow, matrix.startColumn).position, matrix.startRow, matrix.startColumn);
    }

    private void Update()
    {
        for (int i = 0; i < MoveManager.myMoves.Length; i++)
        {
            if (!isMoving && inputPlayer.GetButtonDown(i))
            {
                StartCoroutine(Move(i));
            }
        }
    }

    /// <summary>
    /// The slide runs as the character's own coroutine, so that SetMyPosition can stop it.
    /// </summary>
    private IEnumerator Move(int type)
    {
        isMoving = true;
        Transform target = matrix.TryMove(character.GetMyRow(), character.GetMyColumn(), type, false);
        Vector2 position = matrix.GetLastPlayerMovePosition();
        character.SetMyRow((int)position.x);
        character.SetMyColumn((int)position.y);
        yield return character.StartCoroutine(character.MoveMeLerped(target.position));
        isMoving = false;
        if (matrix.GetIsOnEndingCell())
        {
            NewLevel();
        }
    }
}

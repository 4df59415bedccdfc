/*
 * Holds the 9 by 9 grid of cells and resolves single-step moves on it. Awake builds the 2D array
 * from the flat inspector array, InitializeMe resets every cell and sets the start, and TryMove
 * applies a MoveManager offset but refuses steps that leave the grid or land on a blocked cell.
 * TryMove keeps currentCell and lastPlayerMovePosition in step, so GetIsOnEndingCell and
 * GetLastPlayerMovePosition report the latest accepted position.
 */
using UnityEngine;

public class Matrix : MonoBehaviour
{
    public const int numberOfCell = 9;

    public Cell[] cellArray;
    public Cell[,] myCells = new Cell[numberOfCell, numberOfCell];

    public int startRow;
    public int startColumn;

    public int endRow;
    public int endColumn;

    private Cell currentCell;

    /// <summary>
    /// x holds the row and y the column of the last TryMove result, and a refused move counts as a
    /// result.
    /// </summary>
    public Vector2 lastPlayerMovePosition = new Vector2();

    private int tempRow;
    private int tempColumn;

    private Cell tempCell;


    private void Awake()
    {
        for (int i = 0; i < numberOfCell; i++)
        {
            for (int j = 0; j < numberOfCell; j++)
            {
                // The mapping is row-major: row 2, column 3 reads index 2 * 9 + 3 = 21, so
                // cellArray needs at least 81 entries.
                myCells[i, j] = cellArray[(i * numberOfCell) + j];
                myCells[i, j].myRow = i;
                myCells[i, j].myColumn = j;
            }
        }
    }

    public void InitializeMe(int startRow, int startColumn)
    {
        foreach (Cell cell in myCells)
        {
            cell.ResetMe();
        }

        this.startRow = startRow;
        this.startColumn = startColumn;
        currentCell = myCells[this.startRow, this.startColumn];
    }

    public void SetMyFinalCell(int endRow, int endColumn)
    {
        this.endRow = endRow;
        this.endColumn = endColumn;
        Debug.Log(endRow + "   " + endColumn);
    }

    public bool GetFinalCellRevealed()
    {
        return myCells[endRow, endColumn].revealed;
    }

    public void EnableFinalCell()
    {
        myCells[endRow, endColumn].EnableFinalSprite();
    }

    public void DisableFinalCell()
    {
        myCells[endRow, endColumn].DisableFinalSprite();
    }

    public Transform GetCellTransform(int row, int column)
    {
        return myCells[row, column].myTransform;
    }

    public bool CheckIfFinalByIndex(int row, int column)
    {
        return myCells[row, column].isFinal;
    }

    public Transform TryMove(int currentRow, int currentColumn, int type, bool isLast)
    {
        try
        {
            // horizontalMove shifts the row and verticalMove the column; from row 0, an offset of
            // -1 gives row -1 and the array access throws.
            tempRow = currentRow + MoveManager.myMoves[type].horizontalMove;
            tempColumn = currentColumn + MoveManager.myMoves[type].verticalMove;
            tempCell = myCells[tempRow, tempColumn];


            if (!tempCell.isBlocked)
            {
                currentCell = tempCell;
                lastPlayerMovePosition.x = tempRow;
                lastPlayerMovePosition.y = tempColumn;
            }
            else
            {
                lastPlayerMovePosition.x = currentRow;
                lastPlayerMovePosition.y = currentColumn;
                return myCells[currentRow, currentColumn].myTransform;
            }

            return tempCell.myTransform;
        }
        catch (System.IndexOutOfRangeException)
        {
            // An off-grid step, or a type outside the four moves, ends up here and leaves the
            // character where it was.
            lastPlayerMovePosition.x = currentRow;
            lastPlayerMovePosition.y = currentColumn;
            return myCells[currentRow, currentColumn].myTransform;
        }
    }

    public Vector2 GetLastPlayerMovePosition()
    {
        return lastPlayerMovePosition;
    }

    public bool GetIsOnEndingCell()
    {
        return currentCell.isFinal;
    }

}

/*
 * Lays out a level on a Matrix: it resets the grid at a given or random start, places the exit
 * portal, then blocks random cells. The portal must come first, because the safe path that
 * obstacles avoid is walked from the start toward endingPosition. No blocked cell lies on that
 * path, so the exit stays reachable through unblocked cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProveduralGeneration
{
    private Vector2 startingPosition;
    private Vector2 endingPosition;
    private int portalMinDistance = 4;
    private int numberOfObstacle = 15;
    
    public void generateLevel(Matrix matrix, int row, int column)
    {
        matrix.InitializeMe(row, column);
        this.startingPosition = new Vector2(row, column);
        generateField(matrix);
    }

    public void generateLevel(Matrix matrix)
    {
        // Random.Range with ints excludes the maximum, so row and column fall in 0 to 8.
        int row = Random.Range(0, matrix.myCells.GetLength(0));
        int col = Random.Range(0, matrix.myCells.GetLength(1));
        matrix.InitializeMe(row,col);
        this.startingPosition = new Vector2(row, col);
        generateField(matrix);
    }

    private void generateField(Matrix matrix)
    {
        generatePortal(matrix);
        generateObstacles(matrix);
    }

    private void generatePortal(Matrix matrix)
    {
        //setto il portale dell'uscita
        endingPosition.x = startingPosition.x;
        endingPosition.y = startingPosition.y;
        // The portal begins on the start cell, which fails the distance test, so at least one
        // random draw happens; a 9-wide grid always has a cell 4 away on some axis, so the loop
        // can end.
        while (!distanceCorrect(endingPosition.x,endingPosition.y))
        {
            endingPosition.x = Random.Range(0, matrix.myCells.GetLength(0));
            endingPosition.y = Random.Range(0, matrix.myCells.GetLength(1));
        }
        matrix.SetMyFinalCell((int)endingPosition.x, (int)endingPosition.y);
        matrix.myCells[(int)endingPosition.x, (int)endingPosition.y].SetFinal();
    }

    private bool distanceCorrect(float portalRow, float portalColumn)
    {
        // A gap on either axis alone is enough: from start (2,2), a portal at (6,3) passes because
        // the row gap is 4.
        if (Mathf.Abs(portalRow-startingPosition.x) >= portalMinDistance)
        {
            return true;
        }
        else if (Mathf.Abs(portalColumn - startingPosition.y) >= portalMinDistance)
        {
            return true;
        }
        return false;
    }

    private void generateObstacles(Matrix matrix)
    {
        //cell contiene la griglia intera
        Cell[,] cells = matrix.myCells;

        //ottengo le celle che non possono essere ostruite
        List<Cell> safeCells = generateSafeCells(cells);

        // Draws may repeat or land on safe cells, so at most 15 cells get blocked.
        for (int i = 0; i < numberOfObstacle; i++)
        {
            int row = Random.Range(0, matrix.myCells.GetLength(0));
            int col = Random.Range(0, matrix.myCells.GetLength(1));
            Cell currentCell = cells[row, col];
            if (allowedPosition(currentCell, safeCells))
            {
                currentCell.SetBlocked();
            }
        }
    }

    private List<Cell> generateSafeCells(Cell [,] cells)
    {
        List<Cell> safeCells = new List<Cell>();
        //metto in sicurezza le celle di partenza e arrivo
        safeCells.Add(cells[(int)endingPosition.x, (int)endingPosition.y]);
        safeCells.Add(cells[(int)startingPosition.x, (int)startingPosition.y]);
        // The walk begins at the start cell, which was added last; the exit was added first and is
        // added again when the walk reaches it.
        Cell currentCell = safeCells[safeCells.Count - 1];
        while (!finalPositionReached(currentCell))
        {
            int rowDirection = calculateDirection(currentCell.myRow,endingPosition.x);
            int colDirection = calculateDirection(currentCell.myColumn,endingPosition.y);
            // When both axes still differ, a coin flip picks which one to step. From (1,1) to
            // (5,2) the walk takes four row steps and one column step in random order, adding five
            // cells.
            int rand = Random.Range(0, 2);
            if (rowDirection == 0)
            {
                safeCells.Add(cells[currentCell.myRow, currentCell.myColumn + colDirection]);
            }
            else if (colDirection == 0)
            {
                safeCells.Add(cells[currentCell.myRow + rowDirection, currentCell.myColumn]);
            }
            else
            {
                if (rand == 0)
                {
                    safeCells.Add(cells[currentCell.myRow + rowDirection, currentCell.myColumn]);
                }
                else
                {
                    safeCells.Add(cells[currentCell.myRow, currentCell.myColumn + colDirection]);
                }
            }
            currentCell = safeCells[safeCells.Count - 1];
        }
        return safeCells;
    }

    private int calculateDirection(float startingPoint, float endingPoint)
    {
        // Returns the sign of the gap: 1 toward larger indices, -1 toward smaller, 0 when aligned,
        // so each step moves one cell closer.
        if (endingPoint - startingPoint > 0)
        {
            return 1;
        }
        else if (endingPoint - startingPoint < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    private bool finalPositionReached(Cell lastCell)
    {
        // The float coordinates hold whole grid indices, so exact equality works here.
        if (lastCell.myRow == endingPosition.x && lastCell.myColumn == endingPosition.y)
        {
            return true;
        }
        return false;
    }

    private bool allowedPosition(Cell cell, List<Cell> safeCells)
    {
        foreach (Cell singleCell in safeCells)
        {
            if (singleCell.myRow == cell.myRow && singleCell.myColumn == cell.myColumn)
            {
                return false;
            }
        }
        return true;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

// The engine stand-in is static, one scene and one clock, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Loads the example's scene and runs its first frame, where Awake and Start are called.
    /// </summary>
    private static void Load(int scene)
    {
        // Engine.Load builds the scene at once, but its behaviours get Awake and Start only in the
        // next frame, so a zero-length frame runs them without moving the clock.
        Engine.scenes = Program.scenes;
        Engine.Load(scene);
        Engine.Frame(0);
    }

    [Fact]
    public void SplashPlaysTheClipThenLoadsTheMenuAndStartSkipsIt()
    {
        Load(0);
        // After 1.5 seconds the three-second clip set by Program.Splash is still playing; three
        // Plays make 4.5 seconds, past its end, so the menu is expected by then.
        Program.Play("");
        Assert.Equal(0, Engine.scene);
        Program.Play("");
        Program.Play("");
        Assert.Equal(1, Engine.scene);

        Load(0);
        Program.Play("start");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void MenuShowsThePlayersThenStartsTheGameOrQuits()
    {
        Load(1);
        Program.Play("start");
        Assert.True(Program.playersImage.activeSelf);
        Assert.Equal(1, Engine.scene);
        Program.Play("start");
        Assert.Equal(2, Engine.scene);

        Load(1);
        Application.quitRequested = false;
        // Both words are pressed for the same frame; the test expects Quit to be called and the
        // players image to stay hidden.
        Program.Play("quit start");
        Assert.True(Application.quitRequested);
        Assert.False(Program.playersImage.activeSelf);
    }

    /// <summary>
    /// Returns the first cell next to the character that a move reaches inside the grid, and
    /// that move's action.
    /// </summary>
    private static Cell NextCell(out int action)
    {
        // The loop has no end test: it returns at the first action, in myMoves order, whose
        // neighbour lies inside the grid, shifting the row by horizontalMove and the column by
        // verticalMove.
        for (action = 0; ; action++)
        {
            int row = Program.character.GetMyRow() + MoveManager.myMoves[action].horizontalMove;
            int column = Program.character.GetMyColumn() + MoveManager.myMoves[action].verticalMove;
            if (row >= 0 && row < Matrix.numberOfCell && column >= 0 && column < Matrix.numberOfCell)
            {
                return Program.matrix.myCells[row, column];
            }
        }
    }

    private static void AssertCharacterOn(Cell cell)
    {
        Assert.Equal(cell.myRow, Program.character.GetMyRow());
        Assert.Equal(cell.myColumn, Program.character.GetMyColumn());
        Assert.Equal(cell.myTransform.position, Program.character.transform.position);
    }

    [Fact]
    public void GameMovesTheCharacterAndBeginsANewLevelOnTheExit()
    {
        Load(2);
        Matrix matrix = Program.matrix;
        AssertCharacterOn(matrix.myCells[matrix.startRow, matrix.startColumn]);

        int action;
        Cell free = NextCell(out action);
        // ResetMe clears any obstacle or exit the generator put there, so the move is a plain
        // step.
        free.ResetMe();
        Program.Play(Program.actions[action]);
        AssertCharacterOn(free);

        NextCell(out action).SetBlocked();
        Program.Play(Program.actions[action]);
        AssertCharacterOn(free);

        Cell exit = NextCell(out action);
        // The character has not moved, so NextCell gives back the cell just blocked; ResetMe lifts
        // the block before SetFinal makes it the exit.
        exit.ResetMe();
        exit.SetFinal();
        Program.Play(Program.actions[action]);
        // Entering the exit makes GameManager build a new level and put the character on its
        // start, read here after that level was made.
        AssertCharacterOn(matrix.myCells[matrix.startRow, matrix.startColumn]);
        Assert.False(matrix.CheckIfFinalByIndex(matrix.startRow, matrix.startColumn));
    }

    /// <summary>
    /// Walks from the start through the cells that TryMove lets the player enter.
    /// </summary>
    private static bool ExitReachable(Matrix matrix)
    {
        // Breadth-first search over (row, column) pairs held in Vector2 x and y; cells are marked
        // when queued, so none is queued twice.
        bool[,] seen = new bool[Matrix.numberOfCell, Matrix.numberOfCell];
        Queue<Vector2> open = new Queue<Vector2>();
        open.Enqueue(new Vector2(matrix.startRow, matrix.startColumn));
        while (open.Count > 0)
        {
            Vector2 cell = open.Dequeue();
            if (cell.x == matrix.endRow && cell.y == matrix.endColumn)
            {
                return true;
            }
            for (int type = 0; type < MoveManager.myMoves.Length; type++)
            {
                matrix.TryMove((int)cell.x, (int)cell.y, type, false);
                Vector2 next = matrix.GetLastPlayerMovePosition();
                if (!seen[(int)next.x, (int)next.y])
                {
                    seen[(int)next.x, (int)next.y] = true;
                    open.Enqueue(next);
                }
            }
        }
        return false;
    }

    [Fact]
    public void LevelsPutTheExitFarFromTheStartAndKeepAFreePathToIt()
    {
        Load(2);
        Matrix matrix = Program.matrix;
        ProveduralGeneration generation = new ProveduralGeneration();
        for (int i = 0; i < 200; i++)
        {
            if (i % 2 == 0)
            {
                // Even rounds fix the start, e.g. i = 10 gives (1, 5) and i = 20 gives (2, 1),
                // covering rows and columns 0 to 8; odd rounds let the generator choose.
                generation.generateLevel(matrix, i % 9, i / 2 % 9);
                Assert.Equal(i % 9, matrix.startRow);
                Assert.Equal(i / 2 % 9, matrix.startColumn);
            }
            else
            {
                generation.generateLevel(matrix);
            }
            Assert.True(matrix.CheckIfFinalByIndex(matrix.endRow, matrix.endColumn));
            // The exit must lie at least four rows or four columns away: start (0, 0) with exit
            // (2, 4) passes, exit (3, 3) fails.
            Assert.True(Math.Abs(matrix.endRow - matrix.startRow) >= 4 || Math.Abs(matrix.endColumn - matrix.startColumn) >= 4);
            Assert.False(matrix.myCells[matrix.startRow, matrix.startColumn].isBlocked);
            Assert.False(matrix.myCells[matrix.endRow, matrix.endColumn].isBlocked);
            Assert.True(ExitReachable(matrix));
        }
    }

    [Fact]
    public void TryMoveEntersFreeCellsStopsAtBlocksAndEdgesAndFindsTheExit()
    {
        Load(2);
        Matrix matrix = Program.matrix;
        matrix.InitializeMe(4, 4);
        // Targets for types 0 to 3, the actions up, left, right and down: up lowers the row, left
        // lowers the column.
        int[,] expected = { { 3, 4 }, { 4, 3 }, { 4, 5 }, { 5, 4 } };
        for (int type = 0; type < 4; type++)
        {
            Assert.Same(matrix.myCells[expected[type, 0], expected[type, 1]].myTransform, matrix.TryMove(4, 4, type, false));
            Assert.Equal(new Vector2(expected[type, 0], expected[type, 1]), matrix.GetLastPlayerMovePosition());
        }
        matrix.myCells[3, 4].SetBlocked();
        Assert.Same(matrix.myCells[4, 4].myTransform, matrix.TryMove(4, 4, 0, false));
        Assert.Equal(new Vector2(4, 4), matrix.GetLastPlayerMovePosition());
        Assert.Same(matrix.myCells[0, 8].myTransform, matrix.TryMove(0, 8, 2, false));
        Assert.Equal(new Vector2(0, 8), matrix.GetLastPlayerMovePosition());

        matrix.SetMyFinalCell(2, 2);
        matrix.myCells[2, 2].SetFinal();
        Assert.True(matrix.CheckIfFinalByIndex(2, 2));
        Assert.False(matrix.CheckIfFinalByIndex(2, 3));
        matrix.EnableFinalCell();
        Assert.True(matrix.GetFinalCellRevealed());
        Assert.True(matrix.myCells[2, 2].portalSprite.activeSelf);
        matrix.DisableFinalCell();
        Assert.False(matrix.GetFinalCellRevealed());

        matrix.myCells[2, 1].SetBlocked();
        // Moving left from (2, 2) is stopped by the block at (2, 1), so the player stays on the
        // exit, yet GetIsOnEndingCell is false; only the move from (2, 3) that enters (2, 2)
        // counts.
        matrix.TryMove(2, 2, 1, false);
        Assert.False(matrix.GetIsOnEndingCell());
        matrix.TryMove(2, 3, 1, false);
        Assert.True(matrix.GetIsOnEndingCell());
    }

    [Fact]
    public void CharacterSlidesInOneSecondAndSetMyPositionStopsTheSlide()
    {
        Load(2);
        CharacterMoving character = Program.character;
        character.SetMyPosition(new Vector3(0, 0, 0), 0, 0);
        // StartCoroutine runs the slide to its first yield at once, so the Move trigger is already
        // set.
        character.StartCoroutine(character.MoveMeLerped(new Vector3(2, 0, 0)));
        Assert.Equal("Move", character.myAnimator.lastTrigger);
        Engine.Frame(0.5f);
        Assert.Equal(1, character.transform.position.x, 3);
        Engine.Frame(0.5f);
        Assert.Equal(new Vector3(2, 0, 0), character.transform.position);
        Assert.Equal("Idle", character.myAnimator.lastTrigger);

        character.StartCoroutine(character.MoveMeLerped(new Vector3(4, 0, 0)));
        Engine.Frame(0.5f);
        // Called 0.5 seconds into the slide toward x = 4, SetMyPosition stops it: the position
        // stays at 3 through the next second, and the stopped slide never sets Idle.
        character.SetMyPosition(new Vector3(3, 0, 0), 0, 3);
        Engine.Frame(1);
        Assert.Equal(new Vector3(3, 0, 0), character.transform.position);
        Assert.Equal("Move", character.myAnimator.lastTrigger);
    }

    [Fact]
    public void VibrationTestShakesThePadFourTimesStrongerEachTime()
    {
        Player pad = ReInput.players.GetPlayer(0);
        // The pad is shared and static, so its level is cleared to tell this test's vibrations
        // from earlier ones.
        pad.motorLevel = 0;
        Load(3);
        Engine.Frame(1.75f);
        Assert.Equal(0, pad.motorLevel);
        List<float> levels = new List<float>();
        for (int i = 0; i < 40; i++)
        {
            Engine.Frame(0.25f);
            if (levels.Count == 0 || levels[levels.Count - 1] != pad.motorLevel)
            {
                levels.Add(pad.motorLevel);
            }
        }
        Assert.Equal(4, levels.Count);
        Assert.True(levels[0] > 0);
        // levels has no back-to-back repeats, so matching its sorted distinct copy means it rises
        // strictly: four calls, each stronger.
        Assert.Equal(levels.OrderBy(level => level).Distinct(), levels);
    }
}

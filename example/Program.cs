using System;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Plays the Unity editor's part: builds the scenes in place of Unity's scene files, presses the
/// words read from standard input, runs the frames and shows the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// The build's scenes: 0 the splash, 1 the main menu, 2 the game, 3 the vibration test.
    /// </summary>
    public static readonly Action[] scenes = { Splash, Menu, Game, VibrationTest };
    /// <summary>
    /// Rewired actions 0 to 5.
    /// </summary>
    public static readonly string[] actions = { "up", "left", "right", "down", "start", "quit" };

    public static GameObject playersImage;
    public static Matrix matrix;
    public static CharacterMoving character;

    public static void Main(string[] args)
    {
        Engine.scenes = scenes;
        Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Show();
        }
    }

    /// <summary>
    /// Presses the words of one line in one frame, then plays a second and a half in frames of a
    /// tenth of a second.
    /// </summary>
    public static void Play(string line)
    {
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            int action = Array.IndexOf(actions, word);
            if (action >= 0)
            {
                ReInput.players.GetPlayer(0).buttons.Press(action);
            }
            else if (word == "space")
            {
                Input.keys.Press(KeyCode.Space);
            }
            else if (word == "escape")
            {
                Input.keys.Press(KeyCode.Escape);
            }
            else
            {
                Console.WriteLine("Unknown word: " + word);
            }
        }
        for (int frame = 0; frame < 15; frame++)
        {
            Engine.Frame(0.1f);
        }
    }

    /// <summary>
    /// In the game: # an obstacle, O the portal, @ the character, . a free cell.
    /// </summary>
    private static void Show()
    {
        if (Engine.scene == 1)
        {
            Console.WriteLine("Players image " + (playersImage.activeSelf ? "shown" : "hidden"));
        }
        else if (Engine.scene == 2)
        {
            for (int row = 0; row < Matrix.numberOfCell; row++)
            {
                string cells = "";
                for (int column = 0; column < Matrix.numberOfCell; column++)
                {
                    Cell cell = matrix.myCells[row, column];
                    if (cell.transform.position.Equals(character.transform.position))
                    {
                        cells += "@";
                    }
                    else
                    {
                        cells += cell.obstacleSprite.activeSelf ? "#" : cell.portalSprite.activeSelf ? "O" : ".";
                    }
                }
                Console.WriteLine(cells);
            }
        }
    }

    private static void Splash()
    {
        Splashscreen splashscreen = new GameObject("Splashscreen").AddComponent<Splashscreen>();
        splashscreen.image = splashscreen.gameObject.AddComponent<RawImage>();
        splashscreen.videoToPlay = new VideoClip { name = "intro", length = 3 };
    }

    private static void Menu()
    {
        playersImage = new GameObject("Players image");
        playersImage.SetActive(false);
        new GameObject("Main menu").AddComponent<MainMenu>().playersImage = playersImage;
    }

    /// <summary>
    /// The cell of row r and column c stands at (c, -r), so up on the board is up on the screen.
    /// </summary>
    private static void Game()
    {
        matrix = new GameObject("Matrix").AddComponent<Matrix>();
        matrix.cellArray = new Cell[Matrix.numberOfCell * Matrix.numberOfCell];
        for (int i = 0; i < matrix.cellArray.Length; i++)
        {
            Cell cell = new GameObject("Cell " + i).AddComponent<Cell>();
            cell.transform.position = new Vector3(i % Matrix.numberOfCell, -(i / Matrix.numberOfCell), 0);
            cell.obstacleSprite = new GameObject("Obstacle");
            cell.portalSprite = new GameObject("Portal");
            matrix.cellArray[i] = cell;
        }
        character = new GameObject("Character").AddComponent<CharacterMoving>();
        character.myAnimator = character.gameObject.AddComponent<Animator>();
        GameManager gameManager = new GameObject("Game manager").AddComponent<GameManager>();
        gameManager.matrix = matrix;
        gameManager.character = character;
    }

    private static void VibrationTest()
    {
        GameObject vibrationTest = new GameObject("Vibration test");
        vibrationTest.AddComponent<VibrationManager>();
        vibrationTest.AddComponent<Prova>();
    }
}

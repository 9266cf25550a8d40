/*
 * Plays the scene "Main" from typed commands until standard input ends, after registering and
 * loading it. Each line is a command word followed by space-separated arguments: pads sets the pad
 * names, axis sets one axis, run plays that many seconds and prints the state, reset restarts the
 * game and goto asks the menu for a scene. Any other word is ignored.
 */
using System;
using System.Globalization;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the host's part: loads "Main", takes typed lines in place of the pads and the buttons, and
// prints what the screen would show.
class Program
{
    static void Main()
    {
        MainScene.Register();
        SceneManager.LoadScene("Main");
        string strLine;
        while ((strLine = Console.ReadLine()) != null)
        {
            // The added space makes even a bare command split into at least two parts, so index 1
            // always exists; "run" alone gives ["run", ""], and the empty value then fails to
            // parse.
            var astrWords = (strLine + " ").Split(' ');
            var strValue = astrWords[1];
            switch (astrWords[0])
            {
                case "pads":
                    // "pads A,,B" gives the names "A", "", "B"; the tests find the player behind
                    // an empty name hidden.
                    Input.SetJoystickNames(strValue.Split(','));
                    break;
                case "axis":
                    // Invariant culture makes "0.5" parse the same under every system locale.
                    Input.SetAxis(strValue, float.Parse(astrWords[2], CultureInfo.InvariantCulture));
                    break;
                case "run":
                    Engine.Play(float.Parse(strValue, CultureInfo.InvariantCulture));
                    PrintScreen();
                    break;
                case "reset":
                    GameObject.Find("GameManager").GetComponent<GameManager>().ResetGame();
                    break;
                case "goto":
                    GameObject.Find("SceneMenu").GetComponent<BSceneManager>().GotoScene(strValue);
                    break;
            }
        }
    }

    static void PrintScreen()
    {
        var gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Console.WriteLine("time " + Time.fixedTime.ToString("F2", CultureInfo.InvariantCulture));
        foreach (var player in gameManager.Players)
        {
            var playerController = player.GetComponent<PlayerController>();
            var body = playerController.RobotModel.Find("Body").GetComponent<Renderer>();
            var circle = player.transform.Find("Circle").GetComponent<SpriteRenderer>();
            Console.WriteLine($"{player.name}{Shown(player.activeSelf)} at {player.transform.position} infected {playerController.IsInfected}"
                + $" stunned {playerController.IsStunned} body {body.material.color} circle{Shown(circle.enabled)}");
        }
        Console.WriteLine("GameOverPanel" + Shown(gameManager.GameOverPanel.activeSelf));
        foreach (var strName in new[] { "Main Camera", "Follow Camera", "Orbit Camera", "Follower", "Enemy" })
        {
            Console.WriteLine(strName + " at " + GameObject.Find(strName).transform.position);
        }
        Console.WriteLine("Arena edge holds " + GameObject.Find("Arena").transform.childCount + " blocks");
    }

    static string Shown(bool bolShown) => bolShown ? " shown" : " hidden";
}

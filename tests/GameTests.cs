/*
 * Checks the game by loading the example's scene through MainScene, setting pad names and axes on
 * Input, stepping time with Engine.Play and reading the resulting objects. Load prepares every
 * test the same way and plays one 0.02 s frame before fetching the manager, so assertions already
 * see the state after a first update. Standard error is redirected into Log, so tests can search
 * logged text such as the countdown or a refused scene name. Positions and directions are compared
 * within a tolerance rather than exactly.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads the example's scene "Main" and plays it through the frame loop, one at a time.
public class GameTests
{
    GameManager GameManager;
    readonly StringWriter Log = new StringWriter();

    public GameTests() => Console.SetError(Log);

    void Load(params string[] pads)
    {
        MainScene.Register();
        // Axes are cleared first so values set by an earlier test do not carry into this one.
        Input.ResetInputAxes();
        Input.SetJoystickNames(pads);
        SceneManager.LoadScene("Main");
        Engine.Play(0.02f);
        GameManager = Find("GameManager").GetComponent<GameManager>();
    }

    PlayerController Player(int player) => GameManager.Players[player - 1].GetComponent<PlayerController>();
    static Transform Find(string name) => GameObject.Find(name).transform;
    static Vector3 Facing(Transform transform) => transform.rotation * Vector3.forward;
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) => Assert.True((expected - actual).magnitude < tolerance);

    [Fact]
    public void PadsShowAndConnectTheirPlayersOnly()
    {
        for (int seed = 0; seed < 8; seed++)
        {
            // Seeds far apart pick differently.
            UnityEngine.Random.InitState(seed * 7919);
            Load("A", "", "B", "", "E");
            // Pads two and four have empty names and the fifth has no player, so only Player1 and
            // Player3 are shown, whatever the seed.
            Assert.Equal(new[] { true, false, true, false }, GameManager.Players.Select(player => player.activeSelf));
            Assert.False(Player(2).IsInfected || Player(4).IsInfected);
        }
        Load("", "", "", "", "E", "F");
    }

    [Fact]
    public void AxesPushThePlayerAndTurnItsModel()
    {
        Load("A");
        var body = Player(1).GetComponent<Rigidbody>();
        Vector3 Push(float horizontal, float vertical)
        {
            Input.SetAxis("HorizontalPlayer1", horizontal);
            Input.SetAxis("VerticalPlayer1", vertical);
            body.velocity = Vector3.zero;
            Engine.Play(0.02f);
            return body.velocity;
        }
        var full = Push(1, 0);
        // Full diagonal input must be no faster than full horizontal input, while half input gives
        // half the speed.
        Assert.Equal(full.magnitude, Push(1, 1).magnitude, 4);
        Assert.Equal(full.magnitude / 2, Push(0.5f, 0).magnitude, 4);
        Push(0, 0);
        Near(new Vector3(1, 0, 0), full.normalized);
        // After a frame with no input the model must still face +x, the heading of the last push.
        Near(new Vector3(1, 0, 0), Facing(Player(1).RobotModel));
    }

    [Fact]
    public void TwoPadsInfectOneOfThemAndOnePadNobody()
    {
        Load("A", "B");
        Engine.Play(0.02f);
        var infected = GameManager.Players.Single(player => player.GetComponent<PlayerController>().IsInfected);
        Assert.Contains(infected.name, new[] { "Player1", "Player2" });
        Assert.Equal(Color.black, infected.transform.Find("RobotModel").Find("Body").GetComponent<Renderer>().material.color);
        Load("A");
        Assert.False(Player(1).IsInfected);
    }

    [Fact]
    public void TouchPassesTheInfectionAndStunsForTwoSeconds()
    {
        Load("A", "B");
        (Player(1).IsInfected, Player(2).IsInfected) = (true, false);
        Input.SetAxis("HorizontalPlayer1", 1);
        Input.SetAxis("VerticalPlayer1", 1);
        // Player2 at (3, 0, 3) is six units off from Player1's (-3, 0, -3) in both x and z, so
        // both axes are pushed; 200 frames give four seconds to touch.
        for (int frame = 0; frame < 200 && !Player(2).IsInfected; frame++)
        {
            Engine.Play(0.02f);
        }
        Input.ResetInputAxes();
        var audio = Player(1).GetComponent<AudioSource>();
        Assert.True(Player(2).IsStunned && !Player(1).IsInfected && audio.isPlaying && audio.clip.name == "Infected");
        var circle = Player(2).transform.Find("Circle").GetComponent<SpriteRenderer>();
        var shown = Enumerable.Range(0, 50).Select(frame => { Engine.Play(0.02f); return circle.enabled; }).ToList();
        Assert.True(shown.Contains(true) && shown.Contains(false));
        // 50 frames of 0.02 s plus 1.1 s takes the time since the touch past the two-second stun.
        Engine.Play(1.1f);
        Assert.True(circle.enabled && !Player(2).IsStunned && !Player(1).IsInfected);
    }

    [Fact]
    public void GameIsOverWhenTheCountdownEnds()
    {
        Load();
        var infector = Find("PlayerInfector").GetComponent<PlayerInfector>();
        // With both limits at 1, the 1.1 s played next is expected to end the countdown.
        infector.MinimumTime = infector.MaximumTime = 1;
        Input.SetJoystickNames("A", "B");
        Engine.Play(1.1f);
        Assert.Contains("0", Log.ToString());
        Assert.True(GameManager.GameOver && GameManager.GameOverPanel.activeSelf);
        Input.SetAxis("HorizontalPlayer1", 1);
        Engine.Play(0.5f);
        // The pushed axis must not move Player1 from its start once the game is over.
        Near(new Vector3(-3, 0, -3), Find("Player1").position);
        Load("A");
        Engine.Play(0.1f);
        Assert.False(GameManager.GameOver);
    }

    [Fact]
    public void ResetGivesAFreshMainAndAnUnlistedSceneIsRefused()
    {
        Load("A", "B");
        GameManager.GameOver = true;
        Engine.Play(0.02f);
        GameManager.ResetGame();
        var fresh = Find("GameManager").GetComponent<GameManager>();
        Assert.False(fresh == GameManager || fresh.GameOver || fresh.GameOverPanel.activeSelf);
        Assert.DoesNotContain(fresh.Players, player => player.GetComponent<PlayerController>().IsInfected);
        Find("SceneMenu").GetComponent<BSceneManager>().GotoScene("Nowhere");
        Assert.Contains("Nowhere", Log.ToString());
        // A scene not in the build settings is only logged, so the same manager stays in place.
        Assert.Same(fresh, Find("GameManager").GetComponent<GameManager>());
    }

    [Fact]
    public void GroupCameraStandsOverTheConnectedPlayers()
    {
        Load("A", "", "B");
        Near(new Vector3(-3, 12, -10), Find("Main Camera").position);
        Load();
        Near(new Vector3(0, 12, -10), Find("Main Camera").position);
    }

    [Fact]
    public void FollowCameraClosesATenthOfTheGapEachFrame()
    {
        Load("A");
        var start = Find("Follow Camera").position;
        Find("Player1").position += new Vector3(10, 0, 0);
        Engine.Play(0.02f);
        // Moving Player1 10 units along x must move the follow camera 1 unit in one frame.
        Near(start + new Vector3(1, 0, 0), Find("Follow Camera").position);
    }

    [Fact]
    public void OrbitCameraCirclesPlayer1WhileFacingIt()
    {
        Load("A");
        var camera = Find("Orbit Camera");
        var start = camera.position - Find("Player1").position;
        Input.SetAxis("RotatePlayer1", 1);
        Engine.Play(0.5f);
        var toRobot = Find("Player1").position - camera.position;
        // start points from Player1 to the camera and toRobot the other way, so their sum stays
        // zero while the camera is still; above 4 means it has swung round. The distance, about
        // 6.7 from the start offset (0, 3, -6), must hold within 0.2.
        Assert.True((toRobot + start).magnitude > 4);
        Assert.Equal(start.magnitude, toRobot.magnitude, 0.2f);
        Near(toRobot.normalized, Facing(camera), 0.05f);
    }

    [Fact]
    public void FollowerKeepsItsOffsetInSelfOrWorldSpace()
    {
        Load("A");
        var follower = Find("Follower").GetComponent<TransformFollower>();
        var model = Player(1).RobotModel;
        Input.SetAxis("HorizontalPlayer1", 1);
        Engine.Play(0.1f);
        // The model faces +x after the push, so the offset (0, 2, -4) taken in its own space lands
        // at (-4, 2, 0).
        Near(model.position + new Vector3(-4, 2, 0), follower.transform.position);
        MainScene.SetSerialized(follower, "offsetPositionSpace", Space.World);
        MainScene.SetSerialized(follower, "lookAt", false);
        Engine.Play(0.02f);
        Near(model.position + new Vector3(0, 2, -4), follower.transform.position);
        Near(new Vector3(1, 0, 0), Facing(follower.transform));
        MainScene.SetSerialized(follower, "target", null);
        var position = follower.transform.position;
        Engine.Play(0.1f);
        Assert.Contains("Missing target", Log.ToString());
        Near(position, follower.transform.position);
    }

    [Fact]
    public void EdgeBlocksStandOnTheBorderCellsOnly()
    {
        Load();
        var arena = Find("Arena");
        var cells = new[] { -10, -5, 0, 5, 10 };
        var border = from x in cells from z in cells where Math.Abs(x) == 10 || Math.Abs(z) == 10 select new Vector3(x, 15, z);
        // Of the 25 cells, the 9 inner ones get no block, leaving 16, which are expected as
        // Arena's children in this x-then-z order.
        Assert.Equal(16, arena.childCount);
        // A block turns about its centre, 15 units above its base.
        Assert.All(border.Select((cell, i) => (cell, arena.GetChild(i))), block => Near(block.cell, block.Item2.TransformPoint(new Vector3(0, 15, 0))));
    }

    [Fact]
    public void EnemyWalksToItsGoalAndStops()
    {
        Load();
        Engine.Play(1);
        // The frame played by Load counts too: 1.02 s at 3.5 units per second is 3.57 units
        // towards the goal.
        Near(new Vector3(8 - 3.5f * 1.02f, 0, 8), Find("Enemy").position);
        Engine.Play(5);
        // Five more seconds cover the rest of the 16 units, and the enemy must stop on the goal
        // rather than pass it.
        Near(Find("Goal").position, Find("Enemy").position);
    }
}

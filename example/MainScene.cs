/*
 * Builds the scene "Main" from plain game objects and registers that builder by name, so loading
 * the scene runs Build. Build creates the manager, four players through CreatePlayer, three
 * cameras, a follower, the arena edge, an enemy with its goal and a scene menu. Player1's
 * transform, read back from the manager's list, is the shared target of the follow and orbit
 * cameras, and its RobotModel child is the follower's target. SetSerialized sets fields that are
 * not public.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

// The scene "Main" as its scene file would hold it, built from plain placeholder objects.
public static class MainScene
{
    public static void Register()
    {
        // Registering again replaces the builder, so this can run before every load.
        SceneManager.AddToBuildSettings("Main", Build);
    }

    static void Build()
    {
        // The manager comes first, so it marks the connected players before the others update.
        var gameManager = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        // The panel is created hidden; the tests read its being shown as the game being over.
        gameManager.GameOverPanel = new GameObject("GameOverPanel");
        gameManager.GameOverPanel.SetActive(false);

        gameManager.Players = new List<GameObject>
        {
            CreatePlayer(1, new Vector3(-3, 0, -3), new Color(1, 0, 0)),
            CreatePlayer(2, new Vector3(3, 0, 3), new Color(0, 0, 1)),
            CreatePlayer(3, new Vector3(-3, 0, 3), new Color(0, 1, 0)),
            CreatePlayer(4, new Vector3(3, 0, -3), new Color(1, 1, 0))
        };
        var player1 = gameManager.Players[0].transform;

        var cameraZoom = new GameObject("Main Camera", typeof(CameraZoom)).GetComponent<CameraZoom>();
        // With players 1 and 3 connected, centred at (-3, 0, 0), the tests expect the camera at
        // (-3, 12, -10).
        cameraZoom.YOffset = 12;
        cameraZoom.ZOffset = 10;

        var followCamera = new GameObject("Follow Camera", typeof(CameraFollow));
        followCamera.transform.position = new Vector3(-3, 6, -11);
        followCamera.GetComponent<CameraFollow>().target = player1;

        var cameraRotate = new GameObject("Orbit Camera", typeof(CameraRotate)).GetComponent<CameraRotate>();
        cameraRotate.transform.position = new Vector3(-3, 3, -9);
        cameraRotate.Robot = player1;
        cameraRotate.Player = 1;

        var follower = new GameObject("Follower", typeof(TransformFollower)).GetComponent<TransformFollower>();
        // This relies on CreatePlayer naming the child "RobotModel"; any other name makes Find
        // return null.
        SetSerialized(follower, "target", player1.Find("RobotModel"));
        SetSerialized(follower, "offsetPosition", new Vector3(0, 2, -4));

        new GameObject("PlayerInfector", typeof(PlayerInfector));
        new GameObject("PlayerSpawner", typeof(PlayerSpawner));

        var createEdge = new GameObject("Edge", typeof(CreateEdge)).GetComponent<CreateEdge>();
        createEdge.Blocks = new[] { new GameObject("Block", typeof(Renderer)), new GameObject("Rock", typeof(Renderer)) };
        createEdge.Container = new GameObject("Arena");
        // Steps of 5 from -10 to 10 give five cells per axis; the tests count 16 blocks, the
        // border of that 5 by 5 grid.
        createEdge.intXStart = createEdge.intZStart = -10;
        createEdge.intXEnd = createEdge.intZEnd = 10;
        createEdge.intXStep = createEdge.intZStep = 5;

        var goal = new GameObject("Goal");
        goal.transform.position = new Vector3(-8, 0, 8);
        var enemy = new GameObject("Enemy", typeof(NavMeshAgent), typeof(Enemy));
        enemy.transform.position = new Vector3(8, 0, 8);
        enemy.GetComponent<Enemy>().goal = goal.transform;

        new GameObject("SceneMenu", typeof(BSceneManager));
    }

    static GameObject CreatePlayer(int intPlayer, Vector3 position, Color color)
    {
        var player = new GameObject("Player" + intPlayer, typeof(PlayerController), typeof(Rigidbody), typeof(AudioSource)) { tag = "Player" };
        player.GetComponent<Rigidbody>().drag = 5;

        var robotModel = CreateChild("RobotModel", player);
        CreateChild("Body", robotModel, typeof(Renderer)).GetComponent<Renderer>().material.color = color;
        CreateChild("RegularEyes", robotModel, typeof(Renderer));
        CreateChild("Circle", player, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = color;
        player.transform.position = position;

        var playerController = player.GetComponent<PlayerController>();
        playerController.Player = intPlayer;
        playerController.RobotModel = robotModel.transform;
        // The tests compare this name after a touch passes the infection on.
        playerController.Infected = new AudioClip { name = "Infected" };
        return player;
    }

    static GameObject CreateChild(string name, GameObject parent, params Type[] components)
    {
        var child = new GameObject(name, components);
        // Parts are attached while the player is still at the origin, so SetParent keeps them at
        // local zero and the later move of the player carries them along.
        child.transform.SetParent(parent.transform);
        return child;
    }

    // Sets a private serialized field, as the scene file does.
    public static void SetSerialized(Component component, string field, object value)
    {
        // A name that GetField cannot find, such as a public or misspelt field, gives null, and
        // SetValue then throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}

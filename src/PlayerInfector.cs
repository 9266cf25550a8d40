/*
 * Runs the infection round. When at least two pads are connected and no robot is infected, it
 * infects a random connected player and starts a countdown in whole seconds. When that countdown
 * reaches zero with two or more pads still connected, it sets the GameManager's game-over flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerInfector : MonoBehaviour
{
    private GameManager GameManager;
    private List<GameObject> Players;

    public int MinimumTime = 120;
    public int MaximumTime = 180;

    private int InfectionTime;

    void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Players = GameManager.Players;
    }

    void Update()
    {
        // Fires whenever more than one player's pad is connected and no one is infected, and
        // starts a new countdown.
        if (GetConnectedPlayerCount() > 1 && !IsAPlayerInfected())
        {
            // The index covers the connected players only, so an unplugged slot is never infected.
            var connectedPlayers = Players.FindAll(player => player.GetComponent<PlayerController>().IsConnected);
            var intIndex = Random.Range(0, connectedPlayers.Count);
            connectedPlayers[intIndex].GetComponent<PlayerController>().IsInfected = true;
            // The upper bound is exclusive for ints, so the defaults give 120 to 179 seconds.
            InfectionTime = Random.Range(MinimumTime, MaximumTime);

            StartCoroutine(InfectionTimer());
        }

        // With MinimumTime above zero, the branch above sets a nonzero time before this check can
        // first see two connected pads, so it trips once a countdown has run out.
        if (GetConnectedPlayerCount() > 1 && InfectionTime == 0)
        {
            GameManager.GameOver = true;
        }
    }

    int GetConnectedPlayerCount()
    {
        string[] joystickNames = Input.GetJoystickNames();

        int intPlayerCount = 0;
        // Counts only the first Players.Count joystick slots, matching how GameManager pairs slots
        // with players.
        foreach (string strJoystickName in joystickNames.Take(Players.Count))
        {
            if (strJoystickName != "")
            {
                intPlayerCount++;
            }
        }

        return intPlayerCount;
    }

    bool IsAPlayerInfected()
    {
        foreach (GameObject player in Players)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();
            if (playerController.IsInfected)
            {
                return true;
            }
        }

        return false;
    }

    IEnumerator InfectionTimer()
    {
        yield return new WaitForSeconds(1f);
        // Each tick starts the next one, so the chain ends once the count reaches zero.
        if (InfectionTime > 0)
        {
            InfectionTime--;
            StartCoroutine(InfectionTimer());
        }
        Debug.Log(InfectionTime);
    }
}

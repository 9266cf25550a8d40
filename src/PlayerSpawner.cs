/*
 * Each frame, activates the player objects whose controllers report connected and deactivates the
 * rest. GameManager still updates the inactive players, so a reconnected pad brings its robot
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    private GameManager GameManager;
    private List<GameObject> Players;

    void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Players = GameManager.Players;
    }

    void Update()
    {
        foreach (GameObject player in Players)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();
            player.SetActive(playerController.IsConnected);
        }
    }
}

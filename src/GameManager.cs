/*
 * Holds the shared player list and the game-over flag. Each frame it pairs joystick slot i with
 * Players[i] to set connection state, and it shows the panel once GameOver is set; ResetGame
 * reloads the Main scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

class GameManager : MonoBehaviour
{
    public GameObject GameOverPanel;
    public List<GameObject> Players = null;
    public bool GameOver = false;

    public void Update()
    {
        HandlePlayerConnections();

        if (GameOver)
        {
            GameOverPanel.SetActive(true);
        }
    }

    void HandlePlayerConnections()
    {
        string[] joystickNames = Input.GetJoystickNames();

        int intPlayer = 0;
        foreach (string strJoystickName in joystickNames)
        {
            if (intPlayer >= Players.Count)
                break;

            // An empty joystick name marks the slot as unplugged. Players beyond the joystick
            // count keep their last state.
            Players[intPlayer].GetComponent<PlayerController>().IsConnected = strJoystickName != "";
            intPlayer++;
        }
    }

    public void ResetGame()
    {
        SceneManager.LoadScene("Main");
    }
}

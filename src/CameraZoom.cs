/*
 * Each frame, places the camera at the mean position of the connected players, raised by YOffset
 * and pulled back by ZOffset, with no smoothing. The player list is the same list object that the
 * GameManager holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    private GameManager GameManager;
    private List<GameObject> Players;

    public float YOffset;
    public float ZOffset;
    // Start is called before the first frame update
    void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Players = GameManager.Players;
    }

    // Update is called once per frame
    void Update()
    {
        var targetPosition = GetCenterPointBetweenPlayers();
        targetPosition.y += YOffset;
        targetPosition.z -= ZOffset;

        transform.position = targetPosition;
    }

    Vector3 GetCenterPointBetweenPlayers()
    {
        var centerPoint = Vector3.zero;
        float count = 0f;

        foreach (GameObject player in Players)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();

            if (playerController.IsConnected)
            {
                centerPoint += player.transform.position;
                count++;
            }
        }

        // Players at (0,0,0) and (4,0,2) average to (2,0,1). With no players connected, the camera
        // falls back to the origin plus the offsets.
        return count > 0 ? centerPoint / count : Vector3.zero;
    }
}

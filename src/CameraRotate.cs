using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public Transform Robot;
    public int Player = -1;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The axis name carries the player number, so player 1 reads "RotatePlayer1".
        float movementValue = Input.GetAxis("RotatePlayer" + Player);
        var movement = new Vector3(movementValue, 0, 0);

        // Facing the robot first makes the sideways move circle around it, at up to 10 units per
        // second.
        transform.LookAt(Robot);
        transform.Translate(movement * 10 * Time.deltaTime);
    }
}

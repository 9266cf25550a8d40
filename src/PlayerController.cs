/*
 * Drives one robot in a tag game. FixedUpdate applies stick input as force unless the game is over
 * or the robot is stunned. Update tints an infected robot black and blinks its circle while it is
 * stunned. A collision from an infected, unstunned robot passes the infection on and stuns the
 * receiver for two seconds through RemoveStun. The references found in Start, including the
 * GameManager found by object name, must exist before the other methods run.
 */
using System.Collections;
using UnityEngine;

class PlayerController : MonoBehaviour
{
    GameManager GameManager;

    Vector3 LocalVelocity;
    Rigidbody Rigidbody;

    Color OriginalBodyColor;
    Color OriginalEyeColor;
    Color OriginalCircleColor;

    Renderer BodyRenderer = null;
    Renderer EyesRenderer = null;
    SpriteRenderer CircleRenderer = null;

    public int Player = -1;
    public bool IsPlaying = false;
    public bool IsConnected = false;

    public bool IsInfected = false;
    public bool IsStunned = false;

    public float MovementSpeed = 25f;

    public Transform RobotModel = null;
    public AudioClip Infected = null;

    void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Rigidbody = GetComponent<Rigidbody>();

        BodyRenderer = RobotModel.Find("Body").GetComponent<Renderer>();
        EyesRenderer = RobotModel.Find("RegularEyes").GetComponent<Renderer>();
        CircleRenderer = transform.Find("Circle").GetComponent<SpriteRenderer>();

        OriginalBodyColor = BodyRenderer.material.color;
        OriginalEyeColor = EyesRenderer.material.color;
        OriginalCircleColor = CircleRenderer.color;
    }

    void Update()
    {
        if (GameManager.GameOver)
            return;

        if (IsInfected)
        {
            // Hides the circle for 0.2 of every 0.5 seconds. A fixedTime of 3.1 leaves 0.1 and
            // hides it, while 3.3 leaves 0.3 and shows it.
            if (IsStunned && (Time.fixedTime % 0.5) < 0.2)
            {
                CircleRenderer.enabled = false;
            }
            else
            {
                CircleRenderer.enabled = true;
            }

            BodyRenderer.material.color = Color.black;
        }
        else
        {
            BodyRenderer.material.color = OriginalBodyColor;
            EyesRenderer.material.color = OriginalEyeColor;
            CircleRenderer.color = OriginalCircleColor;
        }
    }

    private void FixedUpdate()
    {
        if (GameManager.GameOver)
            return;

        if (IsStunned)
            return;

        HandleMovement();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Because the infector must be unstunned, a freshly infected robot cannot pass the
        // infection back until its own stun ends.
        if (IsInfected && !IsStunned && collision.gameObject.tag == "Player")
        {
            PlayerController otherPlayerController = collision.gameObject.GetComponent<PlayerController>();
            otherPlayerController.IsInfected = true;
            otherPlayerController.IsStunned = true;

            // The coroutine runs on the manager, so hiding the other player does not stop it.
            GameManager.StartCoroutine(otherPlayerController.RemoveStun());

            IsInfected = false;

            gameObject.GetComponent<AudioSource>().clip = Infected;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public IEnumerator RemoveStun()
    {
        yield return new WaitForSeconds(2f);
        IsStunned = false;
        CircleRenderer.enabled = true;
    }

    void HandleMovement()
    {
        // Axis names end with the player number, so Player 2 reads HorizontalPlayer2 and
        // VerticalPlayer2.
        float horizontalInput = Input.GetAxis("HorizontalPlayer" + Player);
        float verticalInput = Input.GetAxis("VerticalPlayer" + Player);
        Vector3 movement = new Vector3(horizontalInput, 0, verticalInput);

        // Caps stick input at length 1, so a full diagonal (1,0,1) becomes about (0.71,0,0.71) and
        // is no faster than a straight push.
        if (movement.sqrMagnitude > 1)
        {
            movement = movement.normalized;
        }

        // Skipping zero input keeps the model's last facing while the stick is idle.
        if (movement != Vector3.zero)
        {
            Rigidbody.AddForce(movement * MovementSpeed);
            RobotModel.rotation = Quaternion.LookRotation(movement);
        }
    }
}

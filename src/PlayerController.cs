/*
 * Moves the rigidbody by inverted local input in FixedUpdate and handles jumping in Update. A jump
 * needs Space, a ground hit by a 0.5-unit downward raycast, and at least one second since the last
 * jump.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour

{
    public LayerMask PLAYER;
    private Rigidbody rb;
    public float speed;
    public float jumpForce;
    private float timeSinceJump;
    private bool startTimingJump;
    
    void Awake()
    {
    }

    void Start()
    {
        // Starting at 1 allows a jump right away.
        timeSinceJump = 1f;

        startTimingJump = true;
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        Jump();
        if (startTimingJump == true)
        {
            timeSinceJump += Time.deltaTime;
        }

    }
    // call my inputs
    private Vector2 GetMovementInput()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        return new Vector2(x, z);
    }

  

    void FixedUpdate()
    {
        Move();
        
    }
    void Move()
    {
        
        var x = Input.GetAxisRaw("Horizontal");
        var z = Input.GetAxisRaw("Vertical");

        // Unscaled by time, so speed is distance per physics step; at the default 50 steps per
        // second, speed 0.1 moves 5 units per second.
        Vector3 dir = new Vector3(-x, 0, -z) * speed;

        Vector3 moveToPosition = rb.position + rb.transform.TransformDirection(dir);
        rb.MovePosition(moveToPosition);
    }
    void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded() && timeSinceJump >= 1f)
        {
            rb.AddForce(0, jumpForce, 0, ForceMode.Impulse);

            // Resetting to zero starts the one-second cooldown counted in Update.
            timeSinceJump = 0f;

        }

    }

    bool isGrounded()
    {
        return Physics.Raycast(transform.position, Vector3.down, 0.5f);
    }

}

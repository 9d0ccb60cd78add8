/*
 * Drives a player that loads its starting stats from the GameManager object, then, every frame,
 * drains and regenerates energy and mana, spins while E is held, casts fireballs on Q and mirrors
 * the stats onto UI bars. It also moves the rigidbody along inverted local axes, jumps and pulls
 * the body down while airborne. Other scripts lower hp through TakeDmgPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player2 : MonoBehaviour
{
    public GameObject fireball;
    public Transform fireballSpawn;

    public Image hpBar;
    public Image xpBar;
    public Image manaBar;
    public Image energyBar;



    public float hp;
    public float xp;
    public float mana;
    public float energy;

    public Transform cam;
    public Rigidbody rb;

    // move
    public float speed;

    // jump
    public float jumpHeight;

    // groundcheck
    public Transform groundCheck;
    public float groundDistance;
    public LayerMask ground;
    private float timeSince;
    private bool startTiming;
    // if mouse is not clicked to move for feets it would take default positions to rotate
    public float x2;
    public float z2;

    Vector3 velocity;
    public bool isGrounded;
    public float gravity = -9.81f;
    public GameObject gameManager;


    void Start()
    {
        // default positions
        z2 = 1f;
        x2 = 1f;
    }
    void Awake()
    {
        // search for game handling object
        gameManager = GameObject.Find("GameManager");
        // Needs a scene object named GameManager that has a GameManager component, or these reads
        // throw.
        xp = gameManager.GetComponent<GameManager>().xp;
        mana = gameManager.GetComponent<GameManager>().mana;
        energy = gameManager.GetComponent<GameManager>().energy;
        hp = gameManager.GetComponent<GameManager>().health;
    }
    bool energystart;

    void Update()
    {
        // Drain is 15 per second, against regeneration of about 0.67 per second below, so the net
        // loss is about 14.3 per second; energy can dip slightly below zero on the last frame.
        if (energystart == true && energy > 0f)
        {
            energy -= Time.deltaTime * 15;
        }
        if (Input.GetKey(KeyCode.E) && energy > 0f)
        {
            energystart = true;

            transform.Rotate(Vector3.up * Time.deltaTime * 500);
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            // The flag clears only on release, so holding E after energy hits zero keeps it set
            // while drain stops.
            energystart = false;
        }


        // Systems
        if (mana < 100f)
        {
            mana += Time.deltaTime / 3;
        }
        if (energy < 100f)
        {
            energy += Time.deltaTime / 1.5f;
        }

        // Mana regenerates at one third per second, so a spent 20 takes 60 seconds to recover.
        if (Input.GetKeyDown(KeyCode.Q) && mana >= 20)
        {
            mana -= 20;
            Instantiate(fireball, fireballSpawn.position, fireballSpawn.rotation);
        }
        energyBar.fillAmount = energy / 100f;
        // The hp bar is full at hp 10, while the other bars fill at 100.
        hpBar.fillAmount = hp / 10f;
        xpBar.fillAmount = xp / 100f;
        manaBar.fillAmount = mana / 100f;

        // kinesis move
        // ground check	
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, ground);
        if (isGrounded && velocity.y < 0)
        {
            velocity.y = -2f;
        }

        // inputs
        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");
        // Axes are negated, so right input (x = 1) gives a local step of -speed per second on x,
        // rotated by the body at the MovePosition call.
        Vector3 d = new Vector3(-x, 0f, -z) * speed * Time.deltaTime;

        // saving default positions to be able rotate and continue rotation
        if (x == 1f)
        {
            x2 = 1f;
        }
        if (z == 1f)
        {
            z2 = 1f;
        }

        // move forward, back , left or right
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
        {
            Vector3 targetSpot = rb.position + rb.transform.TransformDirection(d);
            rb.MovePosition(targetSpot);

        }

        // jump
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // With gravity -9.81, the force is jumpHeight × 19.62, e.g. 58.86 for jumpHeight 3.
            rb.AddForce(Vector3.up * jumpHeight * -2f * gravity);
        }
        // jump down
        if (!isGrounded)
        {
            // The impulse adds up to about 1000 downward per second of airtime at any frame rate.
            rb.AddForce(Vector3.down * 1000 * Time.deltaTime, ForceMode.Impulse);
        }

    }
    public void TakeDmgPlayer(float dmg)
    {

        // No clamping happens here; negative damage heals.
        hp = hp - dmg;
    }



}

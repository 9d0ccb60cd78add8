/*
 * Handles first-person look and whatever the player aims at. Each physics step, a 5-unit ray from
 * this object can damage enemies on layers 12 and 14 or work the elevator buttons. Clicks are
 * latched in Update and used up in FixedUpdate. Mouse movement pitches this object and yaws its
 * parent, except while E is held and the player has energy left.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Camera : MonoBehaviour
{
    public GameObject player;
    public LayerMask enemy;
    public float mouseSensitivity;
    public GameObject DOOR1;
    public GameObject DOOR2;
    public GameObject Button1;
    public GameObject Button2;
    public int dmg;
    bool clicked;
    private void Awake()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
    void FixedUpdate()
    {
            RaycastHit hit;
            // The ray takes no layer mask, so it stops at the first collider of any layer within 5
            // units along this object's forward axis.
            if (Physics.Raycast (gameObject.transform.position, transform.TransformDirection (Vector3.forward), out hit, 5))
		    {
			    if(hit.collider.gameObject.layer == 12)
			    {
				    if(clicked)
                    {
                        hit.collider.gameObject.GetComponent<Enemy1>().getDamage(dmg);
                    }
                    if(Input.GetKey(KeyCode.E))
                    {
                        if(player.GetComponent<Player2>().energy > 0)
                        {
                            // Holding E deals damage on every physics step, not once. dmg / 3 is
                            // integer division, so dmg 10 gives 3 per step and any dmg below 3
                            // gives 0.
                            hit.collider.gameObject.GetComponent<Enemy1>().getDamage(dmg/3);
                        }
                    }
			    }
                if(hit.collider.gameObject.layer == 14)
			    {
                    Debug.Log("lool");
				    if(clicked)
                    {
                        hit.collider.gameObject.GetComponent<Enemy2>().getDamage(dmg);
                    }
                    if(Input.GetKey(KeyCode.E))
                    {
                        if(player.GetComponent<Player2>().energy > 0)
                        {
                            hit.collider.gameObject.GetComponent<Enemy2>().getDamage(dmg/3);
                        }
                    }
			    }
                // This uses the held button rather than the latched click, so the doors and
                // platform are triggered again on every step while the mouse is down over the
                // button.
                if(hit.collider.gameObject.name == "ElevButtonCollider" && Input.GetMouseButton(0))
                {
                    Debug.Log("a");
                    DOOR1.GetComponent<ElevDoor>().open = true;
            		DOOR2.GetComponent<ElevDoor>().open = true;
            		Button1.GetComponent<Button1>().go = true;
                }
                if(hit.collider.gameObject.name == "Button2" && Input.GetMouseButton(0))
                {
                    DOOR1.GetComponent<ElevDoor>().open = false;
            		DOOR2.GetComponent<ElevDoor>().open = false;
           			// The Button2 object's platform is driven through the same Button1 component
           			// as the first platform.
           			Button2.GetComponent<Button1>().go = true;
                }
		    }
            // Clearing the latch here means one click lands at most one full-damage hit, even on a
            // step where the ray hits nothing.
            clicked = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A click is kept for the next physics step, which may not come in this frame.
        if(Input.GetMouseButtonDown(0))
        {
            clicked = true;
        }
        // While E is held with energy above zero, Update returns before the look code, so the view
        // does not move.
        if(Input.GetKey(KeyCode.E))
        {
            if(player.GetComponent<Player2>().energy > 0)
            {
                return;
            }
        }
        float horizontal = Input.GetAxis("Mouse X");
        float vertical = Input.GetAxis("Mouse Y");

        Vector3 cam = transform.rotation.eulerAngles;
        Vector3 p = transform.parent.rotation.eulerAngles;

        // Subtracting makes moving the mouse up tilt the view up. Yaw is applied to the parent, so
        // pitch stays local to this object.
        cam.x -= vertical * mouseSensitivity;
        p.y += horizontal * mouseSensitivity;
        transform.rotation = Quaternion.Euler(cam);
        transform.parent.rotation = Quaternion.Euler(p);
    }
}

using UnityEngine;

public class Sword : MonoBehaviour
{
    public GameObject player;
    Animator animator;
    void Start()
    {

        animator = GetComponent<Animator>();
    }

    void Update()
    {
        // clicks on the mouse
        if (Input.GetMouseButton(0))
        {
            animator.SetBool("Click", true);

        }
        else
        {
            animator.SetBool("Click", false);
        }
        // spin while E is held and the player has energy left
        if (Input.GetKey(KeyCode.E) && player.GetComponent<Player2>().energy > 0f)
        {
            animator.SetBool("Spin", true);
        }
        else
        {
            animator.SetBool("Spin", false);
        }
        // right click on the mouse
        if (Input.GetMouseButton(1))
        {
            animator.SetBool("ClickRight", true);

        }
        else
        {
            animator.SetBool("ClickRight", false);
        }


    }
}

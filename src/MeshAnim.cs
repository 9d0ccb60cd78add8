/*
 * Drives the Animator's Attack bool from the attack flag that Enemy1 sets. Once the flag is set, a
 * one-second timer clears it. Setting it again within that second does not extend the window, so
 * Attack stays true for about one second from the first set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class MeshAnim : MonoBehaviour
{
    public bool attack;
    public Animator enemy;
    private float time;
    private bool start;
    void Start()
    {
    }

    void Update()
    {
        if(start == true)
        {
            time += Time.deltaTime;
        }
        if(time >= 1)
        {
            attack = false;
            start = false;
            time = 0;
        }
        if(attack == true)
        {
            start = true;
            enemy.SetBool("Attack", true);
        }
        else
        {
            enemy.SetBool("Attack", false);
        }
    }
}

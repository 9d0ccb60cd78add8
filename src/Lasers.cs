/*
 * An enemy bullet that flies forward at 10 units per second and destroys itself after 6 seconds.
 * When it overlaps the object named Player as a trigger, it calls TakeDmgPlayer(dmg) once and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Lasers : MonoBehaviour
{
    GameObject PLAYER;
    public int dmg;
    bool start;
    float time;
    void Start()
    {
        start = true;
    }
    void Update()
    {
        PLAYER = GameObject.Find("Player");
        if(start == true)
        {
            time += Time.deltaTime;
        }
        if(time >= 6)
        {
            Destroy(gameObject);
        }
        transform.Translate(Vector3.forward * 10 * Time.deltaTime);
    }
    void OnTriggerStay(Collider col)
    {
        if(col.gameObject.name == "Player")
        {
            col.gameObject.GetComponent<Player2>().TakeDmgPlayer(dmg);
            Destroy(gameObject);
        }
    }
}

/*
 * A player projectile that flies forward at 10 units per second and destroys itself after 6
 * seconds, a range of about 60 units. While isUpgraded is false, contact with an object on layer
 * 12 or 14 calls getDamage on that object's Enemy1 or Enemy2 and removes the projectile. An
 * upgraded projectile deals no damage here.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class FIREBALL : MonoBehaviour
{
    GameObject PLAYER;
    public LayerMask enemy;
    public bool isUpgraded;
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
    void OnCollisionStay(Collision col)
    {
        // The layer alone decides which component is fetched, so an object on layer 12 must carry
        // Enemy1 and one on layer 14 must carry Enemy2.
        if(col.gameObject.layer == 12)
        {
            if(isUpgraded == false)
            {
                col.gameObject.GetComponent<Enemy1>().getDamage(dmg);
                Destroy(gameObject);
            }
        }
        if(col.gameObject.layer == 14)
        {
            if(isUpgraded == false)
            {
                col.gameObject.GetComponent<Enemy2>().getDamage(dmg);
                Destroy(gameObject);
            }
        }
    }
}

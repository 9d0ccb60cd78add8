/*
 * A melee enemy that chases the object named Player with a NavMeshAgent and hits it after
 * sustained contact. Contact in OnCollisionStay starts the timeSince clock and stops the chase,
 * and Update advances the clocks. When timeSince reaches 0.4 during contact, the player takes dmg1
 * and MeshAnim plays the attack. Once contact ends and timeSince2 passes 0.6, the chase resumes.
 * getDamage, called by Camera and FIREBALL, lowers hp and flashes the mesh red; at zero hp the
 * enemy pays out xp and destroys itself.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

    public class Enemy1 : MonoBehaviour
    {
        public Material originalMat;
        public GameObject mesh;
        public float timeSinceColor;
        public bool startTimingColor;
        public float dmg1;
        public Vector3 playerV3;
        public NavMeshAgent agent;
        public GameObject player;
        public GameObject playerSCR;
        public float timeSince;
        public bool startTiming;
        public float timeSince2;
        public bool startTiming2;
        public GameObject raycastObj;
        public bool ok;
        public bool PlayerNotHitted;
        public int hp;
        public int xp;
        void Start()
        {
            // Both references point to the same object, found by name, so Start needs an active
            // object named Player in the scene.
            player = GameObject.Find("Player");
            playerSCR = GameObject.Find("Player");
            startTimingColor = false;
            timeSinceColor = 0f;
            ok = true;
            startTiming = false;
            startTiming2 = false;
            PlayerNotHitted = false;
            agent = GetComponent<NavMeshAgent>();
        }
        void FixedUpdate()
        {
            RaycastHit hit;
            if (Physics.Raycast (raycastObj.gameObject.transform.position, transform.TransformDirection (Vector3.forward), out hit, 1))
            {
                ok = true;
            }
        }
        void Update()
        {
            // Destroy takes effect after this frame, so the rest of Update still runs once.
            if(hp <= 0)
            {
                playerSCR.GetComponent<Player2>().xp = playerSCR.GetComponent<Player2>().xp + xp;
                Destroy(gameObject);
            }
            // The check comes before the increment, so originalMat returns on the first frame
            // after 0.25 seconds have been counted.
            if (timeSinceColor >= 0.25)
            {
                mesh.GetComponent<Renderer>().material = originalMat;
                startTimingColor = false;
                timeSinceColor = 0;
            }
            if (startTimingColor == true)
            {
                timeSinceColor += Time.deltaTime;
            }
            if(timeSince >= 1)
            {
                startTiming2 = true;
                startTiming = false;
            }
            // Example: after a hit at t=0, timeSince2 passes 0.6 around t=0.6 and PlayerNotHitted
            // is cleared. While the enemy is still touching the player, OnCollisionStay sets it
            // again on every step.
            if(timeSince2 >= 0.6f)
            {
                startTiming2 = false;
                PlayerNotHitted = false;
                timeSince2 = 0;
            }
            if(startTiming == true)
            {
                timeSince += Time.deltaTime;
            }
            if(startTiming2 == true)
            {
                timeSince2 += Time.deltaTime;
            }
            // While chasing, the agent is sent to the player's current position every frame.
            if(PlayerNotHitted == false)
            {
                playerV3 = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
                agent.SetDestination(playerV3);
            }
        }
        public void getDamage(int dmg)
        {
            // Reading .material gives this renderer its own material instance, so only this enemy
            // turns red until originalMat is assigned back.
            mesh.GetComponent<Renderer>().material.color = Color.red;
            startTimingColor = true;
            hp = hp - dmg;
        }
        void OnCollisionStay(Collision col)
        {
            if(col.gameObject == playerSCR)
            {
                Debug.Log("a");
            startTiming = true;
            PlayerNotHitted = true;
            ok = false;
                // Hits land only during contact. Contact at t=0 starts the clock and Update adds
                // frame time. The first contact step at or after 0.4 seconds deals dmg1 and resets
                // the count, which gives about one hit per 0.4 seconds of contact.
                if(timeSince >= 0.4f)
                {
                    startTiming2 = true;
                    startTiming = false;
                    mesh.GetComponent<MeshAnim>().attack = true;
                    playerSCR.GetComponent<Player2>().TakeDmgPlayer(dmg1);
                    timeSince = 0;
                }
            }
            else
            {
                timeSince = 0;
                startTiming2 = true;
                startTiming = false;
                if(startTiming == false && startTiming2 == false)
                {
                    PlayerNotHitted = false;
                }
            }
        }
        void OnCollisionExit(Collision col)
        {
            // Leaving contact drops the attack count to zero and starts timeSince2, so the chase
            // resumes within 0.6 seconds.
            if(col.gameObject == playerSCR)
            {
                startTiming = false;
                timeSince = 0;
                startTiming2 = true;
            }
        }
        void OnTriggerEnter(Collider col)
        {
            Debug.Log("c");
        }
    }

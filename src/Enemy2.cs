/*
 * A ranged enemy that chases the object named Player with a NavMeshAgent until the player enters
 * its trigger. It then stands still and fires bullet from raycastObj every 3 seconds until the
 * player leaves. PlayerNotHitted holds the mode: true means chase, false means hold and shoot.
 * Damage, the red flash and the xp payout on death work the same way as in Enemy1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

    public class Enemy2 : MonoBehaviour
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
        public Transform raycastObj;
        public bool ok;
        public bool PlayerNotHitted;
        public int hp;
        public int xp;
        public GameObject bullet;
        void Start()
        {
            player = GameObject.Find("Player");
            playerSCR = GameObject.Find("Player");
            startTimingColor = false;
            timeSinceColor = 0f;
            ok = true;
            startTiming = false;
            startTiming2 = false;
            PlayerNotHitted = true;
            agent = GetComponent<NavMeshAgent>();
        }
        void FixedUpdate()
        {
            
        }
        void Update()
        {
            // When the flag is false, the agent is sent to its own position, which stops it where
            // it stands.
            if(PlayerNotHitted == true)
            {
                playerV3 = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
                agent.SetDestination(playerV3);
            }
            else
            {
                agent.SetDestination(gameObject.transform.position);
            }
            if(hp <= 0)
            {
                playerSCR.GetComponent<Player2>().xp = playerSCR.GetComponent<Player2>().xp + xp;
                Destroy(gameObject);
            }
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
            // Once timeSince2 reaches 0.6, this switches to the hold-and-shoot mode even without a
            // trigger event.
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
        }
        public void getDamage(int dmg)
        {
            mesh.GetComponent<Renderer>().material.color = Color.red;
            startTimingColor = true;
            hp = hp - dmg;
        }
        void OnTriggerEnter(Collider col)
	    {
            // The player entering starts the firing loop and stops the chase. Any other collider
            // entering while the player is outside stops what is left of the loop.
            if(col.gameObject.name == "Player")
            {
                PlayerNotHitted = false;
                // Each entry starts a new chain of shots. A chain left over from an earlier entry
                // keeps its own timing, so a quick exit and re-entry can leave two chains running.
                StartCoroutine(Shoot());
            }
            else if(PlayerNotHitted == true)
            {
                StopCoroutine("Shoot");
            }
	    }
	    void OnTriggerExit(Collider col)
	    {
            if(col.gameObject.name == "Player")
            {
                PlayerNotHitted = true;
            }
	    }

        IEnumerator Shoot()
        {
          // Each run fires at most once. Example: the player enters at t=0 and shots fire at t=0
          // and t=3; if the player leaves at t=4, the run at t=6 finds the flag true and ends the
          // chain.
          if(PlayerNotHitted == false)
          {
            Instantiate(bullet, raycastObj.position, raycastObj.rotation);
            Debug.Log("xd");
            yield return new WaitForSeconds(3);
            // The next shot comes from a new run of Shoot, started by name and waited on, so the
            // loop is a chain of runs rather than one repeating body.
            yield return StartCoroutine("Shoot", 3.0f);
          }
        }
    }

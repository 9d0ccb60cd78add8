/*
 * Drives an elevator platform. Once another script sets go, the platform moves toward goTo1 at 1
 * unit per second for one second, then drifts back toward goTo2 at half that speed. The instance
 * with UpButton set also waits for the player to stay on its ElevFloor trigger, which sets Ustart.
 * After 5 seconds it copies the player's Player2 stats into GameManager and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Button1 : MonoBehaviour
{
	public GameObject gameManager;
	public GameObject player;
	public Transform goTo1;
	public Transform goTo2;
	public bool go;
	float time;
	bool start;
	public bool UpButton;
	public float Utime;
	public bool Ustart;
	public GameObject floor;
	bool go2;
	void Start()
	{
		go2 = false;
		go = false;
	}
	void Update()
	{
		//Elev going down
		if(start == true)
		{
			time += Time.deltaTime;
		}
		//Elev going up
		if(Ustart == true)
		{
			Utime += Time.deltaTime;
		}
		// This is the one-second window. Setting go at t=0 sets start, time then grows each frame,
		// and near t=1 go is cleared, so the return leg below runs in that same frame.
		if(time >= 1)
		{
			go = false;
			start = false;
			time = 0;
		}
		if(go == true)
		{
			start = true;
			float step = 1 * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, goTo1.transform.position, step);
			go2 = true;			
		}
		//Elev going up
		if(go2 == true && UpButton == true)
		{
			// Utime grows only while ElevFloor keeps Ustart set, and it is reset when the player
			// leaves, so all 5 seconds must be spent on the floor.
			if(Utime >= 5)
			{
				if(floor.GetComponent<ElevFloor>().isOn == true)
				{
					Debug.Log("a");
					// The stats are written before LoadScene, so the GameManager, which is kept
					// across loads, carries the player's current values.
					gameManager.GetComponent<GameManager>().xp = player.GetComponent<Player2>().xp;
					gameManager.GetComponent<GameManager>().mana = player.GetComponent<Player2>().mana;
					gameManager.GetComponent<GameManager>().energy = player.GetComponent<Player2>().energy;
					gameManager.GetComponent<GameManager>().health = player.GetComponent<Player2>().hp;
					SceneManager.LoadScene(1);
				}
			}
		}
		if(go == false)
		{
			if(gameObject.transform.position != goTo2.transform.position)
			{
				float step = 0.5f * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, goTo2.transform.position, step);
			}
		}
	}
}

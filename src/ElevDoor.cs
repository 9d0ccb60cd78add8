/*
 * Slides a door toward goTo at 1 unit per second while open is set, and back toward goTo2
 * otherwise. Camera and Clicking set the open flag. Start closes the door only when nextFloor is
 * false, so a nextFloor door keeps its inspector value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ElevDoor : MonoBehaviour
{
	public bool open;
	public Transform goTo;
	public Transform goTo2;
	public bool nextFloor;
	void Start()
	{
		if(nextFloor == false)
		{
			open = false;
		}
		
	}

	void Update()
	{
		if(open == true)
		{
			float step = 1 * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, goTo.transform.position, step);
		}
		if(open == false)
		{
			if(gameObject.transform.position != goTo2.transform.position)
			{
				float step = 1 * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, goTo2.transform.position, step);
			}
		}
	}
}

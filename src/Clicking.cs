/*
 * Each physics step this casts a 10-unit ray limited to the Clickable mask and logs the name of
 * whatever it hits. While the mouse is held over ElevButtonCollider or Button2, it opens or closes
 * both ElevDoors and sets go on the matching Button1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Clicking : MonoBehaviour
{
	public LayerMask Clickable;
	public GameObject DOOR1;
	public GameObject DOOR2;
	public GameObject Button1;
	public GameObject Button2;
	void FixedUpdate()
	{
		RaycastHit hit;
		if (Physics.Raycast (gameObject.transform.position, transform.TransformDirection (Vector3.forward), out hit, 10, Clickable))
		{
			Debug.Log(hit.collider.name);
			if(hit.collider.gameObject.name == "ElevButtonCollider" && Input.GetMouseButton(0))
			{
				DOOR1.GetComponent<ElevDoor>().open = true;
				DOOR2.GetComponent<ElevDoor>().open = true;
				Button1.GetComponent<Button1>().go = true;
			}
			if(hit.collider.gameObject.name == "Button2" && Input.GetMouseButton(0))
			{
				DOOR1.GetComponent<ElevDoor>().open = false;
				DOOR2.GetComponent<ElevDoor>().open = false;
				Button2.GetComponent<Button1>().go = true;
			}
        }
    }
}

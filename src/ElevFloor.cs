/*
 * A trigger volume that tracks whether the referenced Player object is inside it, compared by
 * reference. While the player is inside and the button's go is set, it sets Ustart on that
 * Button1. Leaving clears isOn, Ustart and Utime, which restarts the 5-second wait.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ElevFloor : MonoBehaviour
{
    public GameObject Player;
    public bool isOn;
    public GameObject button;
    void Start()
    {
        isOn = false;
    }

    void Update()
    {
        
    }
    void OnTriggerStay(Collider col)
	{
		if(col.gameObject == Player)
		{
			isOn = true;
			if(button.gameObject.GetComponent<Button1>().go == true)
			{
				button.gameObject.GetComponent<Button1>().Ustart = true;
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject == Player)
		{
			isOn = false;
			button.gameObject.GetComponent<Button1>().Ustart = false;
			button.gameObject.GetComponent<Button1>().Utime = 0;
		}
	}
}

/*
 * A component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Coll : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}

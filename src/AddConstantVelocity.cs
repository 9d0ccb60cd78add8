/*
 * Adds v3Force to the Rigidbody's velocity on every physics step, so the velocity keeps growing by
 * that amount each step.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class AddConstantVelocity : MonoBehaviour
{

	[SerializeField]
	Vector3 v3Force;

	void Start()
	{
	}

	void FixedUpdate()
	{
		GetComponent<Rigidbody>().velocity += v3Force;
	}
}

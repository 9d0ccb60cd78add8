/*
 * Moves this object to the player's position every frame and leaves its rotation unchanged.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class NewCamera : MonoBehaviour
{
    public Transform player;
    void Update()
    {
        transform.position = player.transform.position;
    }
}

/*
 * An empty component with no fields or methods, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class HealthBar : MonoBehaviour
{
 
}

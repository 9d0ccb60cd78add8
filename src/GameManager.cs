/*
 * Carries mana, health, energy and xp across scene loads and pushes them into the player's Player2
 * when it wakes. Button1 refreshes these values from the player before loading the next level.
 * Each frame it checks the player's hp and the F key, and either one reloads the active scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public float mana;
    public float health;
    public float energy;
    public float xp;
    private GameObject player;
    void Start()
    {
        
    }
    void Awake()
    {
        // Because the object survives scene loads, Awake's copy into the player runs once per
        // instance, not once per scene. It needs an active object named Player to exist at that
        // moment.
        DontDestroyOnLoad(transform.gameObject);
        player = GameObject.Find("Player");
        player.GetComponent<Player2>().mana = mana;
        player.GetComponent<Player2>().hp = health;
        player.GetComponent<Player2>().xp = xp;
        player.GetComponent<Player2>().energy = energy;
    }
    void Update()
    {
        player = GameObject.Find("Player");
        if(player.GetComponent<Player2>().hp <= 0)
        {
            // When the player dies, the scene reloads and this carried-over instance is removed.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Destroy(gameObject);
        }
        if(Input.GetKeyDown("f"))
        {
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(scene.name);
            Debug.Log(scene.name);
            // F also reloads the scene, but the instance is kept only when the active scene is
            // named Lvl2.
            if(scene.name != "Lvl2")
            {
                Destroy(gameObject);
            }
        }
    }
}

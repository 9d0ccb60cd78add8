// Plain stand-in for the Unity engine: materials, animator bools, HUD images, the nav agent and scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        public Color color;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        Material current;
        bool own;

        // The first read hands out the renderer's own copy, so a tint never reaches a shared material.
        public Material material
        {
            get
            {
                if (!own)
                {
                    current = new Material(current);
                    own = true;
                }
                return current;
            }
            set
            {
                current = value;
                own = false;
            }
        }

        public Material sharedMaterial { get { return current; } }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}

namespace UnityEngine.AI
{
    // Moves its object over the ground toward the destination after Update, facing the way it goes.
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        internal Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // Takes effect at the start of the next frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.pending = Array.IndexOf(Engine.scenes, sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scenes[Engine.active] };
        }
    }
}

// The scripts only name this namespace; a namespace without a type is not seen from another assembly.
namespace UnityEngine.Events
{
    class Unused
    {
    }
}

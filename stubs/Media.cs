// Stand-in for the Unity engine, not the engine: animation, sound, sprites, UI and scene loading.
// Clips and sprites are named objects; each change a player would see or hear is printed.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }

    // Keeps the values it is given where the host and tests can read them.
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);

        public void SetTrigger(string name)
        {
            values[name] = true;
            Host.Print(gameObject.name + " animator: " + name);
        }

        void Set(string key, object value)
        {
            if(!value.Equals(values.GetValueOrDefault(key)))
                Host.Print(gameObject.name + " animator: " + key + " = " + value);
            values[key] = value;
        }
    }

    // A clip plays until it is stopped.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public void PlayDelayed(float delay) => Host.StartCoroutine(this, Delayed(delay));

        void Start()
        {
            if(playOnAwake)
                Play();
        }

        public void Play()
        {
            isPlaying = true;
            Host.Print(clip?.name + " plays on " + gameObject.name);
        }

        public void Stop()
        {
            if(isPlaying)
                Host.Print(clip?.name + " stops on " + gameObject.name);
            isPlaying = false;
        }

        IEnumerator Delayed(float delay)
        {
            yield return new WaitForSeconds(delay);
            Play();
        }
    }

    public class SpriteRenderer : Component
    {
        Sprite shown;

        public Sprite sprite
        {
            get => shown;
            set
            {
                if(value != shown)
                    Host.Print(name + " shows " + value?.name);
                shown = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys every object not kept by DontDestroyOnLoad and builds the scene of that build index.
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                if(value != shown)
                    Host.Print(name + ": " + value);
                shown = value;
            }
        }
    }
}

// Stand-in for the Unity engine's components, its Android bridge, its UI and its ad service: each
// keeps or prints what the scripts ask of it, so the start can show it. No physics, sound or network:
// audio and particles do nothing.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic, freezeRotation;
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public void Play()
        {
        }

        public void Pause()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    // Prints each Java object made and each call on it; a static field reads as its own name.
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
            PlayerLoop.Print("new " + className);
        }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            PlayerLoop.Print(className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default;
        }

        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(field));
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isReady() => true;

        public static void Show() => PlayerLoop.Print("ad shown");
    }
}

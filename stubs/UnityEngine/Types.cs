// Stand-in for the Unity engine that lets the Landenix scripts run here; it is not Unity.
// Values, components and services that the scripts call; no rendering and no sound device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);

        static float Sqr(Vector2 v) => v.x * v.x + v.y * v.y;

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = MathF.Sqrt(Sqr(target - current));
            return distance <= maxDistanceDelta ? target : current + maxDistanceDelta / distance * (target - current);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(d * a.x, d * a.y);
        public static bool operator ==(Vector2 a, Vector2 b) => Sqr(a - b) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 lossyScale => localScale;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Sets the position at once, whereas Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = position;
    }

    public class Collider2D : Component
    {
        public float size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            var boxes = Engine.Boxes();
            for (int i = 0; i <= 100; i++)
                foreach (var c in boxes)
                    if (Engine.Overlap(c, start + i / 100f * (end - start), 0))
                        return new RaycastHit2D { collider = c };
            return default;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        Sprite _sprite;

        public Sprite sprite
        {
            get => Dead ? throw new System.InvalidOperationException("The SpriteRenderer has been destroyed") : _sprite;
            set => _sprite = value;
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        /// <summary>
        /// Prints the clip's name; no sound is played.
        /// </summary>
        public void Play() => Console.WriteLine("Playing " + clip.name);
    }

    public class WaitForSeconds
    {
        internal long until;

        public WaitForSeconds(float seconds) => until = Engine.ms + (long)(seconds * 1000);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();

        /// <summary>
        /// Returns the stored value, or 0 for an unknown axis; Unity smooths keyboard axes and
        /// throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Application
    {
        public static string loadedLevelName;

        /// <summary>
        /// Only records the name and empties the scene; no scene is loaded, and Program builds the
        /// layout when it sees the name change.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel " + name);
            loadedLevelName = name;
            Engine.Clear();
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): the components the scripts use. Nothing is
// drawn. A renderer covers one unit square scaled by its own localScale; an audio source prints
// the clip it starts while it is audible; bodies keep their velocity and gravity scale and the
// frame loop moves them by their velocity (no gravity fall, no collision engine: the host raises
// collisions with SendMessage).
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        private Material m_material;
        public bool enabled = true;

        public Material material
        {
            // The first read makes a new white material. Unity's renderer.material returns a copy
            // of the renderer's shared material instead.
            get { return m_material ?? (m_material = new Material()); }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.localScale); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;

        public void Clear()
        {
        }

        public void Play()
        {
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;

        public ContactPoint2D(Vector2 point)
        {
            this.point = point;
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider, ContactPoint2D[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        public Collider2D collider { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;

        public void Play()
        {
            Sound(clip);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            Sound(oneShot);
        }

        private void Sound(AudioClip played)
        {
            if (!mute && played != null)
            {
                // A one-shot of the source's own clip is printed as looping when loop is set, but
                // Unity's PlayOneShot never loops.
                Console.WriteLine("[sound] " + played.name + (loop && played == clip ? " (loop)" : ""));
            }
        }
    }

    /// <summary>An orthographic camera on a 1920 x 1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            // This gives the first camera on an active object, whatever its tag or enabled state.
            // Unity's Camera.main is the first enabled camera tagged MainCamera.
            get { return FindObjectOfType<Camera>(); }
        }

        public int pixelWidth
        {
            get { return 1920; }
        }

        public int pixelHeight
        {
            get { return 1080; }
        }

        private float PixelsPerUnit
        {
            get { return pixelHeight / (2f * orthographicSize); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (point.x - pixelWidth / 2f) / PixelsPerUnit, eye.y + (point.y - pixelHeight / 2f) / PixelsPerUnit, eye.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            return new Vector3((point.x - eye.x) * PixelsPerUnit + pixelWidth / 2f, (point.y - eye.y) * PixelsPerUnit + pixelHeight / 2f, point.z - eye.z);
        }
    }
}

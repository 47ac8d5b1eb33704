// Stand-in for Unity (UnityEngine): the components and assets that the scripts use, holding their
// values. Nothing is simulated, drawn or heard; colliders are met as spheres by Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity;
        public void AddForce(Vector3 force) => velocity += force;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal virtual float Radius => 0;
        internal Vector3 Centre => transform.position + transform.rotation * center;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override float Radius => System.Math.Max(size.x, System.Math.Max(size.y, size.z)) / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly Vector3 impulse;

        internal Collision(Collider other, Collider self)
        {
            gameObject = other.gameObject;
            impulse = Velocity(other) - Velocity(self);
        }

        static Vector3 Velocity(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody r ? r.velocity : Vector3.zero;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    // Remembers the clip that plays; each clip that has played keeps an AnimationState.
    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public void Play(string clip)
        {
            playing = clip;
            if (!states.ContainsKey(clip))
                states[clip] = new AnimationState();
        }

        public void CrossFade(string clip) => Play(clip);
        public bool IsPlaying(string clip) => playing == clip;
        public IEnumerator GetEnumerator() => states.Values.ToArray().GetEnumerator();

        internal override void Copied() => states = new Dictionary<string, AnimationState>(states);
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class MeshRenderer : Component { }

    public class MeshFilter : Component { }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class TerrainData : Object { }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class GUITexture : Behaviour
    {
        public Color color;
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = new Color(1, 1, 1, 1);
        public void SetFloat(string property, float value) { }
    }
}

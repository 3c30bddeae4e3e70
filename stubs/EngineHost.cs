// The host's part of the stand-in engine (not Unity): its player loop, kept small. A program or a
// test lays out a scene, then each call to Frame runs one frame with the keys it names held.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Seconds a frame takes at time scale 1.</summary>
        public static float step = 1f / 60f;
        /// <summary>Lays out the scene of that build index when it loads.</summary>
        public static Action<int> buildScene;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        /// <summary>Takes the prefab out of the scene and serves it to Resources.Load under its name.</summary>
        public static void AddPrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            Resources.assets[prefab.name] = prefab;
        }

        /// <summary>An empty scene, fresh prefs, no keys held, time at 0.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            invokes.Clear();
            touching.Clear();
            DOTween.Clear();
            PlayerPrefs.DeleteAll();
            Resources.assets.Clear();
            Input.held.Clear();
            Time.time = 0;
            Time.timeScale = 1f;
            SceneManager.active = 0;
            SceneManager.pending = null;
            buildScene = null;
        }

        public static void Run(int frames, params KeyCode[] keys)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(keys);
            }
        }

        /// <summary>Start and Update, due invokes, tweens, bodies, triggers, visibility, then destroys and scene loads.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.down = new HashSet<KeyCode>(keys.Except(Input.held));
            Input.held = new HashSet<KeyCode>(keys);
            float dt = Time.deltaTime = step * Time.timeScale;
            Time.time += dt;

            var behaviours = Components<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(b => b.enabled && b.gameObject.activeSelf && !b.destroyed))
            {
                b.Send("Update");
            }

            foreach (var call in invokes.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
            {
                if (!invokes.Remove(call) || call.target.destroyed || !call.target.gameObject.activeSelf)
                {
                    continue;
                }
                if (call.repeat > 0)
                {
                    call.due += call.repeat;
                    invokes.Add(call);
                }
                call.target.Send(call.method);
            }

            DOTween.Update(dt);

            // A body falls under gravity; a solid one lands on the top of any solid collider it comes down onto.
            foreach (var body in Components<Rigidbody2D>().Where(b => !b.isKinematic).ToList())
            {
                var t = body.transform;
                var col = body.GetComponent<Collider2D>();
                bool solid = col != null && col.enabled && !col.isTrigger;
                float bottom = t.position.y - (solid ? col.half.y : 0);
                body.velocity.y += Physics2D.gravity.y * body.gravityScale * dt;
                t.position += (Vector3)(body.velocity * dt);
                foreach (var ground in Colliders().Where(g => solid && g != col && !g.isTrigger && g.Overlaps(t.position, col.half)).ToList())
                {
                    float top = ground.transform.position.y + ground.half.y;
                    if (bottom >= top - 1e-3f)
                    {
                        t.position = new Vector3(t.position.x, top + col.half.y, t.position.z);
                        body.velocity.y = 0;
                    }
                }
            }

            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b.transform.position, b.half)
                        && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;

            var camera = Camera.main;
            foreach (var r in camera != null ? Components<MeshRenderer>().ToList() : new List<MeshRenderer>())
            {
                var d = r.transform.position - camera.transform.position;
                bool seen = r.enabled && Math.Abs(d.x) <= camera.orthographicSize * camera.aspect && Math.Abs(d.y) <= camera.orthographicSize;
                if (seen && !r.visible)
                {
                    SendAll(r.gameObject, "OnBecameVisible");
                }
                r.visible = seen;
            }

            doomed.ForEach(Remove);
            doomed.Clear();
            if (SceneManager.pending is int index)
            {
                SceneManager.pending = null;
                objects.ToList().ForEach(Remove);
                invokes.Clear();
                DOTween.Clear();
                SceneManager.active = index;
                Debug.Log($"SceneManager: load scene {index}");
                buildScene?.Invoke(index);
            }
        }

        internal static IEnumerable<T> Components<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>();

        internal static IEnumerable<Collider2D> Colliders() => Components<Collider2D>().Where(c => c.enabled);

        private static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
            {
                b.Send(message, args);
            }
        }

        private static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }
    }
}

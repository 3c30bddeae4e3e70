// Stand-in for Prime31's CharacterController2D (outside code): a small working replacement that moves
// its object's box against the level's boxes instead of casting rays.
using System;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class CharacterController2D : MonoBehaviour
    {
        public float skinWidth = 0.02f;
        public bool ignoreOneWayPlatformsThisFrame;
        public Vector3 velocity;

        public bool isGrounded { get; private set; }

        /// <summary>
        /// Vertical first, then horizontal. "Background" stops the box from every side; a
        /// "OneWayPlatform" only when the box comes down onto its top from above it.
        /// </summary>
        public void move(Vector3 deltaMovement)
        {
            var half = GetComponent<BoxCollider2D>().half;
            var start = transform.position;
            var p = start;
            var solids = EngineHost.Colliders().Where(c => c.gameObject != gameObject
                && (c.CompareTag("Background") || c.CompareTag("OneWayPlatform") && !ignoreOneWayPlatformsThisFrame)).ToList();

            p.y += deltaMovement.y;
            foreach (var s in solids.Where(s => s.Overlaps(p, half)))
            {
                float top = s.transform.position.y + s.half.y;
                if (deltaMovement.y <= 0 && (s.CompareTag("Background") || start.y - half.y >= top - 1e-3f))
                {
                    p.y = top + half.y;
                }
                else if (s.CompareTag("Background"))
                {
                    p.y = s.transform.position.y - s.half.y - half.y;
                }
            }

            p.x += deltaMovement.x;
            foreach (var s in solids.Where(s => s.CompareTag("Background") && s.Overlaps(p, half)))
            {
                p.x = s.transform.position.x + (deltaMovement.x > 0 ? -1 : 1) * (s.half.x + half.x);
            }

            isGrounded = deltaMovement.y <= 0 && solids.Any(s => Math.Abs(s.transform.position.x - p.x) < s.half.x + half.x
                && Math.Abs(s.transform.position.y + s.half.y - (p.y - half.y)) < 1e-3f);
            transform.position = p;
            if (Time.deltaTime > 0)
            {
                velocity = (p - start) / Time.deltaTime;
                velocity.y = isGrounded ? 0 : velocity.y;
            }
            ignoreOneWayPlatformsThisFrame = false;
        }
    }
}

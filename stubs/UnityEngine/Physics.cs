// Stand-in for the Unity engine's 2D physics and camera: gravity moves simulated bodies, and a body's
// circle that starts to overlap a trigger circle raises OnTriggerEnter2D.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static void Step(float dt)
        {
            if (dt <= 0)
            {
                return;
            }
            List<CircleCollider2D> _triggers = new List<CircleCollider2D>();
            List<Rigidbody2D> _bodies = new List<Rigidbody2D>();
            foreach (GameObject _go in GameObject.All.ToArray())
            {
                if (!_go.activeInHierarchy)
                {
                    continue;
                }
                CircleCollider2D _circle = _go.GetComponent<CircleCollider2D>();
                // Only circle triggers are gathered, so other collider shapes and non-trigger
                // contacts, which Unity handles, raise nothing here.
                if (_circle != null && _circle.isTrigger)
                {
                    _triggers.Add(_circle);
                }
                Rigidbody2D _body = _go.GetComponent<Rigidbody2D>();
                if (_body != null)
                {
                    _bodies.Add(_body);
                }
            }
            foreach (Rigidbody2D _body in _bodies)
            {
                if (!_body.simulated || !_body.awake)
                {
                    _body.touching.Clear();
                    continue;
                }
                // Exact for a constant pull, so a body follows the parabola drawn from its launch.
                Vector2 _g = gravity * _body.gravityScale;
                _body.transform.position = (Vector3)((Vector2)_body.transform.position + _body.velocity * dt + _g * (0.5f * dt * dt));
                _body.velocity = _body.velocity + _g * dt;
                CircleCollider2D _own = _body.GetComponent<CircleCollider2D>();
                if (_own == null)
                {
                    continue;
                }
                foreach (CircleCollider2D _trigger in _triggers)
                {
                    if (_trigger.gameObject == _body.gameObject)
                    {
                        continue;
                    }
                    bool _overlap = Vector3.Distance(_own.Center(), _trigger.Center()) < _own.WorldRadius() + _trigger.WorldRadius();
                    if (!_overlap)
                    {
                        _body.touching.Remove(_trigger);
                    }
                    else if (_body.touching.Add(_trigger))
                    {
                        foreach (Component _c in _body.gameObject.components.ToArray())
                        {
                            // Only the moving body's components get the message, though Unity also
                            // calls OnTriggerEnter2D on the trigger's own object. No exit or stay
                            // messages are sent here.
                            EngineHost.Send(_c as MonoBehaviour, "OnTriggerEnter2D", _trigger);
                        }
                    }
                }
            }
        }
    }

    public class Rigidbody2D : Component
    {
        Vector2 _velocity;
        internal bool awake = true;
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
        public float gravityScale = 1;
        public bool simulated = true;

        public Vector2 velocity
        {
            get { return _velocity; }
            set
            {
                _velocity = value;
                awake = true;
            }
        }

        public void WakeUp()
        {
            awake = true;
        }

        // A sleeping body stops where it is.
        public void Sleep()
        {
            awake = false;
            _velocity = Vector2.zero;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal Vector3 Center()
        {
            return transform.TransformPoint(offset);
        }

        internal float WorldRadius()
        {
            Vector3 _s = transform.lossyScale;
            return radius * System.Math.Max(System.Math.Abs(_s.x), System.Math.Abs(_s.y));
        }
    }

    public class Camera : Behaviour
    {
        // Half the height of the view, in world units.
        public float orthographicSize = 5;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }
    }
}

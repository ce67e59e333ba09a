// Stand-in for the Unity engine's Transform: a 2D parent chain with position, rotation about z and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent chain in which each level applies scale, then a turn about z, then its
    /// offset, and the parent setter recomputes local scale, angle and position so the world pose
    /// stays. Unlike Unity, rotation about x and y is ignored, and lossyScale is a plain product of
    /// local scales.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position, rotation and scale, as the engine does.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 _pos = position;
                float _angle = Angle();
                Vector3 _scale = lossyScale;
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (_parent != null)
                {
                    _parent.children.Add(this);
                }
                Vector3 _ps = _parent == null ? Vector3.one : _parent.lossyScale;
                localScale = new Vector3(Divide(_scale.x, _ps.x), Divide(_scale.y, _ps.y), Divide(_scale.z, _ps.z));
                localRotation = Quaternion.Euler(0, 0, _angle - (_parent == null ? 0 : _parent.Angle()));
                position = _pos;
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 _ps = _parent == null ? Vector3.one : _parent.lossyScale;
                return new Vector3(localScale.x * _ps.x, localScale.y * _ps.y, localScale.z * _ps.z);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }

        // Finds a descendant by a path of names such as "Music/BG/Button".
        public Transform Find(string path)
        {
            Transform _t = this;
            foreach (string _name in path.Split('/'))
            {
                _t = _t.children.Find(c => c.name == _name);
                if (_t == null)
                {
                    return null;
                }
            }
            return _t;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 _p = Turn(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z), localRotation.eulerAngles.z) + localPosition;
            return _parent == null ? _p : _parent.TransformPoint(_p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 _p = (_parent == null ? point : _parent.InverseTransformPoint(point)) - localPosition;
            _p = Turn(_p, -localRotation.eulerAngles.z);
            return new Vector3(Divide(_p.x, localScale.x), Divide(_p.y, localScale.y), Divide(_p.z, localScale.z));
        }

        internal float Angle()
        {
            return localRotation.eulerAngles.z + (_parent == null ? 0 : _parent.Angle());
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float _r = degrees * Mathf.Deg2Rad;
            float _c = (float)System.Math.Cos(_r);
            float _s = (float)System.Math.Sin(_r);
            return new Vector3(v.x * _c - v.y * _s, v.x * _s + v.y * _c, v.z);
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }
    }
}

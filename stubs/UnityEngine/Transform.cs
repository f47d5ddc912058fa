// Stands in for Unity's Transform: a local pose under a parent, with the world pose worked out
// through System.Numerics matrices.
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // The world pose stays as it was, as with Unity's SetParent(parent, true).
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;

                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);

                position = worldPosition;
                rotation = worldRotation;
                localScale = value == null ? worldScale : Vector3.From(worldScale.numerics / value.lossyScale.numerics);
            }
        }

        Numerics.Matrix4x4 localToWorld
        {
            get
            {
                Numerics.Matrix4x4 local = Numerics.Matrix4x4.CreateScale(localScale.numerics)
                    * Numerics.Matrix4x4.CreateFromQuaternion(localRotation.numerics)
                    * Numerics.Matrix4x4.CreateTranslation(localPosition.numerics);
                return parent == null ? local : local * parent.localToWorld;
            }
        }

        public Vector3 position
        {
            get => Vector3.From(localToWorld.Translation);
            set
            {
                Numerics.Matrix4x4.Invert(parent == null ? Numerics.Matrix4x4.Identity : parent.localToWorld, out Numerics.Matrix4x4 worldToParent);
                localPosition = Vector3.From(Numerics.Vector3.Transform(value.numerics, worldToParent));
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.From(Numerics.Quaternion.Inverse(parent.rotation.numerics)) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.From(parent.lossyScale.numerics * localScale.numerics);

        public Vector3 forward => Vector3.From(Numerics.Vector3.Transform(Vector3.forward.numerics, rotation.numerics));

        // Every Rotate turns about the object's own axes, as Unity's default Space.Self does.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation *= Quaternion.From(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.numerics), angle * Mathf.degreesToRadians));
        }
    }

    /// <summary>
    /// This adds nothing to Transform, whereas Unity's RectTransform carries anchors, a pivot,
    /// sizeDelta and rect.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}

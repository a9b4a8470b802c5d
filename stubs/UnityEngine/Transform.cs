// Stand-in for the Unity engine's Transform and RectTransform: a parent/child tree with local
// pose and world pose computed through the parents. Not Unity: a plain replacement.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            // This is a plain componentwise product that ignores the parents' rotations; Unity's
            // lossyScale comes from the world matrix, so a rotated child under a non-uniformly
            // scaled parent gives a different value there.
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        /// <summary>Re-parents keeping the world pose; a parent that is this transform or lies under it is refused.</summary>
        public void SetParent(Transform newParent)
        {
            if (!CanParentTo(newParent)) return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Attach(newParent);
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (worldPositionStays) SetParent(newParent);
            else SetParentLocal(newParent);
        }

        internal void SetParentLocal(Transform newParent)
        {
            if (CanParentTo(newParent)) Attach(newParent);
        }

        bool CanParentTo(Transform newParent)
        {
            for (Transform t = newParent; t != null; t = t.parentTransform)
                if (t == this) return false;
            return true;
        }

        void Attach(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(this);
            if (!wasActive && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
            if (wasActive && !gameObject.activeInHierarchy) Engine.StopCoroutinesIn(gameObject);
        }

        internal void CopyPose(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        /// <summary>Takes the place of another transform of the same object in the tree.</summary>
        internal void TakeOver(Transform other)
        {
            CopyPose(other);
            parentTransform = other.parentTransform;
            List<Transform> siblings = parentTransform != null ? parentTransform.children : Engine.roots;
            int index = siblings.IndexOf(other);
            if (index >= 0) siblings[index] = this;
            children.AddRange(other.children);
            foreach (Transform child in children) child.parentTransform = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // Here this is just the x and y of localPosition, with no anchors or pivot; in Unity
            // it is measured from the anchor reference point.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}

/*
 * Transform helpers for clearing child objects and adding a child made from a prefab.
 */
using UnityEngine;

namespace UI
{
    public static class TransformExtension
    {
        public static void DestroyChildren(this Transform trans)
        {
            foreach (Transform child in trans)
            {
                // Unity's Destroy is deferred to the end of the frame, so the children still count
                // as children until then.
                GameObject.Destroy(child.gameObject);
            }
        }

        public static Transform AddChildFromPrefab(this Transform trans, Transform prefab, string name = null)
        {
            Transform newChild = GameObject.Instantiate(prefab);
            // Passing false keeps the prefab's local position, rotation and scale under the new
            // parent instead of its world placement.
            newChild.SetParent(trans, false);
            if(name != null)
                newChild.gameObject.name = name;
            return newChild;
        }
    }
}

/*
 * Stores the eight corners of each tagged collider's bounds, taken once at Start, for FieldOfView
 * to trace rays toward. This only happens when an object named "FieldOfView" exists, and objects
 * tagged later are not added. Lookups return a copy of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class VertexDBForFieldOfView : MonoBehaviour
{
    Dictionary<GameObject, List<Vector3>> vertexDB = new Dictionary<GameObject, List<Vector3>>();
    public float length = 15f;
    
    private void Start()
    {
        GameObject fov = GameObject.Find("FieldOfView");
        if (!fov)
        {
           Debug.LogError("Your scene doesn't have FieldOfView. Find FieldOfView prefab in Prefab folder and add to your scene. Please check about this.");
            return;
        }

        CollectPositionListForFieldOfView("StaticCollisionObject");
        CollectPositionListForFieldOfView("MapCollisionObject");
        CollectPositionListForFieldOfView("DynamicCollisionObject");
    }

    void CollectPositionListForFieldOfView(string tagName)
    {
        foreach (GameObject collisionObject in GameObject.FindGameObjectsWithTag(tagName))
        {
            // The eight corners of the collider's bounds. A dynamic object's corners are kept as
            // offsets from its position, since FieldOfView adds its current position back.
            Bounds bounds = collisionObject.collider.bounds;
            Vector3 offset = new Vector3();
            if (tagName == "DynamicCollisionObject")
                offset = collisionObject.transform.position;

            List<Vector3> positionList = new List<Vector3>();
            for (int i = 0; i < 8; ++i)
            {
                // Bit 0 of i picks x, bit 1 picks y and bit 2 picks z. For example, i = 5 (binary
                // 101) gives max x, min y and max z.
                positionList.Add(new Vector3(
                    (i & 1) == 0 ? bounds.min.x : bounds.max.x,
                    (i & 2) == 0 ? bounds.min.y : bounds.max.y,
                    (i & 4) == 0 ? bounds.min.z : bounds.max.z) - offset);
            }

            vertexDB[collisionObject] = positionList;
        }
    }

    public List<Vector3> GetPositionListByGameobject(GameObject collisionObject)
    {
        // A new list is returned because FieldOfView adds offsets to it in place. An object that
        // was never stored makes the Dictionary indexer throw KeyNotFoundException.
        return new List<Vector3>(vertexDB[collisionObject]);
    }
}

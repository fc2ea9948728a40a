using System.Collections.Generic;
using UnityEngine;

public class VertexDBForFieldOfView : MonoBehaviour
{
    /// <summary>
    /// Keyed by object. The lookup throws KeyNotFoundException for an object without an entry. It
    /// returns a copy, so callers can offset points in place.
    /// </summary>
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
    }

    public List<Vector3> GetPositionListByGameobject(GameObject collisionObject)
    {
        return new List<Vector3>(vertexDB[collisionObject]);
    }
}

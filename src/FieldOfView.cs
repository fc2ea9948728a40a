/*
 * Builds a flat, fan-shaped mesh of what a viewer can see within radius and angle, cut short by
 * tagged colliders, and answers whether a point lies inside that area. Awake gathers the tagged
 * objects and the corner database. Start clamps the settings, adds the mesh components and
 * allocates the arrays. On each chosen FixedUpdate while the renderer is visible,
 * UpdateFieldOfViewPolygonProcess fills fieldOfViewVertex with world-space points in left-to-right
 * order. SetVertexPosition then turns them into local vertices and fan triangles, and UpdateMesh
 * uploads them. IsPositionInFieldOfView tests against the outline left by the last pass, in local
 * coordinates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FieldOfView : MonoBehaviour
{
    /// <summary>
    /// Ordered outline of the visible area. It holds world points while being built, and
    /// SetVertexPosition overwrites them with local points that IsInPolygon reads.
    /// </summary>
    private List<Vector3> fieldOfViewVertex = new List<Vector3>();
    public float radius = 10;
    public int fieldOfViewDetailLevel = 5;
    /// <summary>
    /// Capacity of the mesh arrays. When the outline outgrows it, it becomes Count times
    /// extendRatioForMeshVertexCount; for example, 25 points with a ratio of 1.2 gives 30.
    /// </summary>
    public int baseMeshVertexCount = 20;
    public float extendRatioForMeshVertexCount = 1.2f;
    /// <summary>
    /// Widens the search for nearby objects; a radius of 10 and a ratio of 1.5 search within 15
    /// units of the eye.
    /// </summary>
    public float extendRatioForFindCollisionObjects = 1.5f;
    /// <summary>
    /// Local-space height band that an object corner must fall in to be used as a ray target.
    /// </summary>
    public float minHeight = -0.5f;
    public float maxHeight = 0.5f;
    /// <summary>
    /// Signed angular spans in degrees, negative to the left of forward, that objects' visible
    /// edges already cover. Detail rays that fall inside a span are skipped.
    /// </summary>
    private List<ColInfo> colInfo = new List<ColInfo>();

    private struct ColInfo
    {
        public float minAngle;
        public float maxAngle;

        /// <summary>
        /// Swaps its arguments when needed, so minAngle never exceeds maxAngle whatever order the
        /// edges arrive in.
        /// </summary>
        public ColInfo(float min, float max)
        {
            if (min > max)
            {
                float temp = max;
                max = min;
                min = temp;
            }

            minAngle = min;
            maxAngle = max;
        }
    }

    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private Mesh mesh;

    private Vector3[] vertices;
    private Vector2[] uvs;
    private Color[] colors;

    private int[] triIndices;

    public Material material;
    public Shader shader;

    /// <summary>
    /// When set, object corners are not traced, and the outline comes only from the forward, detail
    /// and side rays.
    /// </summary>
    public bool forMobile;

    private Transform myTransform;

    private VertexDBForFieldOfView vertexDBForFieldOfView;

    private GameObject[] staticCollisionObject;
    private GameObject[] dynamicCollisionObject;
    private GameObject[] mapObjects;

    private bool down;

    private void Awake()
    {
        // Any tag other than "ViewUp" counts as down, which lowers the eye by 1.9 units in
        // EyePosition().
        if (gameObject.tag == "ViewUp")
            down = false;
        else
            down = true;

        useGUILayout = false;
        myTransform = transform;

        // The tagged objects are collected once here, so objects tagged later are not considered.
        staticCollisionObject = GameObject.FindGameObjectsWithTag("StaticCollisionObject");
        dynamicCollisionObject = GameObject.FindGameObjectsWithTag("DynamicCollisionObject");
        mapObjects = GameObject.FindGameObjectsWithTag("MapCollisionObject");
        GameObject vertexDBObject = GameObject.Find("VertexDBForFieldOfView");
        // If the database object is missing, vertexDBForFieldOfView stays unset and only the error
        // is logged.
        if (vertexDBObject)
        {
            vertexDBForFieldOfView = vertexDBObject.GetComponent<VertexDBForFieldOfView>();
        }
        else
        {
            Debug.LogError(
                "Your scene doesn't have VertexDBForFieldOfView. Find VertexDBForFieldOfView prefab in Prefab folder, and add to your scene. Please check about this.");
        }
    }

    private void Start()
    {
        EachValueCheckBeforeStart();

        if (!shader)
            shader = Shader.Find("Unlit/Transparent");

        // The mesh components are added at runtime, and the first upload has all-zero triangle
        // indices, so nothing shows until the first pass that runs.
        meshFilter = gameObject.AddComponent<MeshFilter>();
        mesh = meshFilter.mesh;

        meshRenderer = gameObject.AddComponent<MeshRenderer>();
        meshRenderer.renderer.sharedMaterial = material;
        meshRenderer.renderer.sharedMaterial.shader = shader;

        CreateMeshInfo();

        mesh.vertices = vertices;
        UpdateMesh();
    }

    /// <summary>
    /// Full opening in degrees, split evenly on either side of forward.
    /// </summary>
    public float angle = 0;

    public bool isDown()
    {
        return down;
    }

    private void EachValueCheckBeforeStart()
    {
        // Examples: -30 becomes 0, 450 becomes 90, and exactly 360 is kept.
        if (angle < 0.0f)
        {
            angle = 0;
        }

        else if (angle > 360.0f)
        {
            angle %= 360.0f;
        }

        if (radius < 0.0f)
        {
            radius = 0;
        }

        // With a level of 0, only the forward ray is cast between the two side rays.
        if (fieldOfViewDetailLevel < 0)
        {
            fieldOfViewDetailLevel = 0;
        }
    }

    /// <summary>
    /// The outline is recomputed only on frames whose Time.frameCount is a multiple of this value.
    /// A value of 3 runs on frames 3, 6, 9 and so on, and 0 runs on every FixedUpdate.
    /// </summary>
    public int calculateFovMeshPerFrameCount = 3;

    /// <summary>
    /// Scratch lists reused on every pass.
    /// </summary>
    private List<GameObject> candidateCollisionObject_ = new List<GameObject>();
    private List<Vector3> collisionPositionList_ = new List<Vector3>();
    private List<Vector3> candidatePositionList_ = new List<Vector3>();
    private List<Vector3> deletePosList_ = new List<Vector3>();

    private void FixedUpdate()
    {
        // When no camera renders the mesh, the outline from the last pass is kept as it is.
        if (!renderer.isVisible)
            return;

        if (calculateFovMeshPerFrameCount != 0 && (Time.frameCount % calculateFovMeshPerFrameCount != 0))
            return;

        // The settings are clamped again on every pass, so inspector edits are brought back into
        // range.
        EachValueCheckBeforeStart();
        UpdateFieldOfViewPolygonProcess();
        SetVertexPosition();
        UpdateMesh();
    }

    //핵심 로직, 시야 영역 계산
    //1. 장애물 검색 2. 광선 발사  3. 사용되는 vertex계산 디테일 레벨 계산 4.꼭지점 정렬.
    private void UpdateFieldOfViewPolygonProcess()
    {
        colInfo.Clear();
        fieldOfViewVertex.Clear();
        candidateCollisionObject_.Clear();

        FindCandidateCollisionObject(ref candidateCollisionObject_);
        if (candidateCollisionObject_.Count != 0 && !forMobile)
        {
            foreach (GameObject collisionObject in candidateCollisionObject_)
            {
                // Replaces collisionPositionList_ with a fresh copy of this object's eight bounds
                // corners from the database.
                GetPositionListByGameobject(collisionObject);

                if (collisionObject.tag == "DynamicCollisionObject")
                {
                    // A dynamic object's corners are stored as offsets, so its current position
                    // turns them back into world points.
                    Vector3 delta = collisionObject.transform.position;
                    for (int i = 0; i < collisionPositionList_.Count; ++i)
                    {
                        collisionPositionList_[i] = collisionPositionList_[i] + delta;
                    }
                }

                candidatePositionList_.Clear();
                // Traces rays from the eye to the corners, keeping the points where they hit this
                // object's collider inside the sector.
                MakeCandidatePositionByFaceWithEye(ref collisionPositionList_, ref candidatePositionList_,
                    collisionObject);

                // Then drops the hits that another candidate object hides behind a nearer surface.
                MakeValidVertexListByFaceWithEye(ref candidateCollisionObject_, ref candidatePositionList_,
                    collisionObject);

                if (candidatePositionList_.Count != 0)
                {
                    candidatePositionList_.Sort(
                        new FieldOfViewHelper.Vector3Sorter(EyePosition(), myTransform.forward, angle,
                            myTransform.up));
                    // After sorting, the first and last hits are this object's leftmost and
                    // rightmost visible points, and only these two join the outline.
                    fieldOfViewVertex.Add(candidatePositionList_[0]);
                    fieldOfViewVertex.Add(candidatePositionList_[candidatePositionList_.Count - 1]);
                    Vector3 min = candidatePositionList_[0];
                    // The extremes are flattened in local space, so their signed angles are
                    // measured from local forward about local up.
                    min = myTransform.InverseTransformPoint(min);
                    min.y = 0.0f;


                    Vector3 max = candidatePositionList_[candidatePositionList_.Count - 1];
                    max = myTransform.InverseTransformPoint(max);
                    max.y = 0.0f;

                    colInfo.Add(
                        new ColInfo(
                            FieldOfViewHelper.ContAngle180(Vector3.forward, min, Vector3.up),
                            FieldOfViewHelper.ContAngle180(Vector3.forward, max, Vector3.up)));
                }
            }
        }

        // Detail rays are cast only after every object's span is known, so they can skip those
        // spans. The whole list is then sorted left to right.
        DetailLevelForPolygonProcess(ref candidateCollisionObject_);
        fieldOfViewVertex.Sort(new FieldOfViewHelper.Vector3Sorter(EyePosition(), myTransform.forward, angle,
            myTransform.up));

        // Side rays at half the angle on each side: the left hit goes in at index 0 and the right
        // hit at the end.
        AddFOVSidePosition(ref candidateCollisionObject_, ref fieldOfViewVertex, -angle * 0.5f, 0);
        AddFOVSidePosition(ref candidateCollisionObject_, ref fieldOfViewVertex, angle * 0.5f,
            fieldOfViewVertex.Count);
        // The eye is placed at both ends, giving the order eye, left edge, sorted points, right
        // edge, eye. Index 0 becomes the fan's hub in SetVertexPosition.
        fieldOfViewVertex.Insert(0, EyePosition());
        fieldOfViewVertex.Insert(fieldOfViewVertex.Count, EyePosition());
    }

    private void GetPositionListByGameobject(GameObject collisionObject)
    {
        collisionPositionList_ = vertexDBForFieldOfView.GetPositionListByGameobject(collisionObject);
    }

    //꼭지점에 좌표를 모아 하나의 시야 영역을 만든다.
    private void SetVertexPosition()
    {
        if (fieldOfViewVertex.Count < 3)
        {
            return;
        }


        // The arrays are reallocated larger before they are written; CreateMeshInfo resets the uvs
        // and colors too.
        if (baseMeshVertexCount < fieldOfViewVertex.Count)
        {
            baseMeshVertexCount = (int)(fieldOfViewVertex.Count * extendRatioForMeshVertexCount);
            CreateMeshInfo();
        }

        for (int i = 0; i < fieldOfViewVertex.Count; ++i)
        {
            // The list is converted to local space in place and keeps its local y. Only the mesh
            // copy is flattened onto y = 0.
            fieldOfViewVertex[i] = vertices[i] = myTransform.InverseTransformPoint(fieldOfViewVertex[i]);
            vertices[i].y = 0.0f;
        }

        int j = 1;
        // n outline points make n-2 fan triangles. For n = 5 that is 9 indices: (0,1,2), (0,2,3),
        // (0,3,4).
        int max = (fieldOfViewVertex.Count - 2) * 3;


        //어차피 시야 영역은 0번 꼭지점을 가르키니까 0번 꼭지점은 triIndices에서 바뀌지 않는다고 봐도 된다.
        for (int i = 0; i < max; i += 3)
        {
            triIndices[i] = 0;
            triIndices[i + 1] = j;
            triIndices[i + 2] = j + 1;
            ++j;
        }

        // Unused index slots are set to 0, which makes degenerate triangles that draw nothing.
        for (int i = max; i < (baseMeshVertexCount - 2) * 3; i += 3)
        {
            triIndices[i] = triIndices[i + 1] = triIndices[i + 2] = 0;
        }
    }

    //시야 영역을 계산하기 전 주변의 객체를 검색하매 객체와 가까우면 검색 리스트에 추가한다.
    private void FindCandidateCollisionObject(ref List<GameObject> candidateCollisionObject)
    {
        // This is a squared distance, compared against sqrMagnitude; radius 10 and ratio 1.5 give
        // 225.
        float extendDistance = radius * extendRatioForFindCollisionObjects * (radius * extendRatioForFindCollisionObjects);

        FindCollisionObject(ref candidateCollisionObject, extendDistance, ref staticCollisionObject);
        FindCollisionObject(ref candidateCollisionObject, extendDistance, ref dynamicCollisionObject);


        // Map objects are added whatever their distance.
        foreach (GameObject mapObject in mapObjects)
        {
            candidateCollisionObject.Add(mapObject);
        }
    }

    private void FindCollisionObject(ref List<GameObject> candidateCollisionObject, float maxDistance,
        ref GameObject[] collisionObjects)
    {
        if (collisionObjects.Length == 0)
            return;

        foreach (GameObject go in collisionObjects)
        {
            if ((go.transform.position - EyePosition()).sqrMagnitude > maxDistance)
            {
                continue;
            }

            candidateCollisionObject.Add(go);
        }
    }

    private Vector3 EyePosition()
    {
        if (down)
            return myTransform.position - new Vector3(0, 1.9f, 0);
        else
            return myTransform.position;
    }

    //캐릭터를 기준으로 몬스터가 지정된 각도의 Ray를 쏜다.
    private void DetailLevelForPolygonProcess(ref List<GameObject> candidateCollisionObject)
    {
        // Example with angle 90 and detail level 5: detailAngle is -45/6 = -7.5. Rays go at -7.5,
        // -15, ... -37.5 and the mirrored positive angles, and the side rays later cover ±45.
        Ray forwardRay = new Ray(EyePosition(), myTransform.forward);
        MakeDetailLevelLine(ref candidateCollisionObject, forwardRay, 0);

        float detailAngle = -angle * 0.5f / (fieldOfViewDetailLevel + 1);
        MakeDetailLevelLine(ref candidateCollisionObject, forwardRay, detailAngle);
        MakeDetailLevelLine(ref candidateCollisionObject, forwardRay, -detailAngle);
    }

    //한 방향의 Ray를 쏘고 그 결과를 List에 저장한다.
    private void MakeDetailLevelLine(ref List<GameObject> candidateCollisionObject, Ray ray, float detailAngle)
    {
        Vector3 candidate = new Vector3();
        if (detailAngle == 0)
        {
            candidate = ray.origin + ray.direction.normalized * radius;

            GetCloseHitPositionInCollisionObject(ref candidateCollisionObject, ref candidate, ray);
            fieldOfViewVertex.Add(candidate);
        }
        else
        {
            bool inRange = false;
            for (int j = 0; j < fieldOfViewDetailLevel; ++j)
            {
                // Ray j is at detailAngle * (j + 1), so the last ray stays one step short of the
                // side edge.
                float rayAngle = detailAngle * (j + 1);

                for (int i = 0; i < colInfo.Count; ++i)
                {
                    // A ray is skipped only when its angle lies strictly inside a span; angles on
                    // a span's edge are still cast.
                    if (rayAngle > colInfo[i].minAngle)
                    {
                        if (rayAngle < colInfo[i].maxAngle)
                        {
                            inRange = true;
                            break;
                        }
                    }
                }

                if (inRange)
                {
                    inRange = false;
                    continue;
                }

                // The angle is applied about the transform's up, and a negative angle turns toward
                // the left.
                Quaternion rotation = Quaternion.AngleAxis(rayAngle, myTransform.up);
                ray.direction = rotation * myTransform.forward;
                candidate = ray.origin + ray.direction.normalized * radius;
                GetCloseHitPositionInCollisionObject(ref candidateCollisionObject, ref candidate, ray);
                fieldOfViewVertex.Add(candidate);
            }
        }
    }

    private void CreateMeshInfo()
    {
        // Index 0 (the hub) gets uv (0,0) and every other vertex (1,1); all colors are white.
        // triIndices holds baseMeshVertexCount - 2 triangles.
        vertices = new Vector3[baseMeshVertexCount];
        uvs = new Vector2[baseMeshVertexCount];
        colors = new Color[baseMeshVertexCount];

        triIndices = new int[(baseMeshVertexCount - 2) * 3];

        uvs[0] = new Vector2(0, 0);

        for (int i = 1; i < uvs.Length; ++i)
        {
            uvs[i] = new Vector2(1, 1);
        }

        for (int i = 0; i < colors.Length; ++i)
        {
            colors[i] = Color.white;
        }
    }

    private void UpdateMesh()
    {
        // Vertices are assigned before triangles, because Unity rejects triangle indices beyond
        // the current vertex count.
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.colors = colors;
        mesh.triangles = triIndices;
        mesh.RecalculateBounds();
    }

    //필드 오브 뷰 바깥쪽 좌/우에 좌표를 넣어준다.
    private void AddFOVSidePosition(ref List<GameObject> collisionObjectList, ref List<Vector3> candidatePositionList,
        float halfAngle, int insertListPos)
    {
        // Casts one ray at halfAngle from forward and puts its nearest hit, or the point at
        // radius, into the list at insertListPos.
        Quaternion rotation = Quaternion.AngleAxis(halfAngle, myTransform.up);
        Vector3 dir = rotation * myTransform.forward;
        Ray ray = new Ray(EyePosition(), dir);

        Vector3 sideCandidate = new Vector3();
        GetCloseHitPositionInCollisionObject(ref collisionObjectList, ref sideCandidate, ray);
        candidatePositionList.Insert(insertListPos, sideCandidate);
    }

    private bool GetCloseHitPositionInCollisionObject(ref List<GameObject> collisionObjectList,
        ref Vector3 candidatePos, Ray ray)
    {
        bool isCollision = false;
        RaycastHit hit;
        // Starts at radius squared and keeps the nearest hit among all the given colliders, each
        // raycast limited to radius.
        float minDistance = radius * radius;
        foreach (GameObject collisionObject in collisionObjectList)
        {
            if (collisionObject.collider.Raycast(ray, out hit, radius))
            {
                isCollision = true;
                float distance = (hit.point - EyePosition()).sqrMagnitude;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    candidatePos = hit.point;
                }
            }
        }

        if (!isCollision)
            candidatePos = EyePosition() + ray.direction * radius;

        return isCollision;
    }

    private void MakeCandidatePositionByFaceWithEye(ref List<Vector3> collisionPositionList,
        ref List<Vector3> candidatePositionList, GameObject collisionObject)
    {
        RaycastHit hit;
        Ray ray = new Ray();
        ray.origin = EyePosition();

        foreach (Vector3 collisionPos in collisionPositionList)
        {
            Vector3 targetPos = myTransform.InverseTransformPoint(collisionPos);
            // Corners outside the height band are ignored. The rest are flattened to the eye's
            // plane, which is 1.9 lower when down, so the ray stays level.
            if (targetPos.y < minHeight || targetPos.y > maxHeight)
                continue;

            targetPos.y = myTransform.InverseTransformPoint(ray.origin).y;
            targetPos = myTransform.TransformPoint(targetPos);
            ray.direction = targetPos - ray.origin;

            // Only this object's collider is tested, so an occluder in front does not stop the hit
            // here; occlusion is handled in the next step.
            if (collisionObject.collider.Raycast(ray, out hit, radius))
            {
                if (!IsInSector(hit.point, radius, angle))
                    continue;

                candidatePositionList.Add(hit.point);
            }
        }
    }

    //객체가 겹치는지 점검
    private void MakeValidVertexListByFaceWithEye(ref List<GameObject> candidateCollisionObject,
        ref List<Vector3> candidatePositionList, GameObject collisionObject)
    {
        // Each kept hit is tested against every other candidate object along the same eye ray, and
        // it is marked when that object is hit nearer to the eye.
        deletePosList_.Clear();
        Ray ray = new Ray();
        ray.origin = EyePosition();
        RaycastHit hit;
        foreach (Vector3 position in candidatePositionList)
        {
            ray.direction = position - ray.origin;

            foreach (GameObject go in candidateCollisionObject)
            {
                if (collisionObject != go)
                {
                    if (go.collider.Raycast(ray, out hit, radius))
                    {
                        float distance = (hit.point - EyePosition()).sqrMagnitude;
                        float myDistance = (position - EyePosition()).sqrMagnitude;

                        if (distance < myDistance)
                        {
                            deletePosList_.Add(position);
                        }
                    }
                }
            }
        }

        // Marked points are removed after the loop, since the list can't change while foreach
        // walks it.
        foreach (Vector3 pos in deletePosList_)
            candidatePositionList.Remove(pos);
    }

    //꼭지점 리스트가 주어진 다각형 내부에 있는지 검출
    private bool IsInPolygon(Vector3 pos, List<Vector3> vList)
    {
        // An even-odd crossing test on the x/z plane that counts the edges crossed by a ray from
        // pos toward +x. A point inside a convex outline crosses once, so the result is true.
        int crossings = 0;
        int cnt = vList.Count;
        if (cnt < 3) return false;

        // Repeats the first vertex to close the ring. The extra entry is taken off again before
        // returning.
        vList.Add(vList[0]);
        for (int i = 0; i < cnt; ++i)
        {
            if ((vList[i].z <= pos.z && vList[i + 1].z > pos.z) || (vList[i].z > pos.z && vList[i + 1].z <= pos.z))
            {
                // The fraction along the edge where it reaches pos.z; the edge's x there is
                // compared with pos.x.
                float atX = (pos.z - vList[i].z) / (vList[i + 1].z - vList[i].z);

                if (pos.x < vList[i].x + atX * (vList[i + 1].x - vList[i].x))
                    ++crossings;
            }
        }

        vList.RemoveAt(cnt);
        return (crossings & 1) == 1;
    }

    public bool IsInSector(Vector3 position, float radius_, float angle_)
    {
        // The distance check uses the full local position, including height, before the point is
        // flattened.
        position = myTransform.InverseTransformPoint(position);


        if (position.sqrMagnitude > radius_ * radius_)
            return false;

        position.y = 0;
        // Doubling the angle from forward compares it with the full opening. With angle_ 90, a
        // point 40 degrees off gives 80, which is inside, while 50 degrees gives 100, which is
        // outside.
        float angle = Vector3.Angle(position, Vector3.forward) * 2;

        if (angle < angle_)
            return true;
        return false;
    }

    //외부에서 주어진 위치가 시야 내에 있는지 true/false 반환
    //이제 기본축이 x,z축으로 평면으로 이동하지만 y축이 0인축은 아니다.
    //그렇기에 주어진 position을 y축을 제외하고 같은 조건가지고 있는지를 판단하는게 추가적으로 필요하다.
    public bool IsPositionInFieldOfView(Vector3 position)
    {
        // Uses the outline left by the last pass; if no pass has run yet, the list has fewer than
        // 3 points and the result is false.
        Vector3 rotatedPosition = myTransform.InverseTransformPoint(position);
        bool isInFieldOfView = IsInPolygon(rotatedPosition, fieldOfViewVertex);
        if (isInFieldOfView)
        {
            if (IsRayCollisionByObject(ref staticCollisionObject, position))
                return false;

            if (IsRayCollisionByObject(ref dynamicCollisionObject, position))
                return false;

            if (IsRayCollisionByObject(ref mapObjects, position))
                return false;
        }

        return isInFieldOfView;
    }

    private bool IsRayCollisionByObject(ref GameObject[] objectList, Vector3 position)
    {
        // A target counts as hidden when any collider in the group is hit, within radius, closer
        // to the eye than the target itself.
        Ray ray = new Ray(EyePosition(), position - EyePosition());
        if (objectList.Length > 0)
        {
            RaycastHit hit;
            foreach (GameObject collisionObject in objectList)
            {
                if (collisionObject.collider.Raycast(ray, out hit, radius))
                {
                    if ((hit.point - ray.origin).sqrMagnitude < (position - ray.origin).sqrMagnitude)
                        return true;
                }
            }
        }

        return false;
    }

    public bool IsPositionInFieldOfView(Vector3 position, float minHeight, float maxHeight)
    {
        Vector3 rotatedPosition = myTransform.InverseTransformPoint(position);
        // The band is measured in this transform's local y before the outline test.
        if (rotatedPosition.y < minHeight)
            return false;

        if (rotatedPosition.y > maxHeight)
            return false;

        return IsPositionInFieldOfView(position);
    }

    public void SetTexture(Texture texture_)
    {
        // renderer.material gives this renderer its own material instance, so the texture does not
        // change the shared material.
        renderer.material.mainTexture = texture_;
    }
}

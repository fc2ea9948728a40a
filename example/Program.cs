// The start: does Unity's part for the scripts in src/. It loads the scene they expect, runs its
// frames, makes the calls a scene would wire to buttons and prints what each job did.
using System;
using System.Linq;
using UnityEngine;

public static class SampleScene
{
    /// <summary>
    /// The box collider's size is its full extent, centred on the position, so the wall made in
    /// Build, at (0, 1, 5) with size 2, spans x -1 to 1, y 0 to 2 and z 4 to 6.
    /// </summary>
    public static GameObject Obstacle(string name, string tag, Vector3 position, Vector3 size)
    {
        GameObject obstacle = new GameObject(name);
        obstacle.tag = tag;
        obstacle.transform.position = position;
        obstacle.AddComponent<BoxCollider>().size = size;
        return obstacle;
    }

    /// <summary>
    /// The view cone at head height looking along +z, with its store of obstacle corners. Its eye is
    /// 1.9 lower, on the ground.
    /// </summary>
    public static FieldOfView Cone()
    {
        // Awake runs in the order components were added, both inside Scene.Load and outside it, so
        // the corner store is awake before the cone.
        new GameObject("VertexDBForFieldOfView").AddComponent<VertexDBForFieldOfView>();

        GameObject cone = new GameObject("FieldOfView");
        cone.transform.position = new Vector3(0, 1.9f, 0);
        FieldOfView fieldOfView = cone.AddComponent<FieldOfView>();
        fieldOfView.material = new Material(Shader.Find("Unlit/Transparent"));
        fieldOfView.angle = 90;
        return fieldOfView;
    }

    /// <summary>
    /// Build runs inside Scene.Load, so fields set here after AddComponent, such as animationInUp,
    /// targetScaleY and the debug panel's points, are already in place when each Awake runs.
    /// </summary>
    public static void Build()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        // Camera.main finds its camera by this tag, and Renderer.isVisible is true only while it
        // does.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 10, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFadeIn>();

        // Animator and NavMeshAgent here only keep the values set on them, which Main reads back
        // after the debug panel's clicks.
        foreach (string name in new[] { "Player", "Troll_Full" })
        {
            GameObject character = new GameObject(name);
            character.AddComponent<Animator>();
            character.AddComponent<NavMeshAgent>();
        }
        // At z -5 the player is behind the cone, which looks along +z, so DetectSample has nothing
        // to see until Main moves the player.
        GameObject.Find("Player").transform.position = new Vector3(0, 0, -5);

        Obstacle("Wall", "StaticCollisionObject", new Vector3(0, 1, 5), new Vector3(2, 2, 2));
        Cone();
        new GameObject("DetectSample").AddComponent<DetectSample>();

        GameObject panel = new GameObject("Panel");
        panel.transform.position = new Vector3(400, 300, 0);
        panel.AddComponent<RectTransform>().rect = new Rect(0, 0, 200, 100);
        panel.AddComponent<AnimationUp>().animationInUp = true;

        GameObject button = new GameObject("Button");
        button.transform.position = new Vector3(400, 100, 0);
        button.AddComponent<RectTransform>().rect = new Rect(0, 0, 160, 30);
        button.AddComponent<ButtonAnimation>().animationInLeft = true;

        GameObject mark = new GameObject("ExclamationMark");
        mark.transform.position = new Vector3(0, 3, 8);
        ScaleEventForExclamationMark pop = mark.AddComponent<ScaleEventForExclamationMark>();
        pop.targetScaleY = 10;
        pop.targetScaleZ = 10;

        AnimationTest debugPanel = new GameObject("DebugPanel").AddComponent<AnimationTest>();
        debugPanel.playerPoint1 = new Vector3(1, 0, 1);
        debugPanel.playerPoint2 = new Vector3(2, 0, 2);
        debugPanel.enemyPoint1 = new Vector3(-1, 0, 1);
        debugPanel.enemyPoint2 = new Vector3(-2, 0, 2);
    }

    /// <summary>
    /// The cone's fan as its mesh holds it: a fan over n points has n - 2 triangles that are not
    /// collapsed to vertex 0.
    /// </summary>
    public static Vector3[] Outline(FieldOfView fieldOfView)
    {
        Mesh mesh = fieldOfView.GetComponent<MeshFilter>().mesh;
        // A triangle counts unless its middle index is 0: with triangles 0,1,2, 0,2,3, 0,0,0 the
        // first two count, so 2 + 2 = 4 vertices are returned.
        int triangles = Enumerable.Range(0, mesh.triangles.Length / 3).Count(i => mesh.triangles[i * 3 + 1] != 0);
        return mesh.vertices.Take(triangles + 2).ToArray();
    }

    public static float OverlayAlpha()
    {
        // Find gives null while no object is named CameraFade, and this line then throws.
        return GameObject.Find("CameraFade").GetComponent<GUITexture>().color.a;
    }
}

public static class Program
{
    public static void Main()
    {
        // Load builds the whole scene first and only then sends Awake and OnEnable; Start waits
        // for the first frame of RunFrames.
        Scene.Load(SampleScene.Build);
        GameObject player = GameObject.Find("Player");
        GameObject panel = GameObject.Find("Panel");
        ButtonAnimation button = GameObject.Find("Button").GetComponent<ButtonAnimation>();
        FieldOfView fieldOfView = GameObject.Find("FieldOfView").GetComponent<FieldOfView>();
        // The handler is attached before any frame, so a detection in the first FixedUpdate is not
        // missed; the event is static, so no DetectSample reference is needed.
        DetectSample.EndGameEvent += (sender, args) =>
            Console.WriteLine("end of game: EndGameEvent raised at frame " + Time.frameCount);

        // Only Awake has run at this point, so these show where Awake left the panel and the
        // button.
        Console.WriteLine("panel slide: hidden at " + panel.transform.position + " after Awake");
        Console.WriteLine("button slide: hidden at " + button.transform.position + " after Awake");
        // Frame 1 sends Start to every enabled behaviour, then FixedUpdate, Update, due coroutines
        // and OnGUI; Time.time is frameCount times 0.02 s.
        Scene.RunFrames(1);
        Console.WriteLine("camera fade: overlay alpha " + SampleScene.OverlayAlpha() + " at Start");

        // A click holds for the next frame's OnGUI only and is cleared after it, so each click
        // needs its own RunFrames(1) before the next one.
        GUILayout.Click("Player:", "Move");
        Scene.RunFrames(1);
        GUILayout.Click("Enemy:", "Lose");
        Scene.RunFrames(1);
        GUILayout.Click("Go to:", "Player point 2");
        Scene.RunFrames(1);
        // GetBool gives false for a name that was never set, so false can also mean a click set
        // nothing.
        Animator playerAnimator = player.GetComponent<Animator>();
        Animator enemyAnimator = GameObject.Find("Troll_Full").GetComponent<Animator>();
        Console.WriteLine("debug panel: player move " + playerAnimator.GetBool("move") + ", enemy move " +
            enemyAnimator.GetBool("move") + ", enemy check " + enemyAnimator.GetBool("check"));
        Console.WriteLine("debug panel: player goes to " + player.GetComponent<NavMeshAgent>().destination);

        // After these 96 frames frameCount is 100 and Time.time is 2.0 s.
        Scene.RunFrames(96);
        Console.WriteLine("panel slide: back at " + panel.transform.position + " 1.6 s after Start");
        Console.WriteLine("camera fade: overlay alpha " + SampleScene.OverlayAlpha() + " after fading in");
        panel.GetComponent<AnimationUp>().animationOut();
        button.animationIn();
        // 40 frames are 0.8 s; frameCount reaches 140 here and 180 after the next 40.
        Scene.RunFrames(40);
        Console.WriteLine("panel slide: hidden again at " + panel.transform.position + " after animationOut");
        Console.WriteLine("button slide: in at " + button.transform.position + " after animationIn");
        button.animationOut();
        Scene.RunFrames(40);
        Console.WriteLine("button slide: out at " + button.transform.position + " after animationOut");

        Console.WriteLine("view cone: outline with the wall in front: " +
            string.Join(" ", SampleScene.Outline(fieldOfView).Select(v => v.ToString())));
        // The wall fills z 4 to 6 in front of the eye: (0, 0, 3) lies before it, (0, 0, 8) past
        // its far face, and (8, 0, 1) is about 83 degrees off the +z axis.
        Console.WriteLine("point in view: in front " + fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 3)) +
            ", behind the wall " + fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 8)) +
            ", outside the cone " + fieldOfView.IsPositionInFieldOfView(new Vector3(8, 0, 1)));
        VertexDBForFieldOfView vertexDB = GameObject.Find("VertexDBForFieldOfView").GetComponent<VertexDBForFieldOfView>();
        // The lookup is keyed by the wall's GameObject, the one Obstacle tagged
        // StaticCollisionObject.
        Console.WriteLine("obstacle corners: the wall's " +
            string.Join(" ", vertexDB.GetPositionListByGameobject(GameObject.Find("Wall")).Select(v => v.ToString())));
        Texture texture = new Texture();
        fieldOfView.SetTexture(texture);
        // Texture defines no == operator of its own, so this compares references: true means this
        // very instance was stored.
        Console.WriteLine("cone texture: set on the cone's material " + (fieldOfView.renderer.material.mainTexture == texture));

        ScaleEventForExclamationMark mark = GameObject.Find("ExclamationMark").GetComponent<ScaleEventForExclamationMark>();
        mark.ScaleAction();
        Console.WriteLine("exclamation mark: forward " + mark.transform.forward + ", scale " + mark.transform.localScale +
            " at ScaleAction");
        // 300 frames are 6 s of game time; frameCount goes from 180 to 480.
        Scene.RunFrames(300);
        Console.WriteLine("exclamation mark: scale " + mark.transform.localScale + " after the pop");
        mark.ScaleAction();
        Console.WriteLine("exclamation mark: scale " + mark.transform.localScale + " at a second ScaleAction, no pop");
        mark.InitScale();
        Console.WriteLine("exclamation mark: scale " + mark.transform.localScale + " after InitScale");

        // At (0, 0, 8) the player is past the wall; DetectSample checks on each FixedUpdate, and
        // these 10 frames end at frame 490.
        player.transform.position = new Vector3(0, 0, 8);
        Scene.RunFrames(10);
        Console.WriteLine("end of game: player behind the wall, no event by frame " + Time.frameCount);
        // At (0, 0, 3) the player is before the wall; frame 491's FixedUpdate is the first chance
        // to raise EndGameEvent, and 100 frames are 2 s of game time.
        player.transform.position = new Vector3(0, 0, 3);
        Scene.RunFrames(100);
        Console.WriteLine("camera fade: overlay alpha " + SampleScene.OverlayAlpha() + " 2 s after the event");
        // 60 more frames are 1.2 s, ending at frame 650.
        Scene.RunFrames(60);
        Console.WriteLine("camera fade: overlay alpha " + SampleScene.OverlayAlpha() + " after fading out");
    }
}

/*
 * A debug panel for driving a player and an enemy by hand. Awake finds the objects named "Player"
 * and "Troll_Full" and caches the first Animator under each, so both objects must be in the scene.
 * Each OnGUI pass draws one vertical column of buttons. A pressed button either sets an Animator
 * parameter or sets a NavMeshAgent destination to one of the four points assigned in the
 * inspector. The "move" and "down" bools have buttons that set them and clear them, but "win",
 * "lose" and "check" are only ever set to true here.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour
{
    public Vector3 playerPoint1;
    public Vector3 playerPoint2;
    public Vector3 enemyPoint1;
    public Vector3 enemyPoint2;

    private Animator playerAnimator;
    private Animator enemyAnimator;

    private GameObject player;
    private GameObject enemy;

    void Awake()
    {
        player = GameObject.Find("Player");
        enemy = GameObject.Find("Troll_Full");

        playerAnimator = player.GetComponentInChildren<Animator>();
        enemyAnimator = enemy.GetComponentInChildren<Animator>();
    }

    public void OnGUI()
    {
        GUILayout.BeginVertical();

        GUILayout.Label("Player:");

        // GUILayout.Button returns true only in the pass where the click happens, so each
        // parameter is written once per press rather than every frame.
        if (GUILayout.Button("Move"))
        {
            playerAnimator.SetBool("move", true);
        }
        if (GUILayout.Button("Dont Move"))
        {
            playerAnimator.SetBool("move", false);
        }
        if (GUILayout.Button("Down"))
        {
            playerAnimator.SetBool("down", true);
        }
        if (GUILayout.Button("Dont down"))
        {
            playerAnimator.SetBool("down", false);
        }
        if (GUILayout.Button("Get"))
        {
            playerAnimator.SetTrigger("get");
        }
        if (GUILayout.Button("Win"))
        {
            playerAnimator.SetBool("win", true);
        }
        if (GUILayout.Button("Lose"))
        {
            playerAnimator.SetBool("lose", true);
        }

        GUILayout.Label("Enemy:");
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("Move"))
        {
            enemyAnimator.SetBool("move", true);
        }
        if (GUILayout.Button("Dont Move"))
        {
            enemyAnimator.SetBool("move", false);
        }
        // The enemy's "Lose" button drives the Animator bool named "check".
        if (GUILayout.Button("Lose"))
        {
            enemyAnimator.SetBool("check", true);
        }

        GUILayout.Label("Go to:");
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("Player point 1"))
        {
            // The NavMeshAgent is looked up on the found object itself, not its children, each
            // time the button is pressed.
            player.GetComponent<NavMeshAgent>().destination = playerPoint1;
        }
        if (GUILayout.Button("Player point 2"))
        {
            player.GetComponent<NavMeshAgent>().destination = playerPoint2;

        }
        if (GUILayout.Button("Enemy point 1"))
        {
            enemy.GetComponent<NavMeshAgent>().destination = enemyPoint1;
        }
        if (GUILayout.Button("Enemy point 2"))
        {
            enemy.GetComponent<NavMeshAgent>().destination = enemyPoint2;
        }

       
        GUILayout.EndVertical();
    }

}

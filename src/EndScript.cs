/*
 * Goal tile logic. It runs each frame and reacts when lighting reaches this tile.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndScript : MonoBehaviour
{
    private PathArray pathArray;
    private ClickDrag dragScript;
    public StartSpawn startSpawn;
    public EndSpawn endSpawn;
    public DestroyPreviousPieces destroyPiecesScript;
    public EndTimer timerScript;
    public GameObject myPug;

    public int decreaseTimer;
    public float minThreshold;
    
    private void Awake() {
        pathArray = GetComponent<PathArray>();
        dragScript = GetComponent<ClickDrag>();
    }

    private void Update() {
        // Forced every frame, so CollisionDetection treats this tile as placed and can light it.
        dragScript.isPlaced = true;

        // Finishing a round hides the current start point, its player and the end point. Then it
        // flags both spawners and the piece cleanup to restart.
        if (pathArray.isLit)
        {
            startSpawn.spawnPoints[startSpawn.spawnIndex].GetComponent<PlayerScript>().myPlayer.SetActive(false);
            startSpawn.spawnPoints[startSpawn.spawnIndex].SetActive(false);

            endSpawn.spawnPoints[endSpawn.spawnIndex].SetActive(false);
            pathArray.isLit = false;

            startSpawn.restart = true;
            endSpawn.restart = true;
            destroyPiecesScript.startDestroy = true;

            // This shortens the round only if the result stays at or above minThreshold. With
            // decreaseTimer 5 and minThreshold 10, 30 becomes 25, but 12 stays 12 because 7 would
            // be too low.
            if (timerScript.playTime - decreaseTimer >= minThreshold)
            {
                timerScript.playTime -= decreaseTimer;
            }

            timerScript.endTimer = timerScript.playTime;

            myPug.SetActive(true);
        }
    }
}

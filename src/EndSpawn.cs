/*
 * Picks and activates a random end point. It does this once in Awake and again on each frame where
 * restart is set, then clears the flag.
 */
using UnityEngine;

public class EndSpawn : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public int spawnIndex;
    public bool restart;
    private int previousIndex;

    private void Awake() {
        ActivateStart();
        restart = false;
    }

    private void Update() {
        if (restart)
        {
            ActivateStart();
            restart = false;
        }
    }

    public void ActivateStart() {
        int previousIndex = spawnIndex;

        // Draws again until the index differs from the current one. Random.Range excludes the
        // upper bound, so results run from 0 to Length-1.
        while (previousIndex == spawnIndex)
        {
            spawnIndex = Random.Range(0, spawnPoints.Length);
        }
        
        spawnPoints[spawnIndex].SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Picks and activates a random start point along with its player. This happens in Awake and again
/// whenever restart is set.
/// </summary>
public class StartSpawn : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public int spawnIndex;
    public bool restart;
    public ClickDrag[] clickDragChildren;

    private void Awake() {
        ActivateStart();
        restart = false;

        
    }

    private void Start() {
        // Start runs after every Awake, so the listed pieces are marked placed and cannot be
        // dragged, yet can still light and occupy slots.
        for (int i = 0; i < clickDragChildren.Length; i++)
        {
            clickDragChildren[i].isPlaced = true;
        }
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

        // Repeats the draw until the index changes, so the same start point is never chosen twice
        // in a row.
        while (previousIndex == spawnIndex)
        {
            spawnIndex = Random.Range(0, spawnPoints.Length);
        }
        
        spawnPoints[spawnIndex].SetActive(true);
        spawnPoints[spawnIndex].GetComponent<PlayerScript>().myPlayer.SetActive(true);
    }


}

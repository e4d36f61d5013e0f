/*
 * Clears the board for a new round. When startDestroy is set, the next Update scans every object
 * tagged "Tile" once and then clears the flag.
 */
using UnityEngine;

public class DestroyPreviousPieces : MonoBehaviour
{
    public GameObject[] tileList;
    public bool startDestroy;

    private void Awake() {
        startDestroy = false;
    }

    private void Update() {
        if (startDestroy)
        {
            DestroyObjects();
            startDestroy = false;
        }
    }

    private void DestroyObjects() {
        tileList = GameObject.FindGameObjectsWithTag("Tile");

        for (int i = 0; i < tileList.Length; i++)
        {
            ClickDrag clickDrag = tileList[i].GetComponent<ClickDrag>();

            // Placed notCross tiles that are not children of a spawner are greyed out, unlit and
            // scheduled for removal through ClickDrag.destroy.
            if (clickDrag.isPlaced && tileList[i].GetComponentInParent<EndSpawn>() == null && tileList[i].GetComponentInParent<StartSpawn>() == null && clickDrag.notCross)
            {
                clickDrag.myRend.sprite = clickDrag.inactiveSprite;
                clickDrag.destroy = true;
                tileList[i].GetComponent<PathArray>().isLit = false;
            }

            // Tiles with notCross false are only unlit and greyed. They stay in the scene.
            if (!clickDrag.notCross)
            {
                tileList[i].GetComponent<PathArray>().isLit = false;
                clickDrag.myRend.sprite = clickDrag.inactiveSprite;
            }
        }
    }
}

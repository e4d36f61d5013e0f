/*
 * Lets a tile be dragged with the mouse and dropped onto a free slot tagged "Empty". While the
 * mouse is held, Update moves the tile under the cursor, and trigger callbacks keep targetPosition
 * on the slot it overlaps, or on the spawn point once it leaves. On release the tile snaps to
 * targetPosition. A first drop on a new spot locks the tile and, for notCross tiles, spawns a
 * fresh copy at the start point. Other scripts set destroy to remove the tile after a delay.
 */
using UnityEngine;

public class ClickDrag : MonoBehaviour
{
    private bool dragging;
    private Vector3 previousPosition, targetPosition;
    public bool isPlaced;
    private Vector3 startPosition;

    public GameObject myCopy;

    public bool destroy;
    public float timeToDestroy;
    private float replaceItemCounter;

    private void Awake() {
        myRend = GetComponent<SpriteRenderer>();
        startPosition = transform.position;
        dragging = false;
        previousPosition = transform.position;
        targetPosition = previousPosition;
        isPlaced = false;
        destroy = false;
    }

    /// <summary>
    /// Placed tiles ignore clicks, so a tile can be moved only once.
    /// </summary>
    private void OnMouseDown() {
        if (!isPlaced)
        {
            dragging = true;
        }
    }

    private void OnMouseUp() {
        // Snaps to the slot found by the triggers, or back to the spawn point if no free slot was
        // overlapped.
        transform.position = targetPosition;

        // A release that lands back on previousPosition leaves the tile unplaced and draggable.
        if (!isPlaced && targetPosition != previousPosition)
        {
            isPlaced = true;

            if (notCross)
            {
                // Refills the spawn point so another piece of this kind is ready to drag.
                Instantiate(myCopy, startPosition, Quaternion.identity);
            }
        }

        dragging = false;
    }

    private void Update() {
        Vector2 mousPos2D = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 mouseWorldPosition = Camera.main.ScreenToWorldPoint(mousPos2D);

        if (dragging){
            // The Vector2 is widened to a Vector3, so z becomes 0 while dragging.
            transform.position = mouseWorldPosition;
        }

        if (destroy) {
            // Runs every frame while destroy stays true, each time asking for removal after
            // timeToDestroy seconds.
            Destroy(gameObject, timeToDestroy);
        }
    }

    private void OnTriggerStay2D(Collider2D collision) {
        OcuppiedScript ocuppiedScript = collision.GetComponent<OcuppiedScript>();

        // Only slots whose OcuppiedScript reports free can become the drop target.
        if (collision.CompareTag("Empty") && !ocuppiedScript.isOccupied)
        {
            targetPosition = collision.transform.position;
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.CompareTag("Empty"))
        {
            // Leaving any slot sends the target back to the spawn point.
            targetPosition = previousPosition;
        }
    }

    public SpriteRenderer myRend;
    public Sprite inactiveSprite;
    public bool notCross;
}

using UnityEngine;

/// <summary>
/// Marks a slot occupied while a placed Tile overlaps it, so ClickDrag skips it as a drop target.
/// </summary>
public class OcuppiedScript : MonoBehaviour
{
    public bool isOccupied;
    private void Awake() {
        isOccupied = false;
    }

    private void OnTriggerStay2D(Collider2D collision) {
        if (collision.CompareTag("Tile"))
        {
            ClickDrag collidedPiece = collision.GetComponent<ClickDrag>();

            if (collidedPiece.isPlaced)
            {
                isOccupied = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.CompareTag("Tile"))
        {
            // Any Tile leaving clears the flag, whether placed or not.
            isOccupied = false;
        }
    }
}

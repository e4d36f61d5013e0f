/*
 * Lights path tiles across matching open edges. Each child edge collider is tagged Left, Up, Right
 * or Down. It reads its own entry from the parent PathArray and remembers the index of the
 * opposite side on a neighbour. While it overlaps a placed Tile and both facing entries are 1,
 * light flows from the lit tile to the unlit one, and that tile's sprite changes to fullSprite.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{
    private string myTag;
    private int myPath, otherPathIndex;
    private PathArray myPathArray;
    private ClickDrag clickDragScript;
    
    public SpriteRenderer myRend;
    private void Awake() {
        myTag = gameObject.tag;
        myPathArray = GetComponentInParent<PathArray>();
        clickDragScript = GetComponentInParent<ClickDrag>();

        // Sides are indexed 0 left, 1 up, 2 right, 3 down, so the opposite index is two away. For
        // example, Left reads pathArray[0] and checks the neighbour's pathArray[2].
        if (myTag == "Left") {
            myPath = myPathArray.pathArray[0];
            otherPathIndex = 2;
        }
        else if (myTag == "Up") {
            myPath = myPathArray.pathArray[1];
            otherPathIndex = 3;
        }
        else if (myTag == "Right") {
            myPath = myPathArray.pathArray[2];
            otherPathIndex = 0;
        }
        else if (myTag == "Down") {
            myPath = myPathArray.pathArray[3];
            otherPathIndex = 1;
        }
    }

    private void OnTriggerStay2D(Collider2D collision) {
        if (collision.CompareTag("Tile") && clickDragScript.isPlaced)
        {
            PathArray collidedArray = collision.GetComponent<PathArray>();
            ClickDrag collidedDrag = collision.GetComponent<ClickDrag>();
            
            // Pulls light in: this tile is unlit, the neighbour is lit, and this tile is not
            // marked for destruction.
            if (myPath == 1 && collidedArray.pathArray[otherPathIndex] == 1 && 
            !myPathArray.isLit && collidedArray.isLit && !clickDragScript.destroy)
            {
                myPathArray.isLit = true;
                myRend.sprite = myPathArray.fullSprite;
            }

            // Pushes light out to a placed, unlit neighbour that is not being destroyed.
            if (myPath == 1 && collidedArray.pathArray[otherPathIndex] == 1 && 
            myPathArray.isLit && !collidedArray.isLit && collidedDrag.isPlaced && !collidedDrag.destroy)
            {
                collidedArray.isLit = true;
                collision.GetComponentInParent<SpriteRenderer>().sprite = collidedArray.fullSprite;
            }
        }
    }
}

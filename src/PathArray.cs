using UnityEngine;

/// <summary>
/// Per-tile path data: one entry per side, with 1 meaning open, plus lit state and sprites.
/// </summary>
public class PathArray : MonoBehaviour
{
    public int[] pathArray;
    public bool isLit;
    public Sprite fullSprite;
    public Sprite emptySprite;

    private void Awake() {
        // Every tile starts with its unlit sprite.
        GetComponent<SpriteRenderer>().sprite = emptySprite;
    }
}

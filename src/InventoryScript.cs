/*
 * Static counters, all starting at 3, shared by every instance and reachable without an object.
 */
using UnityEngine;

public class InventoryScript : MonoBehaviour
{
    public static int poolSizeHoriz = 3;
    public static int poolSizeVert = 3;
    public static int poolSizeLeft = 3;
    public static int poolSizeRight = 3;
    public static int poolSizeUp = 3;
    public static int poolSizeDown = 3;
}

using UnityEngine;

/// <summary>
/// Links a spawn point to the player object the spawners show and hide.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public GameObject myPlayer;
}

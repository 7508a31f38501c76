using UnityEngine;

/// <summary>
/// Holds the prefabs that PickUp spawns when the player changes clothes.
/// </summary>
public class PlayerPref : MonoBehaviour {

    public GameObject DeadBody_DarkFox, DeadBody_BraveLion, DeadBody_Guard, Player_DarkFox, Player_BraveLion, Player_Guard;
}

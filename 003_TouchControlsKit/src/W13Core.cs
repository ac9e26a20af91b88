using UnityEngine;

namespace W13 { }
namespace HappenningsTools { }

/// <summary>
/// The player hub: every member follows the Player-tagged object that GameStat.GetPlayer finds,
/// so PlayerT is the same Transform as GameStat.PlayerT and PlayerP is its position now.
/// </summary>
public static class W13Core
{
	public static GameObject Player { get { return GameStat.GetPlayer(); } }
	public static Transform PlayerT { get { return Player != null ? Player.transform : null; } }
	public static Vector3 PlayerP { get { return PlayerT.position; } }
	public static CharacterController CharContrloller { get { return Player.GetComponent<CharacterController>(); } }
	public static bool[] ItemTaken = new bool[GameStat.Item.Length];
}

using UnityEngine;

/// <summary>
/// The tile prefabs LevelGenerate places, and their size when it does not measure them.
/// </summary>
public class GenCollection : MonoBehaviour
{
	public GameObject[] TileObjects;
	public float ObjectSize;
}

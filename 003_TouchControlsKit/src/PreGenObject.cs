/*
 * Places one prefab tile into a LevelGenerate grid at a fixed cell and records how its sides face
 * after rotation. At Start it finds the LevelGenerate and the maze height. If the cell is free, it
 * then adds the prefab, reads the new object's renderer width, writes the rotated side data and
 * optional line fill records, and advances the shared counters in a set order. A separate editor
 * path builds a preview centered on the same cell and can remove it again.
 */
using UnityEngine;

public class PreGenObject : MonoBehaviour {

	public GameObject GenObject;
	public int CoordinateX;
	public bool FillAllXLine;
	public int CoordinateZ;
	/// <summary>
	/// When set, SetFill records CoordinateZ into the Y half of a FilledLines entry.
	/// </summary>
	public bool FillAllYLine;
	/// <summary>
	/// Chooses how GenRotate remaps the prefab's up, down, left and right side data. It is set
	/// separately from Rotation, which only holds the degrees passed to AddObject and used to turn
	/// the preview.
	/// </summary>
	public RotateM RotateMode;
	public float MazeStartHight;
	public int Rotation;
	/// <summary>
	/// The renderer's bounds width along x, used as the cell size when placing the editor preview.
	/// </summary>
	float ObjectSize;
	public bool ShowInEditor = true;
	public LevelGenerate LGenerate;

	public enum RotateM
	{
		R0 = 0,
		R90 = 1,
		R180 = 2,
		R270 = 3,
	}

	/// <summary>
	/// A temporary pivot used only inside GenAndPlaceEditor and destroyed before that method
	/// returns.
	/// </summary>
	GameObject PlaceCorrector;
	Renderer OwnRnd;

	/// <summary>
	/// Serialized so the preview survives between editor calls and is reused instead of being
	/// instantiated again.
	/// </summary>
	[SerializeField]
	GameObject ShowAnEditor;
	
	/// <summary>
	/// InitInspector must run first so that LGenerate is found before GenAndPlace uses it.
	/// </summary>
	void Start() {
		InitInspector ();
		GenAndPlace ();
	}

	/// <summary>
	/// Adds the tile only when FindObject reports the cell empty, so a second component aimed at an
	/// occupied cell does nothing.
	/// </summary>
	void GenAndPlace() {
		if (LGenerate.FindObject (CoordinateX, CoordinateZ) == false) {
			LGenerate.AddObject (GenObject, CoordinateX, CoordinateZ, LGenerate.TileObjectsInUsePlus, Rotation);
			// Reads the zone's entry at the current GeneradedObj index, the same slot GenRotate
			// reads. The renderer is taken from the root if it has one, otherwise from a child.
			if( LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<Renderer> () != null )
			{
				OwnRnd = LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<Renderer> ();
			}
			else 
			{
				OwnRnd = LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponentInChildren<Renderer> ();
			}
			ObjectSize = OwnRnd.bounds.size.x;
			// GenRotate and SetFill both index by the current counters, so they must run before
			// GeneradedObj and TileObjectsInUsePlus advance.
			GenRotate ();
			// The zone counter stops rising at 100, so any later tiles in that zone reuse slot
			// 100.
			if (LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj < 100) {
				LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj ++;
			}
			// Stores the prefab at this tile's type index, matching the ObjetsStandart entry that
			// GenRotate just filled.
			LGenerate.TileObjectsGen[LGenerate.TileObjectsInUsePlus] = GenObject;
			SetFill ();
			LGenerate.TileObjectsInUsePlus ++;
		}
	}



	/// <summary>
	/// Falls back to a LevelGenerate on this GameObject when none is assigned, then copies its
	/// StartPointY as the maze height. If none is found, MazeStartHight keeps its inspector value.
	/// </summary>
	public void InitInspector()
	{

		if (LGenerate == null) 
		{
			LGenerate = gameObject.GetComponent<LevelGenerate>();
		}

		if (LGenerate != null) {
			MazeStartHight = LGenerate.GetComponent<LevelGenerate> ().StartPointY;
		}
	}

	/// <summary>
	/// Builds or refreshes an editor preview of GenObject so that its renderer center sits in the
	/// middle of the cell. With no prefab set, it removes any existing preview instead.
	/// </summary>
	public void GenAndPlaceEditor() {
		if (GenObject != null) {
			PlaceCorrector = new GameObject ("PlaceCorrector");
			if(ShowAnEditor == null)
			{
				// The preview is created once, turned Rotation degrees about y and tagged
				// EditorOnly, which Unity leaves out of player builds. An existing preview is
				// reused as it is.
				ShowAnEditor = Instantiate (GenObject, Vector3.zero, Quaternion.identity) as GameObject;
				ShowAnEditor.transform.rotation = Quaternion.Euler (0, Rotation, 0);
				ShowAnEditor.tag = "EditorOnly";
			}

			if (ShowAnEditor.GetComponent<Renderer> () != null) {
				OwnRnd = ShowAnEditor.GetComponent<Renderer> ();
			} else {
				OwnRnd = ShowAnEditor.GetComponentInChildren<Renderer> ();		
			}
			ObjectSize = OwnRnd.bounds.size.x;

			// The pivot goes to the preview's renderer center in x and z, so moving the pivot puts
			// that center on the target rather than the prefab's origin.
			PlaceCorrector.transform.position = new Vector3 (ShowAnEditor.GetComponentInChildren<Renderer> ().bounds.center.x, ShowAnEditor.transform.position.y, ShowAnEditor.GetComponentInChildren<Renderer> ().bounds.center.z);
			ShowAnEditor.transform.parent = PlaceCorrector.transform;
			// The cell center is the coordinate times the size plus half a size: size 4, X 2 and Z
			// 1 give (10, MazeStartHight, 6).
			PlaceCorrector.transform.position = new Vector3 (CoordinateX * ObjectSize + ObjectSize / 2, MazeStartHight, CoordinateZ * ObjectSize + ObjectSize / 2);
			// Reparenting under this object keeps the world position just set, so the pivot can
			// then be destroyed.
			ShowAnEditor.transform.parent = gameObject.transform; 

			DestroyImmediate(PlaceCorrector);
		} else {
			if (ShowAnEditor != null) {
				DestroyImmediate (ShowAnEditor);			
			}		
		}
	}
	
	/// <summary>
	/// Removes the preview if one exists.
	/// </summary>
	public void DestroyInEditor() {
		if (ShowAnEditor != null) {
			DestroyImmediate (ShowAnEditor);			
		}		
	}

	int Count;
	/// <summary>
	/// Records this tile's coordinate, type index and rotation in the last FilledLines entry whose
	/// X (or Y) is still 0. If there is no such entry, nothing is written.
	/// </summary>
	public void SetFill() {

		if (FillAllXLine == true) {
			Count = LGenerate.FilledLines.Length - 1;
			while (Count > -1) 
			{
				// An X of 0 marks a free entry, so a tile at column 0 leaves the entry still
				// reading as free.
				if(LGenerate.FilledLines[Count].X == 0)
				{
					LGenerate.FilledLines[Count].X = CoordinateX;
					LGenerate.FilledLines[Count].TypeX = LGenerate.TileObjectsInUsePlus;
					LGenerate.FilledLines[Count].Rotation = Rotation;
					// Setting Count to -1 before the decrement ends the loop after the first free
					// entry.
					Count = -1;
				}
				Count --;
			}
		}

		// The same scan runs for the Z coordinate, which is stored in the Y fields and tested for
		// Y equal to 0.
		if (FillAllYLine == true) {
			Count = LGenerate.FilledLines.Length - 1;
			while (Count > -1) 
			{
				if(LGenerate.FilledLines[Count].Y == 0)
				{
					LGenerate.FilledLines[Count].Y = CoordinateZ;
					LGenerate.FilledLines[Count].TypeY = LGenerate.TileObjectsInUsePlus;
					LGenerate.FilledLines[Count].Rotation = Rotation;
					Count = -1;
				}
				Count --;
			}
		}
	}

	/// <summary>
	/// Copies eight side values from the ObjectInfo on the zone's current generated object into
	/// ObjetsStandart at the current tile index, remapped by RotateMode. Each Get call receives
	/// LGenerate. The object must carry ObjectInfo on its root.
	/// </summary>
	public void GenRotate(){
		if (RotateMode == RotateM.R0) {
			// R0 copies each side to itself.
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnUp(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnDown(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnLeft(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnRight(LGenerate);
			
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConUp(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConDown(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConLeft(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConRight(LGenerate);
		}

		// R90: up takes left, down takes right, left takes down, right takes up.
		if (RotateMode == RotateM.R90) {
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnLeft(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnRight(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnDown(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnUp(LGenerate);

			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConLeft(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConRight(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConDown(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConUp(LGenerate);

		}
		// R180 swaps opposite sides: up with down and left with right.
		if (RotateMode == RotateM.R180) {
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnDown(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnUp(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnRight(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnLeft(LGenerate);

			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConDown(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConUp(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConRight(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConLeft(LGenerate);

		}
		// R270: up takes right, down takes left, left takes up, right takes down. In every mode,
		// the own and connect values follow the same map.
		if (RotateMode == RotateM.R270) {
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnRight(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnLeft(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnUp(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].OwnSidesRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetOwnDown(LGenerate);

			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithUp =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConRight(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithDown =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConLeft(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithLeft =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConUp(LGenerate);
			LGenerate.ObjetsStandart[LGenerate.TileObjectsInUsePlus].ConnectWithRight =
				LGenerate.GenZones[LGenerate.DetectedZone].GeneratedObjets[LGenerate.GenZones[LGenerate.DetectedZone].GeneradedObj].GenObject.GetComponent<ObjectInfo>().GetConDown(LGenerate);
		}
	}
}

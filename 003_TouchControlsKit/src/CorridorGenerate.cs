/*
 * Builds a corridor or a stack of floors along one axis by spawning prefab pieces into grid cells
 * near the player as they move. Start fixes the cell size and the start object's position, and
 * records the start object's cell as slot 0. Each Update turns the player's position into a cell
 * index and picks a random cell within ten of it. If no live piece occupies that cell and the
 * chosen part is allowed that far from where the player began, the part is spawned there. Each
 * spawned piece gets a "Refresh" message with a room number, which differs from the grid index
 * only in vertical mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorridorGenerate : MonoBehaviour {
	public GetS GetSizesFrom;
	public enum GetS {StartObject,InputSizes}
	public enum GenO{HorizontalZ,HorizontalX,VerticalY}
	public GenO GenOrientation;

	public enum Dirr{Both,Minus,Plus}
	public Dirr GenDirection;

	public Vector3 InputSizes;
	public int FirstRoom;

	private float ZRoomSize;
	private float YRoomSize;
	private float XRoomSize;

	[System.Serializable]
	public class GeneratedR{
		public int x,y,z;
		public int GeneratedPart;
		public int RoomN;
		public bool Generated;
		public GameObject GeneratedObject;
	}
	/// <summary>
	/// Fixed pool of cell records; once all 1000 slots are marked Generated, no further pieces are
	/// spawned.
	/// </summary>
	private GeneratedR[] GeneratedRooms = new GeneratedR[1000];

	[System.Serializable]
	public class CorGen{
		public GameObject ObjectGen;
		public int AppearFromStart;
	}
	public CorGen[] PartsToGenerate = new CorGen[100];

	private int ZHotel;
	private int PlayerPosHotel;
	private int PlayerStartPoint = int.MinValue;
	private int GenFromStart;
	private int ChosenPart;
	private int GenVal;
	private int RoomNShift;

	private float GenZF,GenYF,GenXF;
	private float GenZFS,GenYFS,GenXFS;


	private bool CheckGenerated;

	public GameObject StartObject;
	void Start () {
		if(GetSizesFrom == GetS.StartObject){
			ZRoomSize = StartObject.GetComponent<MeshRenderer>().bounds.size.z;
			XRoomSize = StartObject.GetComponent<MeshRenderer>().bounds.size.x;
			YRoomSize = StartObject.GetComponent<MeshRenderer>().bounds.size.y;
		}
		if(GetSizesFrom == GetS.InputSizes){
			ZRoomSize = InputSizes.z;
			XRoomSize = InputSizes.x;
			YRoomSize = InputSizes.y;
		}

		GenYFS = StartObject.transform.position.y;
		GenXFS = StartObject.transform.position.x;
		GenZFS = StartObject.transform.position.z;

		GameStat.GetPlayer();

		GeneratedRooms[0] = new GeneratedR();
		// A cell index is floor(position / size), so with size 10 a position of 23 gives 2 and a
		// position of -3 gives -1.
		GeneratedRooms[0].x = Mathf.FloorToInt(GenXFS/XRoomSize);
		GeneratedRooms[0].y = Mathf.FloorToInt(GenYFS/YRoomSize);
		GeneratedRooms[0].z = Mathf.FloorToInt(GenZFS/ZRoomSize);
		GeneratedRooms[0].GeneratedObject = StartObject;
		GeneratedRooms[0].Generated = true;


		// RoomNShift is the distance between the start cell and FirstRoom, so a start floor of y=5
		// with FirstRoom 1 gives 4, and RoomN later maps the start floor onto FirstRoom.
		if(GenOrientation == GenO.VerticalY){
			if(GeneratedRooms[0].y>FirstRoom){
				RoomNShift = GeneratedRooms[0].y-FirstRoom;
			}else{
				RoomNShift = FirstRoom-GeneratedRooms[0].y;
			}
		}
	}

	void Update () {
		if(GenOrientation == GenO.HorizontalZ){ 
			PlayerPosHotel = Mathf.FloorToInt(GameStat.PlayerT.position.z/ZRoomSize);
		}

		if(GenOrientation == GenO.VerticalY){ 
			PlayerPosHotel = Mathf.FloorToInt(GameStat.PlayerT.position.y/YRoomSize);
		}

		if(GenOrientation == GenO.HorizontalX){ 
			PlayerPosHotel = Mathf.FloorToInt(GameStat.PlayerT.position.x/XRoomSize);
		}

		// int.MinValue counts as not yet recorded.
		if(PlayerStartPoint == int.MinValue){
			PlayerStartPoint = PlayerPosHotel;	
		}

		if(GenDirection == Dirr.Both){
			// Random.Range on ints excludes the upper bound, so Both picks from p-10 to p+9, Minus
			// from p-10 to p-1, and Plus from p to p+9.
			GenVal = UnityEngine.Random.Range(PlayerPosHotel-10,PlayerPosHotel+10);
		}
		if(GenDirection == Dirr.Minus){
			GenVal = UnityEngine.Random.Range(PlayerPosHotel-10,PlayerPosHotel);
		}
		if(GenDirection == Dirr.Plus){
			GenVal = UnityEngine.Random.Range(PlayerPosHotel,PlayerPosHotel+10);
		}

		// GenFromStart is the distance in cells, without sign, between the candidate and the
		// player's first recorded cell.
		if(PlayerStartPoint > GenVal){
			GenFromStart = PlayerStartPoint - GenVal;
		}else{
			GenFromStart = GenVal - PlayerStartPoint;
		}


		CheckGenerated = false;

		// Null slots are filled here, so the placement loop below can read every slot without a
		// null check; fresh records have no GeneratedObject and never count as occupying a cell.
		for(int g=0;g<GeneratedRooms.Length;g++){
			if(GeneratedRooms[g] == null){
				GeneratedRooms[g] = new GeneratedR();
			}
			// A cell counts as taken only while its piece still exists.
			if(GenOrientation == GenO.HorizontalX && GeneratedRooms[g].x == GenVal &&GeneratedRooms[g].GeneratedObject != null){
				CheckGenerated = true;
			}
			if(GenOrientation == GenO.VerticalY && GeneratedRooms[g].y == GenVal &&GeneratedRooms[g].GeneratedObject != null){
				CheckGenerated = true;
			}
			if(GenOrientation == GenO.HorizontalZ && GeneratedRooms[g].z == GenVal && GeneratedRooms[g].GeneratedObject != null){
				CheckGenerated = true;
			}
		}

		if(!CheckGenerated){
			ChosenPart = UnityEngine.Random.Range(0,PartsToGenerate.Length);
			if(GenOrientation == GenO.HorizontalZ){
				// Only the generation axis follows the grid (GenVal * size); the other two
				// coordinates stay at the start object's position.
				GenZF = GenVal*ZRoomSize;
				GenXF = GenXFS;
				GenYF = GenYFS;
			}
			if(GenOrientation == GenO.VerticalY){
				GenZF = GenZFS;
				GenXF = GenXFS;
				GenYF = GenVal*YRoomSize;
			}
			if(GenOrientation == GenO.HorizontalX){
				GenZF = GenZFS;
				GenXF = GenVal*XRoomSize;
				GenYF = GenYFS;
			}
			for(int r=0;r<GeneratedRooms.Length;r++){
				// The part conditions do not depend on r, so either the first free slot is used or
				// nothing spawns this frame and a new candidate is drawn next frame.
				if(!GeneratedRooms[r].Generated && PartsToGenerate[ChosenPart].AppearFromStart <= GenFromStart && PartsToGenerate[ChosenPart].ObjectGen != null){
					GeneratedRooms[r].Generated = true;
					if(GenOrientation == GenO.HorizontalX){
						GeneratedRooms[r].x = GenVal;
					}
					if(GenOrientation == GenO.VerticalY){
						GeneratedRooms[r].y = GenVal;
					}
					if(GenOrientation == GenO.HorizontalZ){
						GeneratedRooms[r].z = GenVal;
					}
					GeneratedRooms[r].GeneratedObject = (GameObject)Instantiate(PartsToGenerate[ChosenPart].ObjectGen,new Vector3(GenXF,GenYF,GenZF),Quaternion.identity);

					if(GenOrientation == GenO.VerticalY){
						// Example: start y=5 and FirstRoom 1 give a shift of 4, so a piece at y=7
						// gets RoomN 3; with start y=2 and FirstRoom 5 the shift is added instead.
						// Outside vertical mode RoomN stays 0.
						if(GeneratedRooms[0].y>FirstRoom){
							GeneratedRooms[r].RoomN = GeneratedRooms[r].y-RoomNShift;
						}else{
							GeneratedRooms[r].RoomN = GeneratedRooms[r].y+RoomNShift;
						}
					}
					GeneratedRooms[r].GeneratedObject.SendMessage("Refresh",GeneratedRooms[r].RoomN, SendMessageOptions.DontRequireReceiver);

					// Setting r past the end stops the loop after one placement.
					r = GeneratedRooms.Length;
				}
			}
		}
	}
	/// <summary>
	/// Returns the player's cell index from the latest Update, as a float.
	/// </summary>
	public float GetPlayerRoomOrFloor(){
		return PlayerPosHotel;
	}
}

/*
 * Builds an endless tiled level around the player from the prefabs of a GenCollection component.
 * Awake measures the tile size and turns each prefab into up to four rotated variants, reading
 * their side names through ObjectInfo. Update then picks random points near the player each frame
 * and fills empty grid cells. A candidate variant is accepted only when each of its four sides
 * suits the neighbour there, or the empty cell there. Placed tiles are stored in zones of 10 by 10
 * grid cells, and every lookup goes through FindZone. The methods share their working state
 * through fields, such as ChosenObject, RelevancePoints, DetectedZone and the Count counters.
 */
using UnityEngine;
using System;

//Генератор уровней и локаций

public class LevelGenerate: MonoBehaviour {

// набор объекты для генерации определяется отдельным компонентом GenCollection
public GameObject GenCollection;

// Дополнительные индексы
 [HideInInspector]
 public int TileObjectsInUsePlus; // Сколько всего объектов из префабов в GenCollection -1

 [HideInInspector]
 public int DetectedZone; // В какой сетке генерации находится объект

 [HideInInspector]
 public Vector3 Diff; // Разность позиций

 [HideInInspector]
 public Renderer ObjRenderer; // Рендер для определения центра префаба

// Слои на для генерации террейна
int ZonesUsing = 0;

 //Массив с будущими объектами
 [SerializeField]
 [HideInInspector]
 public ObjectToGenerate[] ObjetsStandart = new ObjectToGenerate[1000];
 

 // Регистр сторон у префабов
  [SerializeField]
 [HideInInspector]
 public RegistredSide[] RegistredSides = new RegistredSide[100];

  // Сброс сторон
 Vector4[] ConnectTo = new Vector4[200];

// Слои генерации уровня
 [SerializeField]
 [HideInInspector]
 public GenerationZones[] GenZones = new GenerationZones[100];
 
 

 // Положение игрока и самого объекта генератора
 public static GameObject Player;
  public static Transform PlayerT;
  
  
// //Размер объектов в сцене ///

 // Автоопределение размера объектов в сцене
 public bool DetectSize = true;

 // Размер объектов (при отключенном автоопределении берётся из GenCollection)
 [HideInInspector]
 public float ObjectSize = 15f;

 // Радиус генерации
 public float LocationSize = 100f;

 // Константа отвечающая за позицию высоты объектов относительно локации
 //Приподнимает ландшафт если возможно (если render отсутствует это не будет работать всегда)
 public float StartPointY;

 // Определение и отправка расстоянии от старта
 //Управление плотностью и другие функции можно сделать исходя из расстояния от старта


 // Служебные индексы генерации
 [HideInInspector]
 public RandomPointContainer RandomPoint;
 
 int PositionIteration;
 /// <summary>
 /// Index of the variant being tried, in both ObjetsStandart and TileObjectsGen. AddObject and
 /// FindAllClosest copy side numbers from this field, not from their Ty argument, so it must be set
 /// before they are called.
 /// </summary>
 int ChosenObject;
 /// <summary>
 /// Number of sides of the candidate that passed, from 0 to 4. Only 4 accepts a tile, and AddObject
 /// advances its zone's slot counter only when it is 4.
 /// </summary>
 int RelevancePoints;
 
 int StartCoord;
 int GetTypeVal;

 // Кэшированные типы объектов поблизости
 int[] NearObjType = new int[4];

 


 // Индекс поиска объектов при запросе
 int TileObjectsInUse;

  /// <summary>
  /// Forced rows and columns. A nonzero X forces every tile in grid column X to the variant TypeX,
  /// and a nonzero Y forces grid row Z == Y to TypeY, both with the given Rotation. A value of 0
  /// means the line is not set.
  /// </summary>
  [HideInInspector]
 public FilledXZLines[] FilledLines = new FilledXZLines[20];

 /// <summary>
 /// Loop counters shared by the methods, one per purpose. [0] is used for prefabs in Awake and for
 /// scans per frame in Update, [1] for placement attempts, [2] for connection lists, [4] for zone
 /// slots, [5] for zones, [6] for forced lines, and [7] for the random point countdown.
 /// </summary>
 int[] Count = new int[20];

  // Кэшированные префабы из GenCollection
 [HideInInspector]
 public GameObject[] TileObjectsGen = new GameObject[10000];

// Служебные индексы трансформации префабов
 int[] DetectedConnects = new int[4];
  /// <summary>
  /// Swap buffers through which RotateParts permutes a variant's four connection lists. Awake also
  /// compares them after each unrotated variant is registered.
  /// </summary>
  int[] TransitUp = new int[10];
   int[] TransitDown = new int[10];
    int[] TransitLeft = new int[10];
 int[] TransitRight = new int[10];
 /// <summary>
 /// Scalar counterparts of the Transit buffers, for the four own side numbers.
 /// </summary>
 int TransUp;
 int TransDown;
 int TransLeft;
 int TransRight;

 // Кэш объектов созданных на старте для их проверки и назначения свойств
 GameObject TempObject;
 // Кэшированный найденный объект
 GameObject FoundObjectCache;

 // Выбранный префаб
 GeneratedObjecct SetObject;

 /// <summary>
 /// A block of 10 by 10 grid cells and the tiles placed in it. State 1 marks a slot in use,
 /// PositionX/PositionZ are the zone indices from FindZone, and GeneradedObj is the next free slot
 /// out of 100.
 /// </summary>
 [Serializable]
 public class GenerationZones {
  public int State;
  public int GeneradedObj;
  public GeneratedObjecct[] GeneratedObjets = new GeneratedObjecct[100];
  public int PositionX = -1;
  public int PositionZ = -1;
 }

/// <summary>
/// One tile variant, which is a prefab plus a rotation. Own sides are numbers given by the
/// RegistredSides table, ConnectWith lists the numbers a neighbour's facing side may have, and
/// CanNotBeNull forbids an empty neighbour. Side indices are 0 up (+X), 1 down (-X), 2 left (+Z)
/// and 3 right (-Z).
/// </summary>
[Serializable]
// Класс объекта генератора
 public class ObjectToGenerate {
 public int OwnSidesUp;
 public int OwnSidesDown;
 public int OwnSidesLeft;
 public int OwnSidesRight;

 public int[] ConnectWithUp = new int[10];
 public int[] ConnectWithDown = new int[10];
 public int[] ConnectWithLeft = new int[10];
 public int[] ConnectWithRight = new int[10];
 public bool[] CanNotBeNull = new bool[4];
 
 /// <summary>
 /// Minimum DistanceFromStart before this variant may be picked at random.
 /// </summary>
 public float Distance;
 public int Rotation;

 }

[Serializable]
 // Класс сгенерированного объекта
 public class GeneratedObjecct {
public GameObject GenObject;
 public int PositionX = -1;
 public int PositionZ = -1;
 /// <summary>
 /// Index into ObjetsStandart, where -1 marks an unused slot that the searches skip.
 /// </summary>
 public int Type = -1;
 }

/// <summary>
/// The current scan point. XF/ZF hold its world position, X/Z its grid cell, and XPr/ZPr its zone.
/// </summary>
[Serializable]
public class RandomPointContainer {
 public float XF = -1;
 public float ZF = -1;
 public int X = -1;
 public int Z = -1;
 public int XPr = -1;
 public int ZPr = -1;
}

[Serializable]
public class FilledXZLines {
public int X;
public int Y;
public int TypeX;
public int TypeY;
public int Rotation;

}

/// <summary>
/// One entry of the table that maps a side name to a number. ObjectInfo.CheckReg fills it.
/// </summary>
[Serializable]
public class RegistredSide {
public int GivenNumber;
public string Name = string.Empty;
}

Transform ThisObjectTransform; // Собственная трансфомация для генератора

Quaternion GenRotation;

// Направление генерации 
bool Init;
Vector3 PlayerPlace;
 float DistanceFromStart;
 
 
 

// Автоопределение размера префаба
 void Awake () {
 ThisObjectTransform = gameObject.transform;

 

 // Count[0] starts at the last prefab index and is walked down below. The first prefab is spawned
 // far below the scene, at y -1000, only so its renderer bounds can be read.
 Count[0] = GenCollection.GetComponent<GenCollection>().TileObjects.Length - 1;
 TempObject = Instantiate(GenCollection.GetComponent<GenCollection>().TileObjects[0], new Vector3(0, -1000, 0), Quaternion.identity);

 // The tile size is the X width of the renderer bounds, from the root or else the first child
 // renderer. For example, a 15 by 15 mesh gives ObjectSize 15.
 if(!DetectSize) {
    ObjectSize = GenCollection.GetComponent<GenCollection>().ObjectSize;
}
    else
if(TempObject.GetComponent<Renderer>()!=null) {
  
 ObjectSize = TempObject.GetComponent<Renderer>().bounds.size.x; } else
{
ObjectSize = TempObject.GetComponentInChildren<Renderer>().bounds.size.x;
}
 Destroy(TempObject);

 // Prefabs are registered from last to first, and null entries in TileObjects are skipped.
 while(Count[0] > -1) {

  if(GenCollection.GetComponent<GenCollection>().TileObjects[Count[0]]!=null) {
    RotateParts(0);
 // These compare the array references left by RotateParts(0). When any pair differs, the variants
 // for 90, 180 and 270 degrees are registered as well.
 if(TransitUp != TransitDown || TransitDown != TransitLeft
    || TransitLeft != TransitRight || TransitUp != TransitLeft
    || TransitUp != TransitRight || TransitDown != TransitRight) {
    RotateParts(1);
    RotateParts(2);
    RotateParts(3);
  }

}
 Count[0]--;
 }
 

 }

  public void FindZone(int x, int z) {

// Grid cells map to zones by ceil(x/10). Cells 1..10 fall in zone 1, cells -9..0 in zone 0, and
// cell -10 in zone -1.
RandomPoint.XPr = (int)Math.Ceiling(x/10f);
RandomPoint.ZPr = (int)Math.Ceiling(z/10f);

Count[5] = GenZones.Length - 1;
while(Count[5] > -1) {
  if(GenZones[Count[5]]!=null && GenZones[Count[5]].State==1
    && GenZones[Count[5]].PositionX == RandomPoint.XPr
    && GenZones[Count[5]].PositionZ == RandomPoint.ZPr) {
 
DetectedZone = Count[5];
// Setting -2 makes the next decrement leave the loop at -3, which skips the new-zone branch.
Count[5] = -2;

}
Count[5]--;
// The loop reaches exactly -1 only when no zone matched. So any lookup, including FindObject and
// GetObjectType, claims a new zone for an unseen area.
if(Count[5] == -1) {
  // New zones take slots from 1 upward, and slot 0 is never handed out here. Past the last slot the
  // table doubles, its new zones with empty object slots, as the Inspector fills them.
  ZonesUsing++;
  if(ZonesUsing == GenZones.Length) {
    Array.Resize(ref GenZones, GenZones.Length * 2);
    for(int n = ZonesUsing; n < GenZones.Length; n++) {
      GenZones[n] = new GenerationZones();
      for(int o = 0; o < GenZones[n].GeneratedObjets.Length; o++) GenZones[n].GeneratedObjets[o] = new GeneratedObjecct();
    }
  }
  GenZones[ZonesUsing].State = 1;
  GenZones[ZonesUsing].PositionX = RandomPoint.XPr;
  GenZones[ZonesUsing].PositionZ = RandomPoint.ZPr;   
  DetectedZone = ZonesUsing;

}
}
}


// Добавление объекта в сцену 
public void AddObject(GameObject Obj, int x, int z, int Ty, int GenRotationValue) {

FindZone(x, z);

// A zone holds at most 100 tiles. When it is full, nothing is spawned, and the SetObject and
// ObjRenderer fields keep their earlier values.
if(GenZones[DetectedZone].GeneradedObj < 100) {
GenRotation = Quaternion.Euler (0, GenRotationValue, 0);
 GenZones[DetectedZone].GeneratedObjets[GenZones[DetectedZone].GeneradedObj].GenObject = Instantiate(Obj, Vector3.zero, GenRotation);
 SetObject = GenZones[DetectedZone].GeneratedObjets[GenZones[DetectedZone].GeneradedObj];
SetObject.PositionX = x;
SetObject.PositionZ = z;
SetObject.Type = Ty;


// Определение центра префаба
ObjRenderer = SetObject.GenObject.GetComponentInChildren<Renderer>();
// Diff moves the renderer centre to the middle of the cell and the pivot to StartPointY. For
// example, with x = 2 and ObjectSize 15 the centre X lands at 2*15 + 7.5 = 37.5.
Diff = new Vector3(
  x * ObjectSize + (ObjectSize/2) - ObjRenderer.bounds.center.x,
 StartPointY - SetObject.GenObject.transform.position.y,
   z * ObjectSize + (ObjectSize/2) - ObjRenderer.bounds.center.z
  );
SetObject.GenObject.transform.position+=Diff;
SetObject.GenObject.transform.parent = ThisObjectTransform;


SetObject.GenObject.GetComponent<ObjectInfo>().SetCoordinates(x, z);
TempObject = SetObject.GenObject;

// Side numbers come from ObjetsStandart[ChosenObject], so they reflect the variant's rotation.
SetObject.GenObject.GetComponent<ObjectInfo>().OwnSidesUpN = ObjetsStandart[ChosenObject].OwnSidesUp;
SetObject.GenObject.GetComponent<ObjectInfo>().OwnSidesDownN = ObjetsStandart[ChosenObject].OwnSidesDown;
SetObject.GenObject.GetComponent<ObjectInfo>().OwnSidesRightN = ObjetsStandart[ChosenObject].OwnSidesRight;
SetObject.GenObject.GetComponent<ObjectInfo>().OwnSidesLeftN = ObjetsStandart[ChosenObject].OwnSidesLeft;

}

// The slot counter advances only when RelevancePoints is 4. Otherwise the next AddObject in this
// zone overwrites the same slot.
if(RelevancePoints==4 && GenZones[DetectedZone].GeneradedObj < 100) {

GenZones[DetectedZone].GeneradedObj++;

}
}

// Связывание объекта с соседними объектами
 public void FindAllClosest(int x, int z) {

// Each neighbour that exists gets the new tile's facing side number, and the new tile gets the
// neighbour's own facing side number. +X pairs Up with Down, and +Z pairs the new tile's Left with
// the neighbour's Right. FindObject overwrites FoundObjectCache and DetectedZone, while SetObject
// must still be the tile just added.
if(FindObject(x+1, z)) {
FoundObjectCache.GetComponent<ObjectInfo>().ConSidesDownN = ObjetsStandart[ChosenObject].OwnSidesUp;
SetObject.GenObject.GetComponent<ObjectInfo>().ConSidesUpN = FoundObjectCache.GetComponent<ObjectInfo>().OwnSidesDownN;

FoundObjectCache.GetComponent<ObjectInfo>().CallUpdate();
}

if(FindObject(x-1, z)) {
FoundObjectCache.GetComponent<ObjectInfo>().ConSidesUpN = ObjetsStandart[ChosenObject].OwnSidesDown;
SetObject.GenObject.GetComponent<ObjectInfo>().ConSidesDownN = FoundObjectCache.GetComponent<ObjectInfo>().OwnSidesUpN;

FoundObjectCache.GetComponent<ObjectInfo>().CallUpdate();
}

if(FindObject(x, z+1)) {
FoundObjectCache.GetComponent<ObjectInfo>().ConSidesRightN = ObjetsStandart[ChosenObject].OwnSidesLeft;
SetObject.GenObject.GetComponent<ObjectInfo>().ConSidesLeftN = FoundObjectCache.GetComponent<ObjectInfo>().OwnSidesRightN;

FoundObjectCache.GetComponent<ObjectInfo>().CallUpdate();
}

if(FindObject(x, z-1)) {
  FoundObjectCache.GetComponent<ObjectInfo>().ConSidesLeftN = ObjetsStandart[ChosenObject].OwnSidesRight;
  SetObject.GenObject.GetComponent<ObjectInfo>().ConSidesRightN = FoundObjectCache.GetComponent<ObjectInfo>().OwnSidesLeftN;

FoundObjectCache.GetComponent<ObjectInfo>().CallUpdate();
}
SetObject.GenObject.GetComponent<ObjectInfo>().CallUpdate(); 
}

 // Найти объект по заданным координатам
public bool FindObject(int x, int z) {
FindZone(x, z);
 Count[4] = GenZones[DetectedZone].GeneratedObjets.Length - 1;
  while(Count[4] > -1) {
    // The zone's slots are searched from the last to the first. The first slot with a type set and
    // matching cell coordinates wins, and its GameObject is cached in FoundObjectCache.
    if(GenZones[DetectedZone].GeneratedObjets[Count[4]]!=null && GenZones[DetectedZone].GeneratedObjets[Count[4]].Type!=-1 && GenZones[DetectedZone].GeneratedObjets[Count[4]].PositionX == x && GenZones[DetectedZone].GeneratedObjets[Count[4]].PositionZ == z)  {

FoundObjectCache = GenZones[DetectedZone].GeneratedObjets[Count[4]].GenObject;
return true;

}
  Count[4]--;
}
return false;
}


// Получить тип объекта
public int GetObjectType(int x, int z) {
FindZone(x,z);
 Count[4] = GenZones[DetectedZone].GeneratedObjets.Length - 1;
  while(Count[4] > -1) { 
  // The same search as FindObject, except that it returns the variant index, and -1 when the cell
  // is empty.
  if(GenZones[DetectedZone].GeneratedObjets[Count[4]].Type!=-1 && GenZones[DetectedZone].GeneratedObjets[Count[4]].PositionX == x && GenZones[DetectedZone].GeneratedObjets[Count[4]].PositionZ == z)  {

return GenZones[DetectedZone].GeneratedObjets[Count[4]].Type;
}
Count[4]--;
}
return -1;
}


void RotateParts(int Mode) {
 
// Every variant of one prefab stores the same prefab reference. A fresh temporary instance is
// spawned for each variant so its ObjectInfo can convert side names to numbers.
TileObjectsGen[TileObjectsInUse] = GenCollection.GetComponent<GenCollection>().TileObjects[Count[0]];
TempObject = Instantiate(TileObjectsGen[TileObjectsInUse], new Vector3(0, -1000, 0), Quaternion.identity);

ObjetsStandart[TileObjectsInUse] = new ObjectToGenerate();
  ObjetsStandart[TileObjectsInUse].Distance = TempObject.GetComponent<ObjectInfo>().Distance;
 
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[0] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[0];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[1] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[1];
  ObjetsStandart[TileObjectsInUse].CanNotBeNull[2] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[2];
   ObjetsStandart[TileObjectsInUse].CanNotBeNull[3] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[3];

 


    ObjetsStandart[TileObjectsInUse].OwnSidesUp = TempObject.GetComponent<ObjectInfo>().GetOwnUp(this);
      ObjetsStandart[TileObjectsInUse].OwnSidesDown = TempObject.GetComponent<ObjectInfo>().GetOwnDown(this);
        ObjetsStandart[TileObjectsInUse].OwnSidesLeft = TempObject.GetComponent<ObjectInfo>().GetOwnLeft(this);
          ObjetsStandart[TileObjectsInUse].OwnSidesRight = TempObject.GetComponent<ObjectInfo>().GetOwnRight(this);
           TransUp = ObjetsStandart[TileObjectsInUse].OwnSidesUp;
            TransDown = ObjetsStandart[TileObjectsInUse].OwnSidesDown;
              TransLeft = ObjetsStandart[TileObjectsInUse].OwnSidesLeft;
               TransRight = ObjetsStandart[TileObjectsInUse].OwnSidesRight;

               // Mode 1 takes Up from Left, Down from Right, Left from Down and Right from Up. The
               // CanNotBeNull flags follow the same mapping through the indices 0-3. Mode 2 swaps
               // the opposite sides, and mode 3 is the reverse of mode 1.
               if(Mode == 1) {

 ObjetsStandart[TileObjectsInUse].OwnSidesUp = TransLeft;
      ObjetsStandart[TileObjectsInUse].OwnSidesDown = TransRight;
        ObjetsStandart[TileObjectsInUse].OwnSidesLeft = TransDown;
          ObjetsStandart[TileObjectsInUse].OwnSidesRight = TransUp;


 ObjetsStandart[TileObjectsInUse].CanNotBeNull[0] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[2];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[1] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[3];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[2] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[1];
  ObjetsStandart[TileObjectsInUse].CanNotBeNull[3] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[0];
               }


               if(Mode == 2) {

 ObjetsStandart[TileObjectsInUse].OwnSidesUp = TransDown;
      ObjetsStandart[TileObjectsInUse].OwnSidesDown = TransUp;
        ObjetsStandart[TileObjectsInUse].OwnSidesLeft = TransRight;
          ObjetsStandart[TileObjectsInUse].OwnSidesRight = TransLeft;

 ObjetsStandart[TileObjectsInUse].CanNotBeNull[0] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[1];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[1] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[0];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[2] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[3];
  ObjetsStandart[TileObjectsInUse].CanNotBeNull[3] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[2];
               }


               if(Mode == 3) {

 ObjetsStandart[TileObjectsInUse].OwnSidesUp = TransRight;
      ObjetsStandart[TileObjectsInUse].OwnSidesDown = TransLeft;
        ObjetsStandart[TileObjectsInUse].OwnSidesLeft = TransUp;
          ObjetsStandart[TileObjectsInUse].OwnSidesRight = TransDown;

 ObjetsStandart[TileObjectsInUse].CanNotBeNull[0] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[3];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[1] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[2];
 ObjetsStandart[TileObjectsInUse].CanNotBeNull[2] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[0];
  ObjetsStandart[TileObjectsInUse].CanNotBeNull[3] = TempObject.GetComponent<ObjectInfo>().CanNotBeEmpty[1];
               }



 
  

     

           // The stored lists are the integer arrays held by the temporary ObjectInfo. They are
           // permuted the same way as the own sides above.
           ObjetsStandart[TileObjectsInUse].ConnectWithUp = TempObject.GetComponent<ObjectInfo>().GetConUp(this);
            ObjetsStandart[TileObjectsInUse].ConnectWithDown = TempObject.GetComponent<ObjectInfo>().GetConDown(this);
              ObjetsStandart[TileObjectsInUse].ConnectWithLeft = TempObject.GetComponent<ObjectInfo>().GetConLeft(this);
                ObjetsStandart[TileObjectsInUse].ConnectWithRight = TempObject.GetComponent<ObjectInfo>().GetConRight(this);
                 TransitUp = ObjetsStandart[TileObjectsInUse].ConnectWithUp;
                   TransitDown = ObjetsStandart[TileObjectsInUse].ConnectWithDown;
                    TransitLeft = ObjetsStandart[TileObjectsInUse].ConnectWithLeft;
                      TransitRight = ObjetsStandart[TileObjectsInUse].ConnectWithRight;
                if(Mode == 1) {
                  ObjetsStandart[TileObjectsInUse].ConnectWithUp = TransitLeft;
                     ObjetsStandart[TileObjectsInUse].ConnectWithDown = TransitRight;
                       ObjetsStandart[TileObjectsInUse].ConnectWithLeft = TransitDown;
                         ObjetsStandart[TileObjectsInUse].ConnectWithRight = TransitUp;
                }


                if(Mode == 2) {
                  ObjetsStandart[TileObjectsInUse].ConnectWithUp = TransitDown;
                     ObjetsStandart[TileObjectsInUse].ConnectWithDown = TransitUp;
                       ObjetsStandart[TileObjectsInUse].ConnectWithLeft = TransitRight;
                         ObjetsStandart[TileObjectsInUse].ConnectWithRight = TransitLeft;
                }

                if(Mode == 3) {
                  ObjetsStandart[TileObjectsInUse].ConnectWithUp = TransitRight;
                     ObjetsStandart[TileObjectsInUse].ConnectWithDown = TransitLeft;
                       ObjetsStandart[TileObjectsInUse].ConnectWithLeft = TransitUp;
                         ObjetsStandart[TileObjectsInUse].ConnectWithRight = TransitDown;
                }

                      // Degrees around Y, which AddObject applies when this variant is placed.
                      ObjetsStandart[TileObjectsInUse].Rotation = Mode * 90;
                      
               Destroy(TempObject);
                TileObjectsInUse++;
                TileObjectsInUsePlus++;
 }

 public float GetDistanceFromStart() { return DistanceFromStart; }

 // Обновление тайлов
 void Update () {

if(!Init) {

  // Until a player is found, this runs every frame, and it places the origin tile only if cell (0,
  // 0) is still empty.
  if(!FindObject(0, 0)) {
    GenerateCreateNull();
  }

    // The object tagged Player is used, or failing that the main camera. Init is set only once one
    // of them exists.
    Player = GameObject.FindWithTag("Player");
      if(Player==null) {
        Player = GameObject.FindWithTag("MainCamera");
      }



 if(Player != null) { 
  PlayerT = Player.transform;
 
 Init = true; 

}
}

else

{

    // Measured from (0, StartPointY, 0). GenerateCreate compares it with each variant's Distance.
    DistanceFromStart =  Vector3.Distance(PlayerT.position, new Vector3(0, StartPointY, 0));

     PlayerPlace.x = Mathf.Round(PlayerT.position.x);
PlayerPlace.z = Mathf.Round(PlayerT.position.z);


 // Count[0] runs from 25 down to 0, which gives 26 random scan points per frame.
 Count[0] = 25;

 PositionIteration = 0;

 while(Count[0] > -1) {
GenerateScan();

Count[0]-=1;
 }
} 
if(Count[0] > 5) {
Count[0] -= 1;
}
}


void GenerateScan() {
 // Count[7] counts down the draws. When it reaches 0 it is reset to 100 and no new point is drawn,
 // so the previous XF/ZF are scanned again.
 if(Count[7] == 0) {
    Count[7] = 100;
  } else {
  
   RandomPoint.XF = UnityEngine.Random.Range(PlayerT.position.x-LocationSize, 
    PlayerT.position.x+LocationSize);
  RandomPoint.ZF = UnityEngine.Random.Range(PlayerT.position.z-LocationSize, 
   PlayerT.position.z+LocationSize);

Count[7]--;
  }
   // World position is turned into a grid cell by rounding. For example, XF = 37 with ObjectSize
   // 15 gives 37/15 = 2.47, which rounds to cell 2.
   RandomPoint.X = Mathf.RoundToInt(RandomPoint.XF/ObjectSize); 
  RandomPoint.Z = Mathf.RoundToInt(RandomPoint.ZF/ObjectSize); 

  // Only empty cells are filled. An occupied one just counts as an iteration.
  if(!FindObject(RandomPoint.X, RandomPoint.Z)) {
    GenerateCreate();
  } else
  {
    PositionIteration++;
  }
}

 // Генерация по нулям на старте
 public void GenerateCreateNull() {
RandomPoint.X = 0;
RandomPoint.Z = 0;
GenerateCreate();
}


// Создание префаба генератором
 public void GenerateCreate() {
 // Allows up to TileObjectsInUse + 1 attempts. Each attempt draws a random variant from 0 to
 // TileObjectsInUse - 1.
 Count[1] = TileObjectsInUse;

  while(Count[1] > -1) {
 RelevancePoints = 0;
// Подбор префаба 
ChosenObject = UnityEngine.Random.Range(0, TileObjectsInUse);

// Поиск заранее определённых линий
Count[6] = FilledLines.Length - 1;
while(Count[6] > -1) {
 if(FilledLines[Count[6]]!=null) {
  // A forced line places its type straight away. Setting RelevancePoints to 4 blocks any other
  // line and the neighbour test for this attempt.
  if(RelevancePoints < 4 && FilledLines[Count[6]].X!=0 && RandomPoint.X == FilledLines[Count[6]].X) {
ChosenObject = FilledLines[Count[6]].TypeX;

RelevancePoints = 4;
AddObject(TileObjectsGen[ChosenObject],
        RandomPoint.X, RandomPoint.Z, ChosenObject, FilledLines[Count[6]].Rotation);
}

if(RelevancePoints < 4 && FilledLines[Count[6]].Y!=0 && RandomPoint.Z == FilledLines[Count[6]].Y) {
ChosenObject = FilledLines[Count[6]].TypeY;

RelevancePoints = 4;
AddObject(TileObjectsGen[ChosenObject],
        RandomPoint.X, RandomPoint.Z, ChosenObject, FilledLines[Count[6]].Rotation);
}

}
Count[6]--;
}

 // If the drawn variant is not allowed yet at this distance, or a forced tile was just placed, the
 // attempts end. For example, DistanceFromStart 50 against Distance 80 leaves the cell empty for
 // this scan.
 if(DistanceFromStart >= ObjetsStandart[ChosenObject].Distance && RelevancePoints < 4) {

// Проверка соседей
Count[2] = 0;

// X Совместимость
   if(!FindObject(RandomPoint.X+1, RandomPoint.Z)) {
    NearObjType[0] = -1;
    // An empty neighbour earns a point unless this side forbids empty.
    if(!ObjetsStandart[ChosenObject].CanNotBeNull[0])
     RelevancePoints++; } else {
// An occupied neighbour earns a point when CheckNearType finds the candidate's own side number in
// the neighbour's list for the facing side.
NearObjType[0] = GetObjectType(RandomPoint.X+1, RandomPoint.Z);
      CheckNearType(0);
   }

   if(!FindObject(RandomPoint.X-1, RandomPoint.Z)) {
    NearObjType[1] = -1;
    if(!ObjetsStandart[ChosenObject].CanNotBeNull[1])
     RelevancePoints++; } else {
NearObjType[1] = GetObjectType(RandomPoint.X-1, RandomPoint.Z);
      CheckNearType(1);
   }

// Z Совместимость
    if(!FindObject(RandomPoint.X, RandomPoint.Z+1)) {
    NearObjType[2] = -1;
     if(!ObjetsStandart[ChosenObject].CanNotBeNull[2])
    RelevancePoints++; } else {
NearObjType[2] = GetObjectType(RandomPoint.X, RandomPoint.Z+1);
CheckNearType(2);
   }

 if(!FindObject(RandomPoint.X, RandomPoint.Z-1)) {
    NearObjType[3] = -1;
     if(!ObjetsStandart[ChosenObject].CanNotBeNull[3])
    RelevancePoints++; } 
    else {
NearObjType[3] = GetObjectType(RandomPoint.X, RandomPoint.Z-1);
CheckNearType(3);
   }

PositionIteration++;

   // All four sides passing places the candidate and ends the attempts. Anything less uses up one
   // attempt and draws another variant.
   if(RelevancePoints == 4) {
  Count[1] = -1;
 
  
 AddObject(TileObjectsGen[ChosenObject],
        RandomPoint.X, RandomPoint.Z, ChosenObject, ObjetsStandart[ChosenObject].Rotation);
 
   } else {
 Count[1]--;
   }

 } else {
  Count[1] = -1;
 }

   }
 } 

/// <summary>
/// The candidate's side facing the neighbour is checked against the neighbour's list for the
/// opposite side. For example, in mode 0 the neighbour at +X is checked, so the candidate's Up is
/// compared with that neighbour's ConnectWithDown.
/// </summary>
void CheckNearType(int Mode) {
  if(Mode==0) {
    Count[2] = ObjetsStandart[NearObjType[Mode]].ConnectWithDown.Length-1;
while(Count[2] > -1) {
if(ObjetsStandart[ChosenObject].OwnSidesUp == ObjetsStandart[NearObjType[Mode]].ConnectWithDown[Count[2]]) { 
  // A match sets -1, and the decrement then ends the loop, so each call adds at most one point.
  RelevancePoints++; Count[2] = -1; }
  Count[2]-=1;
}
}

if(Mode==1) {
    Count[2] = ObjetsStandart[NearObjType[Mode]].ConnectWithUp.Length-1;
while(Count[2] > -1) {
if(ObjetsStandart[ChosenObject].OwnSidesDown == ObjetsStandart[NearObjType[Mode]].ConnectWithUp[Count[2]]) { 
  RelevancePoints++; Count[2] = -1; }
  Count[2]-=1;
}
}

if(Mode==2) {
    Count[2] = ObjetsStandart[NearObjType[Mode]].ConnectWithRight.Length-1;
while(Count[2] > -1) {
if(ObjetsStandart[ChosenObject].OwnSidesLeft == ObjetsStandart[NearObjType[Mode]].ConnectWithRight[Count[2]]) { 
  RelevancePoints++; Count[2] = -1; }
  Count[2]-=1;
}
}

if(Mode==3) {
    Count[2] = ObjetsStandart[NearObjType[Mode]].ConnectWithLeft.Length-1;
while(Count[2] > -1) {
if(ObjetsStandart[ChosenObject].OwnSidesRight == ObjetsStandart[NearObjType[Mode]].ConnectWithLeft[Count[2]]) { 
  RelevancePoints++; Count[2] = -1; }
  Count[2]-=1;
}
}
}
}

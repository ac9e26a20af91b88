/*
 * Lets a tile prefab describe its four sides and the side names each side may border, and converts
 * those names to numbers. The numbers come from the RegistredSides table of the LevelGenerate
 * instance that queries it. Each getter stores the generator and then calls Register. Register
 * runs once per instance and maps every name through CheckReg, so equal names on different prefabs
 * get equal numbers, which the generator compares. The generator also writes neighbour side
 * numbers and cell coordinates into placed copies.
 */
using UnityEngine;

// Вспомогательный компонент нужный для генератора локации

public class ObjectInfo : MonoBehaviour {
// Дистанция после которой объект обязан появиться
public float Distance;


// Регистрирует обозначения тайлов которые затем могут использоваться для совместной работы
public string OwnSideUp = string.Empty;
 public string OwnSideDown = string.Empty;
  public string OwnSideLeft = string.Empty;
   public string OwnSideRight = string.Empty;

public string[] ConnectWithUp = new string[10];
 public string[] ConnectWithDown = new string[10];
  public string[] ConnectWithLeft = new string[10];
   public string[] ConnectWithRight = new string[10];

// Можно указать какой то отдельной стороне другие положения
// например там где лестница, нельзя ставить другие объекты
// и так далее
public bool [] CanNotBeEmpty = new bool[4];

/// <summary>
/// Numeric forms of the ConnectWith name lists, filled by Register and returned by reference from
/// the GetCon getters.
/// </summary>
int[] ConnectWithUpN = new int[10];
 int[] ConnectWithDownN = new int[10];
  int[] ConnectWithLeftN = new int[10];
   int[] ConnectWithRightN = new int[10];
    [HideInInspector]
    public int OwnSidesUpN;
     [HideInInspector]
     public int OwnSidesDownN;
      [HideInInspector]
      public int OwnSidesLeftN;
       [HideInInspector]
       public int OwnSidesRightN;
        /// <summary>
        /// Filled by LevelGenerate.FindAllClosest with the own side numbers of the neighbours next
        /// to this tile.
        /// </summary>
        [HideInInspector]
        public int ConSidesUpN;
        [HideInInspector]
        public int ConSidesDownN;
        [HideInInspector]
        public int ConSidesLeftN;
        [HideInInspector]
        public int ConSidesRightN;

LevelGenerate LGenerate;
bool RegDone;
Vector3 OwnnCoordinates;

public int GetOwnUp(LevelGenerate Lgen) {
LGenerate = Lgen; 
Register();
return OwnSidesUpN;
}

public int GetOwnDown(LevelGenerate Lgen) {
 LGenerate = Lgen; Register(); return OwnSidesDownN;
}

public int GetOwnLeft(LevelGenerate Lgen) {
 LGenerate = Lgen; Register(); return OwnSidesLeftN;
}

public int GetOwnRight(LevelGenerate Lgen) {
 LGenerate = Lgen; Register();return OwnSidesRightN;
}

public int[] GetConUp(LevelGenerate Lgen)  {LGenerate = Lgen; Register(); return ConnectWithUpN;}
public int[] GetConDown(LevelGenerate Lgen) {LGenerate = Lgen; Register(); return ConnectWithDownN;}
public int[] GetConLeft(LevelGenerate Lgen) {LGenerate = Lgen; Register(); return ConnectWithLeftN;}
public int[] GetConRight(LevelGenerate Lgen) {LGenerate = Lgen; Register(); return ConnectWithRightN;}


/// Регистрация строк с данными о префабах в Register
void Register() {
  // RegDone makes later getters return the numbers already computed. LGenerate must be set before
  // this point, because CheckReg reads its table.
  if(!RegDone) {
//Свои размеры
    OwnSidesUpN = CheckReg(OwnSideUp);
    OwnSidesDownN = CheckReg(OwnSideDown);
    OwnSidesLeftN = CheckReg(OwnSideLeft);
    OwnSidesRightN = CheckReg(OwnSideRight);

//Коннектобельность с другими префабами
    for(int i = 0; i < ConnectWithUp.Length; i++) {
ConnectWithUpN[i] = CheckReg(ConnectWithUp[i]);
    }

     for(int i = 0; i < ConnectWithDown.Length; i++) {
ConnectWithDownN[i] = CheckReg(ConnectWithDown[i]);
    }

     for(int i = 0; i < ConnectWithLeft.Length; i++) {
ConnectWithLeftN[i] = CheckReg(ConnectWithLeft[i]);
    }

     for(int i = 0; i < ConnectWithRight.Length; i++) {
ConnectWithRightN[i] = CheckReg(ConnectWithRight[i]);
    }

  }

  RegDone = true;
}


public void CallUpdate() {
}

int CheckReg(string Word) {
//Проверить регистр на совпадение строк
   for(int i = 1; i < LGenerate.RegistredSides.Length; i++) {
    // Null slots are created on the way. If nothing matches, every slot from 1 up has been
    // visited, so the second loop can read every Name.
    if(LGenerate.RegistredSides[i]==null) {
LGenerate.RegistredSides[i] = new LevelGenerate.RegistredSide(); }
     if(LGenerate.RegistredSides[i].Name == Word) {
      return LGenerate.RegistredSides[i].GivenNumber; }
}

// Если совпадений не обнаружено - скопировать в незанятую строку

for(int i = 1; i < LGenerate.RegistredSides.Length; i++) {
    // An unmatched name takes the first slot with an empty Name, and its number is that slot's
    // index. Slot 0 is never used, so a claimed name always gets a number of 1 or more.
    if(LGenerate.RegistredSides[i].Name==string.Empty) {
   LGenerate.RegistredSides[i].Name = Word;
  LGenerate.RegistredSides[i].GivenNumber = i;
   return LGenerate.RegistredSides[i].GivenNumber;
    }
}

// Returned when every slot from 1 upward already holds another name.
return 0;
}

/// <summary>
/// Stores the grid cell indices, not world units, in the x and z of the vector.
/// </summary>
public void SetCoordinates(int x, int z) {
  OwnnCoordinates.x = x; OwnnCoordinates.z = z;
}
}

/*
 * In Start, hides each of three star objects whose point threshold, x, y or z, is above the saved
 * score of level ShowOnQuest.
 */
using UnityEngine;

public class Stars : MonoBehaviour {

public int ShowOnQuest;
public Vector3 PoitsForStars;
public GameObject[] StarObjects = new GameObject[3];

public void Start () {
    if(CoinsHandler.LevelScore[ShowOnQuest] < PoitsForStars.x) StarObjects[0].SetActive(false);
    if(CoinsHandler.LevelScore[ShowOnQuest] < PoitsForStars.y) StarObjects[1].SetActive(false);
    if(CoinsHandler.LevelScore[ShowOnQuest] < PoitsForStars.z) StarObjects[2].SetActive(false);


}

public void Main () {

}
}

/*
 * Animates an object in one of four modes chosen by Move: circling around another object, rising
 * into place, spinning about its forward axis, or facing the player. Awake prepares the start
 * state for the mode, and Update advances the motion each frame. Trigger toggles spinning on and
 * off with a cooldown.
 */
using UnityEngine;
public enum Motion{FlyAround,Popup,Rotation,LookAtPlayer}
public class SimpleMoving : MonoBehaviour {

public GameObject ObjectToRotateAround;
private Transform OTRAT;
private Vector3 InitT; //Start Transform
public float RotateAroundSpeed;
private float CurRotSpeed;

public bool On = true;
private int CollDown;

private GameObject Player;
private Transform PlayerT;

public Motion Move;


private Transform ThisTransform;

public void Awake () {
    if(ObjectToRotateAround != null) OTRAT = ObjectToRotateAround.transform;
    ThisTransform = transform;
    // Popup starts 5 units below its placed position. Update then moves it back up to that
    // position.
    if(Move == Motion.Popup) {
        InitT = ThisTransform.position;
        Vector3 LoweredPos = ThisTransform.position;
        LoweredPos.y -= 5;
        ThisTransform.position = LoweredPos;
    }
    // LookAtPlayer needs an object tagged Player to exist when Awake runs.
    if(Move == Motion.LookAtPlayer) {
        Player = GameObject.FindWithTag("Player");
        PlayerT = Player.transform;
    }
}


public void Update () {

// FlyAround needs ObjectToRotateAround to be set, because OTRAT is only filled from it.
// RotateAroundSpeed is in degrees per second about the world up axis.
if(Move == Motion.FlyAround) ThisTransform.RotateAround (OTRAT.position, Vector3.up, RotateAroundSpeed * Time.deltaTime);
// Each frame the object covers a fixed fraction (speed times frame time) of the remaining
// distance, so it slows as it arrives.
if(Move == Motion.Popup) ThisTransform.position = Vector3.Lerp(ThisTransform.position, InitT, RotateAroundSpeed * Time.deltaTime);
// Rotation spins at CurRotSpeed, which ramps up or down by 10 per second toward RotateAroundSpeed
// or 0 as On toggles, so starts and stops are gradual.
if(Move == Motion.Rotation) ThisTransform.Rotate(Vector3.forward * CurRotSpeed *  Time.deltaTime);
if(Move == Motion.LookAtPlayer) ThisTransform.LookAt(PlayerT);
if(On == true)
if(Move == Motion.Rotation) if(CurRotSpeed < RotateAroundSpeed) CurRotSpeed += 10 * Time.deltaTime;
if(On != true)
if(Move == Motion.Rotation) if(CurRotSpeed > 0) CurRotSpeed -= 10 * Time.deltaTime;

if(CollDown != 0) CollDown--;

}


/// <summary>
/// Flips On, then ignores further calls for 100 frames through CollDown.
/// </summary>
public void Trigger () {
    if(CollDown == 0){
    if(On == true) On = false;
    else On = true;
        CollDown = 100;
    }
}





public void Main(){
}
}

/*
 * Drives a first-person player through W13Core's CharacterController and camera. Each Update, when
 * the player is alive, not in a conversation, not paused and GameStat.Turn is 0, it reads look
 * input from the touchpad or mouse. It also reads movement from touch axes, joystick values in
 * GameStat or keys, and applies fall damage on landing. The touch methods Forward, Backward, Left
 * and Right set the same speed fields the key chains set, and Update applies them through
 * SimpleMove. It also draws the crosshair, pushes non-kinematic rigidbodies it walks into and
 * toggles crouch height.
 */
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    /// <summary>
    /// Base speed in units per second: walking forward uses 1x, running 2x, walking backward 0.5x
    /// or 1x, and strafing 1x or 1.5x.
    /// </summary>
    public float PlayerInitSpeed = 3.0f;
    public bool DamagaOnFall = true;
    public bool PlayerIsJumping = true;

    Transform PlayerCameraT;
    static bool LockMouse = false;
    Vector2 targetDirection;
    Vector2 targetCharacterDirection;
    bool MouseStop = false;
    CursorLockMode wantedMode;
    Vector2 PlayerLook;
    Vector3 PlayerUP;
    Vector3 HitForce;
    Vector3 MovingVector;
    Vector3 PlayerFwd;
    float rotation;
    /// <summary>
    /// Counts down one per frame, so Crounch can toggle at most once every 20 frames while the key
    /// is held.
    /// </summary>
    int CrDelay;
    /// <summary>
    /// Increases by 4 per second while airborne and is turned into damage on landing.
    /// </summary>
    float FallingTime;
    /// <summary>
    /// Positive values move left, because the movement vector negates it on x.
    /// </summary>
    float StrafeSpeedI;
    float PlayerSpeedI;
    Rigidbody HitBody;
    bool CrounchBool = false;
    int DelayPress = 0;

    #region AndroidVariables
    /// <summary>
    /// Joystick steps copied from GameStat. Magnitudes 1 to 2 select the slower speed and 3 to 4
    /// the faster one.
    /// </summary>
    int XMove, YMove, XLook, YLook;
    #endregion

    void OnRenderObject()
    {
        if (GameStat.NoInterface == 0)
        {
            // Skipped entirely when GameStat.NoInterface is non-zero. CamLines is drawn only when
            // CamEffect is 1.
            GLBox.Crosshair();
            if (GameStat.CamEffect == 1) { GLBox.CamLines(); }
        }
    }

    /// <summary>
    /// CamEffect starts at 0 in every scene that has this component.
    /// </summary>
    void Awake() { GameStat.FPSGame = true; GameStat.CamEffect = 0; }

    void Start()
    {
        CrounchBool = false;
        PlayerCameraT = Camera.main.transform;
        targetDirection = PlayerCameraT.localRotation.eulerAngles;
        if (W13Core.PlayerT != null)
        {
            targetCharacterDirection = W13Core.PlayerT.localRotation.eulerAngles;
            PlayerUP = W13Core.PlayerT.up;
        }
    }

    void Update()
    {

        if (GameStat.PlayerHP > 0 && GameStat.ConvState == 0 && Time.timeScale != 0 && GameStat.Turn == 0)
        {
            // Cleared here, so the touch axes' Forward/Backward/Left/Right below are not undone by
            // the key chains.
            PlayerSpeedI = 0; StrafeSpeedI = 0;
            // Joystick values are read only while the screen is touched. Otherwise look input
            // comes from the mouse axes.
            if (Input.touchCount > 0)
            {
                PlayerLook = TouchControlsKit.TCKInput.GetAxis("Touchpad");

                if (Input.GetAxis("Vertical") == 1) { Forward(); }
                if (Input.GetAxis("Vertical") == -1) { Backward(); }
                if (Input.GetAxis("Horizontal") == -1) { Left(); }
                if (Input.GetAxis("Horizontal") == 1) { Right(); }

                XMove = GameStat.JoyInputX;
                YMove = GameStat.JoyInputY;
                XLook = GameStat.JoyInputRX;
                YLook = GameStat.JoyInputRY;
            }
            else
            {
                PlayerLook = Vector2.zero;
                PlayerLook.x = Input.GetAxis("Mouse X");
                PlayerLook.y = Input.GetAxis("Mouse Y");
            }

            // Yaw turns the player's body. Pitch builds up in rotation, is clamped to ±60 degrees
            // and is applied negated to the camera.
            W13Core.PlayerT.Rotate(0, PlayerLook.x * 6 * GameStat.ContrlSensetinity, 0);
            rotation += PlayerLook.y * 6 * GameStat.ContrlSensetinity;
            rotation = Mathf.Clamp(rotation, -60.0f, 60.0f);
            PlayerCameraT.localEulerAngles = new Vector3(-rotation, PlayerCameraT.localEulerAngles.y, 0);
            if (MouseStop == true) { MouseStop = false; }

            //crouch timer
            if (CrDelay != 0) { CrDelay -= 1; }

            //KeyChecks
            if (Input.GetKey("c") || Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)) { Crounch(); }

            //Walking
            if (W13Core.CharContrloller.isGrounded)
            {
                if (PlayerIsJumping == true && Input.GetKey(KeyCode.Space)) { W13Core.CharContrloller.Move(W13Core.PlayerT.TransformDirection(Vector3.up) * 1); }// Jump
                // For example, 1 second in the air gives 4.0, which is at least 3.5, so 4 × 5 = 20
                // damage. A fall of 0.8 seconds (3.2) does no damage.
                if (FallingTime > 0f)
                {
                    if (FallingTime < 3.5) { FallingTime = 0f; } else
                    {
                        FallingTime = FallingTime * 5.0f;
                        FallingTime = Mathf.Round(FallingTime);
                        if (DamagaOnFall == true) { GameStat.DamagePlayer(FallingTime, 0); }
                    }
                    FallingTime = 0.0f;
                }
            }
            else { FallingTime = FallingTime + 4.0f * Time.deltaTime; }

            // Priority order: joystick forward, then W (Shift doubles the speed), then joystick
            // back, then S. The first match wins.
            if (YMove == -1 || YMove == -2) { PlayerSpeedI = PlayerInitSpeed; } else 
            if (YMove == -3 || YMove == -4) { PlayerSpeedI = PlayerInitSpeed * 2; } else 
            if (Input.GetKey("w")) { if (Input.GetKey(KeyCode.LeftShift)) { PlayerSpeedI = PlayerInitSpeed * 2; } else { PlayerSpeedI = PlayerInitSpeed; } } else
            if (YMove == 1 || YMove == 2) { PlayerSpeedI = -PlayerInitSpeed / 2; } else
            if (YMove == 3 || YMove == 4) { PlayerSpeedI = -PlayerInitSpeed; } else
            if (Input.GetKey("s")) { PlayerSpeedI = -PlayerInitSpeed; }

            if (XMove == 1 || XMove == 2) { StrafeSpeedI = PlayerInitSpeed * 1; } else 
            if (XMove == 3 || XMove == 4) { StrafeSpeedI = PlayerInitSpeed * 1.5f; } else 
            if (XMove == -1 || XMove == -2) { StrafeSpeedI = -PlayerInitSpeed * 1; } else
            if (XMove == -3 || XMove == -4) { StrafeSpeedI = -PlayerInitSpeed * 1.5f; } else
            if (Input.GetKey("a")) { StrafeSpeedI = PlayerInitSpeed * 1.5f; } else
            if (Input.GetKey("d")) { StrafeSpeedI = -PlayerInitSpeed * 1.5f; }

            // Cleared so joystick steps do not carry over into frames without a touch.
            XMove = 0;YMove = 0;
            if (GameStat.Turn == 0 && GameStat.TimeStat != 2)
            {
                // The vector is in the player's local space. SimpleMove takes velocity per second,
                // ignores its y and applies gravity.
                MovingVector = new Vector3(-StrafeSpeedI, 0, PlayerSpeedI);
                PlayerFwd = W13Core.PlayerT.TransformDirection(MovingVector);
                W13Core.CharContrloller.SimpleMove(PlayerFwd);
            }
        }
    }//End of Update

    #region Taking damage
    public void TakeDamage(float TakenDamage) { GameStat.DamagePlayer(TakenDamage, 0); }
    public void SpecialAttack(float TakenDamage) { GameStat.DamagePlayer(TakenDamage, 1); }
    #endregion

    #region Crounch
    public void Crounch()//For mobile version
    {
        if (CrDelay == 0)
        {
            CrDelay = 20;
            // Alternates the controller height between 1.0 and 2.0.
            if (CrounchBool == false) { CrounchBool = true; W13Core.CharContrloller.height = 1.0f; } else { CrounchBool = false; W13Core.CharContrloller.height = 2.0f; }
        }
    }
    #endregion

    #region LookAt
    public void LookAtThis(GameObject LookAt)
    {
        // The target's y is replaced by the player's own, so only the yaw changes.
        W13Core.PlayerT.LookAt(new Vector3(LookAt.transform.position.x, W13Core.PlayerT.position.y, LookAt.transform.position.z));
    }
    #endregion

    #region Collision
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        HitBody = hit.collider.attachedRigidbody;
        // Objects without a rigidbody, or with a kinematic one, are not pushed.
        if (HitBody == null || HitBody.isKinematic) { return; }
        // A hit while moving mostly downward presses the body down with force (0, -30, 0). Other
        // hits push along the controller's velocity scaled by 50.
        if (hit.moveDirection.y < -0.3)
        {
            HitForce = new Vector3(0, -0.5f, 0) * 60;
        }
        else { HitForce = hit.controller.velocity * 50; }
        HitBody.AddForceAtPosition(HitForce, hit.point);
    }//End of Collision function
    #endregion

    #region TouchMovememet
    /// <summary>
    /// These set the same fields Update cleared that frame, so movement lasts only for frames in
    /// which they are called.
    /// </summary>
    public void Forward()//Will use to move a player
    {
        PlayerSpeedI = PlayerInitSpeed;
    }
    public void Backward()
    {
        PlayerSpeedI = -PlayerInitSpeed / 2;
    }
    public void Left()
    {
        StrafeSpeedI = PlayerInitSpeed * 1;
    }
    public void Right()
    {
        StrafeSpeedI = -PlayerInitSpeed * 1;
    }
    #endregion
}//End of Script

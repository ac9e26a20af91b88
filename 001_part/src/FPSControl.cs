/*
 * Moves the Player-tagged CharacterController each frame, using joystick levels from GameStat, the
 * Vertical and Horizontal axes, and direct keys. The player, its controller and the main camera
 * are looked up lazily and cached, so movement starts on the frame after they are found. Speeds
 * are local forward and strafe values that the player's transform turns into world space.
 */
using UnityEngine;

[System.Serializable]
public class FPSControl : MonoBehaviour
{
	private GameObject Player;

	private Transform PlayerT;

	private CharacterController PlayerCtrl;

	private GameObject PlayerCam;

	private Transform PlayerCamT;

	private int XMove = 0;

	private int YMove = 0;

	private int XLook = 0;

	private int YLook = 0;

	private Vector3 PlayerFwd;

	private Vector3 MovingVector;

	/// <summary>
	/// Base speed in units per second; running forward uses twice this, walking backward half, and
	/// strafing up to 1.5 times.
	/// </summary>
	private float PlayerInitSpeed = 3f;

	private float PlayerSpeedI;

	private float StrafeSpeedI;

	private int Count = 0;

	public virtual void Forward()
	{
		PlayerSpeedI = PlayerInitSpeed;
	}

	public virtual void Backward()
	{
		PlayerSpeedI = -PlayerInitSpeed / 2;
	}

	/// <summary>
	/// A positive StrafeSpeedI means left, because Update negates it into the local x axis.
	/// </summary>
	public virtual void Left()
	{
		StrafeSpeedI = PlayerInitSpeed * 1;
	}

	public virtual void Right()
	{
		StrafeSpeedI = -PlayerInitSpeed * 1;
	}

	public virtual void Update()
	{
		// Speeds start at 0 each frame; the axes set them here, and the joystick and keys below take
		// over when used.
		PlayerSpeedI = 0; StrafeSpeedI = 0;
		if (Input.GetAxis("Vertical") == 1)
		{
			Forward();
		}
		if (Input.GetAxis("Vertical") == -1)
		{
			Backward();
		}
		if (Input.GetAxis("Horizontal") == -1)
		{
			Left();
		}
		if (Input.GetAxis("Horizontal") == 1)
		{
			Right();
		}
		// Until a Player-tagged object exists, only the axis speeds are set and nothing moves.
		if ((Player == null))
		{
			Player = GameObject.FindWithTag("Player");
			if ((Player != null))
			{
				PlayerT = Player.transform;
				PlayerCtrl = (CharacterController)Player.GetComponent(typeof(CharacterController));
				PlayerCam = GameObject.FindWithTag("MainCamera");
				PlayerCamT = PlayerCam.transform;
			}
		}
		else
		{
			XMove = GameStat.JoyInputX;
			YMove = GameStat.JoyInputY;
			XLook = GameStat.JoyInputRX;
			YLook = GameStat.JoyInputRY;
			// Joystick Y is negative when pushed up: levels 1 and 2 walk forward and levels 3 and
			// 4 run at double speed. The keys w (with Left Shift to run) and s are read only when
			// joystick Y is neutral, and if nothing applies, the axis value set above is kept.
			if (YMove == -1 || YMove == -2)
			{
				PlayerSpeedI = PlayerInitSpeed;
			}
			else
			{
				if (YMove == -3 || YMove == -4)
				{
					PlayerSpeedI = PlayerInitSpeed * 2;
				}
				else
				{
					if (Input.GetKey("w"))
					{
						if (Input.GetKey(KeyCode.LeftShift))
						{
							PlayerSpeedI = PlayerInitSpeed * 2;
						}
						else
						{
							PlayerSpeedI = PlayerInitSpeed;
						}
					}
					else
					{
						if (YMove == 1 || YMove == 2)
						{
							PlayerSpeedI = -PlayerInitSpeed / 2;
						}
						else
						{
							if (YMove == 3 || YMove == 4)
							{
								PlayerSpeedI = -PlayerInitSpeed;
							}
							else
							{
								if (Input.GetKey("s"))
								{
									PlayerSpeedI = -PlayerInitSpeed;
								}
							}
						}
					}
				}
			}
			// A positive joystick X means the stick was pushed left; levels 3 and 4 strafe at
			// 1.5x, so XMove 3 gives StrafeSpeedI 4.5, moving 4.5 units per second left.
			if (XMove == 1 || XMove == 2)
			{
				StrafeSpeedI = PlayerInitSpeed * 1;
			}
			else
			{
				if (XMove == 3 || XMove == 4)
				{
					StrafeSpeedI = PlayerInitSpeed * 1.5f;
				}
				else
				{
					if (XMove == -1 || XMove == -2)
					{
						StrafeSpeedI = -PlayerInitSpeed * 1;
					}
					else
					{
						if (XMove == -3 || XMove == -4)
						{
							StrafeSpeedI = -PlayerInitSpeed * 1.5f;
						}
						else
						{
							if (Input.GetKey("a"))
							{
								StrafeSpeedI = PlayerInitSpeed * 1.5f;
							}
							else
							{
								if (Input.GetKey("d"))
								{
									StrafeSpeedI = -PlayerInitSpeed * 1.5f;
								}
							}
						}
					}
				}
			}
			// Movement is skipped during a conversation, during a turn, while TimeStat is 2, or at
			// zero HP.
			if (GameStat.ConvState == 0 && GameStat.Turn == 0 && GameStat.TimeStat != 2 && GameStat.PlayerHP > 0)
			{
				MovingVector = new Vector3(-StrafeSpeedI, 0, PlayerSpeedI);
				PlayerFwd = PlayerT.TransformDirection(MovingVector);
				// SimpleMove takes a velocity in units per second, ignores its y part and applies
				// gravity itself, so it is called once per frame without deltaTime.
				PlayerCtrl.SimpleMove(PlayerFwd);
			}
		}
	}
}

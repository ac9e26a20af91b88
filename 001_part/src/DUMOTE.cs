/// <summary>
/// Declares enumerations of named modes and options, each member backed by its zero-based position
/// as an int.
/// </summary>
public enum Beh { NoReaction, Agressive, Neutral, Escaping, TurnBasedEnemy }
public enum Patrol { TwoPointPatrol, AdvancedPatrol, Wandering, StandStill }
public enum Mod { ClickAndTag, ClickAndMove }
public enum JoyM { LeftJoy, RightJoy, RightPad }
public enum AMd { Left, Right, NotMoving }
public enum Atc { Normal, Psy, Aura }
public enum Md { Button, Picture, Score, Link, LoadScene, LocalizedLink, NewGame, SendMessage, QuitApp }
public enum RMod { ShowOrNot, OneFromAll }
public enum TargPlat { GooglePlay, Amazon, WindowsUni, WebAll, WebY8, WebKong }
/// <summary>
/// DoOn_1 to DoOn_4 list the same three members but are separate types, so a value of one needs an
/// explicit cast to be used as another.
/// </summary>
public enum DoOn_1 { ShowNextDialog, MovePlayerTo, LoadLevel }
public enum DoOn_2 { ShowNextDialog, MovePlayerTo, LoadLevel }
public enum DoOn_3 { ShowNextDialog, MovePlayerTo, LoadLevel }
public enum DoOn_4 { ShowNextDialog, MovePlayerTo, LoadLevel }
public enum InTy { Hidden, AlwaysShown, UseButton }
public enum ModeT { Click, Auto, AutoRandom }
public enum ModeTal { Normal, Device, CallFunction, LineMess }
public enum SaveMd { Instatnt, GameSave }

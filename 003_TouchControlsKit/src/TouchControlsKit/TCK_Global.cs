/*
 * Declares the enums shared by the touch controls: touch phase, update mode, axis, action event
 * and arrow direction.
 */
namespace TouchControlsKit {
using System;
using UnityEngine;

    /// <summary>
    /// NoTouch, like OFF and none below, is -1, outside the zero-based values of the other members.
    /// </summary>
    public enum ETouchPhase                                                             { Began, Moved, Stationary, Ended, NoTouch = -1 }
    public enum EUpdateMode                                                             { Normal, Late, Fixed, OFF = -1 }
    public enum EAxisType : Byte                                                        { Horizontal, Vertical }
    public enum EActionEvent : Byte                                                     { Down, Press, Up, Click }
    public enum EArrowType                                                              { UP, DOWN, LEFT, RIGHT, none = -1 }
}

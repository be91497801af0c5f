/*
 * Three enums listing zone kinds and the actions a zone can take on stances and states.
 */
using UnityEngine;

namespace LanlerelAnimations.Controller
{
    public enum ZoneType { Mode, State, Stance, Force }
    public enum StanceAction { Enter, Exit, Toggle, Stay, SetDefault }
    public enum StateAction { Activate, AllowExit, ForceActivate, Enable, Disable, ChangeExitStatus }

}

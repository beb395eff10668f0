// Stand-in for the bought Control Freak 2 touch controls: the joystick region the in-game menu turns on and off.
using UnityEngine;

namespace ControlFreak2
{
    public class DynamicRegion : Behaviour { }
}

// Stand-in for MirrorReflection, the rendering effect that mirrors the scene on the lane. The game
// only switches it on and off (enabled) and sets its renderer's material; it draws nothing here.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}

// Stand-in for MouseLook, the Unity engine's standard-asset mouse-look script: the scripts only
// switch it off (PlayerController.Death), so it holds nothing of its own.
using UnityEngine;

public class MouseLook : MonoBehaviour {
}

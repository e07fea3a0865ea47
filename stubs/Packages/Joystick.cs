// Stand-in for an outside package's on-screen joystick (not that package): only the member src/ reads.
// The host sets axisOutput where a drag on the screen would.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class Joystick : MonoBehaviour
	{
		public Vector2 axisOutput;
	}
}

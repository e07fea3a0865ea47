// Stand-in for an outside inverse-kinematics package (not that package): the upper-body chains keep the
// position and rotation weights they are given; no bones are posed.
using UnityEngine;

namespace Generics.Dynamics
{
	public class InverseKinematics : MonoBehaviour
	{
		public UpperbodyChain leftUpperbody = new UpperbodyChain();
		public UpperbodyChain rightUpperbody = new UpperbodyChain();

		[System.Serializable]
		public class UpperbodyChain
		{
			public float positionWeight;
			public float rotationWeight;
			public void SetIKPositionWeight(float weight) { positionWeight = Mathf.Clamp01(weight); }
			public void SetIKRotationWeight(float weight) { rotationWeight = Mathf.Clamp01(weight); }
		}
	}
}

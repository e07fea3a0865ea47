// Stand-in for an outside package's camera follower base (not that package): a rig that follows a target
// each frame through FollowTarget, which the deriving rig writes.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public abstract class AbstractTargetFollower : MonoBehaviour
	{
		[SerializeField] protected Transform m_Target;

		protected abstract void FollowTarget(float deltaTime);

		protected virtual void LateUpdate()
		{
			if (m_Target != null) FollowTarget(Time.deltaTime);
		}

		public Transform Target { get { return m_Target; } }
		public virtual void SetTarget(Transform newTransform) { m_Target = newTransform; }
	}
}

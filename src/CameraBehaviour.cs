using UnityEngine;

/// <summary>
/// Player camera: keeps primaryCamera behind the player at camAngleX (yaw) and camAngleZ (pitch).
/// While cameraLocked with a cloneCameraTarget, the primary camera shows that camera's view instead.
/// The right stick turns it through PlayerBehaviour.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
	public Camera primaryCamera;
	public float camAngleX;	//yaw
	public float camAngleZ;	//pitch
	public bool cameraLocked;
	public Camera cloneCameraTarget;

	public float cameraDistance = 3.5f;
	public float cameraHeight = 1.6f;
	public float minimumPitch = -30f;
	public float maximumPitch = 60f;

	private float defaultFieldOfView;

	void Start()
	{
		if (primaryCamera == null)
		{
			primaryCamera = GetComponentInChildren<Camera>();
		}

		defaultFieldOfView = primaryCamera.fieldOfView;
	}

	void LateUpdate()
	{
		if (cameraLocked && cloneCameraTarget != null)
		{
			primaryCamera.transform.position = cloneCameraTarget.transform.position;
			primaryCamera.transform.rotation = cloneCameraTarget.transform.rotation;
			primaryCamera.fieldOfView = cloneCameraTarget.fieldOfView;
			return;
		}

		// Pitch copied from an euler angle (350 looks 10 degrees up) is brought into -180..180 first.
		if (camAngleZ > 180f)
		{
			camAngleZ -= 360f;
		}

		camAngleZ = Mathf.Clamp(camAngleZ, minimumPitch, maximumPitch);

		Quaternion rotation = Quaternion.Euler(camAngleZ, camAngleX, 0f);
		primaryCamera.transform.rotation = rotation;
		primaryCamera.transform.position = transform.position + Vector3.up * cameraHeight - rotation * Vector3.forward * cameraDistance;
		primaryCamera.fieldOfView = defaultFieldOfView;
	}

	public void SetCameraRotation(float yaw)
	{
		camAngleX = yaw;
	}

	/// <summary>
	/// Kicks the view up by the weapon's recoil in degrees.
	/// </summary>
	public void ApplyVerticalRecoil(float recoil)
	{
		camAngleZ -= recoil;
	}
}

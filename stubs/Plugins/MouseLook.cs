using UnityEngine;

// Stand-in for the MouseLook standard asset: yaw about world up by the "Mouse X" axis and pitch about
// its own right axis by minus the "Mouse Y" axis, one degree a unit.
public class MouseLook : MonoBehaviour
{
	public void Update()
	{
		transform.Rotate(0, Input.GetAxis("Mouse X"), 0, Space.World);
		transform.Rotate(-Input.GetAxis("Mouse Y"), 0, 0, Space.Self);
	}
}

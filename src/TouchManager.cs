/// <summary>
/// Each frame, when the first touch begins, it raycasts from the touch's world point and, if the
/// hit collider is tagged Touch during Play, counts a hit through Controller.PushJelly.
/// </summary>
public class TouchManager : UnityEngine.MonoBehaviour
{
	private void Update()
	{
		this.DetectTouch();
	}
	
	private void DetectTouch()
	{
		// 512 has only bit 9 set, so the ray tests layer 9 alone.
		int layerMask = 512;
		if (UnityEngine.Input.touchCount > 0 && UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
		{
			UnityEngine.Vector2 point = this.camera.ScreenToWorldPoint(UnityEngine.Input.GetTouch(0).position);
			UnityEngine.Vector2 direction = new UnityEngine.Vector3(this.camera.transform.position.x, 0.4f, 0f);
			UnityEngine.RaycastHit2D hit = UnityEngine.Physics2D.Raycast(point, direction, float.PositiveInfinity, layerMask);
			if (hit.collider != null && hit.collider.tag == "Touch" && Controller.instance.state == Controller.State.Play)
			{
				Controller.instance.PushJelly();
			}
		}
	}
}

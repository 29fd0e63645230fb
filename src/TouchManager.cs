public class TouchManager : UnityEngine.MonoBehaviour
{
	private void Update()
	{
		this.DetectTouch();
	}
	
	private void DetectTouch()
	{
		// 512 is a layer mask: bit 9, so only colliders on layer 9 are hit.
		int num = 512;
		if (UnityEngine.Input.touchCount > 0 && UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
		{
			UnityEngine.Vector2 point = this.camera.ScreenToWorldPoint(UnityEngine.Input.GetTouch(0).position);
			UnityEngine.Vector2 direction = new UnityEngine.Vector3(this.camera.transform.position.x, 0.4f, 0f);
			UnityEngine.RaycastHit2D raycastHit2D = UnityEngine.Physics2D.Raycast(point, direction, float.PositiveInfinity, num);
			// The tag and state checks both matter: taps on other layer-9 colliders or outside a
			// round add nothing.
			if (raycastHit2D.collider != null && raycastHit2D.collider.tag == "Touch" && Controller.instance.state == Controller.State.Play)
			{
				Controller.instance.PushJelly();
			}
		}
	}
}

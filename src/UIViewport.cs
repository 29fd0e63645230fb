/// <summary>
/// Each LateUpdate fits this camera's viewport to the screen rectangle spanned by two world-space
/// markers as seen through sourceCamera. It scales the orthographic size by the rectangle's height,
/// so fullSize applies at full screen height. It also runs in edit mode.
/// </summary>
[UnityEngine.AddComponentMenu("NGUI/UI/Viewport Camera")]
[UnityEngine.ExecuteInEditMode, UnityEngine.RequireComponent(typeof(UnityEngine.Camera))]
public class UIViewport : UnityEngine.MonoBehaviour
{
	private UnityEngine.Camera mCam;
	public UnityEngine.Camera sourceCamera;
	public UnityEngine.Transform topLeft;
	public UnityEngine.Transform bottomRight;
	public float fullSize = 1f;
	
	
	private void Start()
	{
		this.mCam = base.camera;
		if (this.sourceCamera == null)
		{
			this.sourceCamera = UnityEngine.Camera.main;
		}
	}
	
	
	private void LateUpdate()
	{
		if (this.topLeft != null && this.bottomRight != null)
		{
			UnityEngine.Vector3 topLeftPos = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
			UnityEngine.Vector3 bottomRightPos = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
			// Screen y grows upward, so bottomRight gives the rect's bottom edge; with a 1000x800
			// screen, topLeft at (100,600) and bottomRight at (500,200), the rect is x 0.1, y
			// 0.25, width 0.4, height 0.5.
			UnityEngine.Rect rect = new UnityEngine.Rect(topLeftPos.x / UnityEngine.Screen.width, bottomRightPos.y / UnityEngine.Screen.height, (bottomRightPos.x - topLeftPos.x) / UnityEngine.Screen.width, (topLeftPos.y - bottomRightPos.y) / UnityEngine.Screen.height);
			float size = this.fullSize * rect.height;
			// Assign only when the value differs, leaving the camera untouched on unchanged
			// frames.
			if (rect != this.mCam.rect)
			{
				this.mCam.rect = rect;
			}
			if (this.mCam.orthographicSize != size)
			{
				this.mCam.orthographicSize = size;
			}
		}
	}
}

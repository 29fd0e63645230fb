// A small replacement for NGUI's widgets, which no registry serves: each holds what it shows.
public class UILabel : UnityEngine.MonoBehaviour
{
	public string text;
}

public class UI2DSprite : UnityEngine.MonoBehaviour
{
	public UnityEngine.Sprite sprite2D;
}

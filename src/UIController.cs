/// <summary>
/// Switches between the top, play and result screens and handles the sound toggle. The Go methods
/// show a screen, play the jelly sound and set Controller.state, whose setter may also set screens.
/// SetScreenActive pairs a world parent with a UI parent for each screen. The sound setting is
/// stored under the "sound" key as 0 for on and 1 for off, which Controller.Start reads back.
/// </summary>
public class UIController : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject mainUIParent;
	public UnityEngine.GameObject topUIParent;
	public UnityEngine.GameObject resultUIParent;
	public UnityEngine.GameObject mainParent;
	public UnityEngine.GameObject topParent;
	public UnityEngine.GameObject resultParent;
	public UI2DSprite soundUI;
	public UnityEngine.Sprite[] soundSprite;
	public UILabel resultHit;
	public UILabel resultHighscore;
	
	public void GoPlay()
	{
		this.SetScreenActive(false, true, false);
		SoundManager.instance.PlayJellySound();
		Controller.instance.state = Controller.State.Play;
	}
	
	public void GoTop()
	{
		this.SetScreenActive(true, false, false);
		SoundManager.instance.PlayJellySound();
		Controller.instance.state = Controller.State.Top;
	}
	
	public void GoResult()
	{
		this.SetScreenActive(false, false, true);
		SoundManager.instance.PlayJellySound();
		Controller.instance.state = Controller.State.Result;
	}
	
	public void SetScreenActive(bool top, bool main, bool result)
	{
		this.topParent.SetActive(top);
		this.topUIParent.SetActive(top);
		this.mainParent.SetActive(main);
		this.mainUIParent.SetActive(main);
		this.resultParent.SetActive(result);
		this.resultUIParent.SetActive(result);
	}
	
	public void SwitchSoundSetting()
	{
		// The current sprite's name decides the direction, so soundSprite[0] must be the asset
		// named "Button soundon"; any other name always takes the turn-on branch.
		if (this.soundUI.sprite2D.name == "Button soundon")
		{
			this.SetSoundSprite(false);
			UnityEngine.PlayerPrefs.SetInt("sound", 1);
			SoundManager.instance.SetSoundEnable(false);
		}
		else
		{
			this.SetSoundSprite(true);
			UnityEngine.PlayerPrefs.SetInt("sound", 0);
			SoundManager.instance.SetSoundEnable(true);
		}
	}
	
	public void SetSoundSprite(bool enable)
	{
		if (enable)
		{
			// Index 0 is the sound-on image and index 1 the sound-off image.
			this.soundUI.sprite2D = this.soundSprite[0];
		}
		else
		{
			this.soundUI.sprite2D = this.soundSprite[1];
		}
	}
	
	public void SetResultText()
	{
		// Called after CompeteHighscore has run, so the shown high score already includes this
		// round.
		this.resultHit.text = Controller.instance.hitCount.ToString();
		this.resultHighscore.text = UnityEngine.PlayerPrefs.GetInt("highscore").ToString();
	}
}

/// <summary>
/// Runs a timed tapping round driven by the state setter. Setting Play resets the timer to 15
/// seconds and clears the hit count. Update then counts gametime down each frame, and when it falls
/// below zero it clamps to zero and sets Result. Result starts GoResult, which saves the high
/// score, waits a second and shows the result screen. PushJelly is the per-hit entry, and hitCount
/// ignores writes outside Play.
/// </summary>
public class Controller : UnityEngine.MonoBehaviour
{
	public enum State
	{
		Top, 
		Play, 
		Result
	}

	public static Controller instance;
	public UILabel timeText;
	public UILabel scoreText;
	public UIController uiController;
	public UnityEngine.Animation jellyAnim;
	public UnityEngine.ParticleSystem minijelly;
	public SoundManager soundMng;
	private Controller.State _state;
	private int _hitCount;
	private float _time;
	
	
	public Controller.State state
	{
		get
		{
			return this._state;
		}
		set
		{
			if (value == Controller.State.Play)
			{
				this.gametime = 15f;
				this.uiController.SetScreenActive(false, true, false);
				this._state = Controller.State.Play;
				// This must follow the _state assignment, because the hitCount setter drops any
				// write made while the state is not Play.
				this.hitCount = 0;
			}
			else if (value == Controller.State.Top)
			{
				this.uiController.SetScreenActive(true, false, false);
				this._state = Controller.State.Top;
			}
			else if (value == Controller.State.Result)
			{
				this._state = Controller.State.Result;
				base.StartCoroutine(this.GoResult());
			}
		}
	}
	
	public int hitCount
	{
		get
		{
			return this._hitCount;
		}
		set
		{
			// Taps after time runs out are dropped, so the score freezes at the moment Result is
			// set.
			if (this.state != Controller.State.Play)
			{
				return;
			}
			this._hitCount = value;
			this.scoreText.text = this._hitCount.ToString();
		}
	}
	
	private float gametime
	{
		get
		{
			return this._time;
		}
		set
		{
			this._time = value;
			// Update stops subtracting once the state leaves Play, so Result is set once per
			// round.
			if (this._time < 0f)
			{
				this._time = 0f;
				this.state = Controller.State.Result;
			}
			this.timeText.text = this._time.ToString("F");
		}
	}
	
	private void Start()
	{
		Controller.instance = this;
		this.state = Controller.State.Top;
		this.minijelly.renderer.sortingLayerName = "On Desk";
		this.minijelly.renderer.sortingOrder = 0;
		// GetInt returns 0 for a missing key, so sound starts on; SwitchSoundSetting stores 1 for
		// off.
		if (UnityEngine.PlayerPrefs.GetInt("sound") == 0)
		{
			this.soundMng.SetSoundEnable(true);
			this.uiController.SetSoundSprite(true);
		}
		else
		{
			this.soundMng.SetSoundEnable(false);
			this.uiController.SetSoundSprite(false);
		}
	}
	
	private void Update()
	{
		if (this.state != Controller.State.Play)
		{
			return;
		}
		this.gametime -= UnityEngine.Time.deltaTime;
	}
	
	private System.Collections.IEnumerator GoResult()
	{
		this.CompeteHighscore();
		yield return new UnityEngine.WaitForSeconds(1f);
		this.uiController.SetResultText();
		this.uiController.SetScreenActive(false, false, true);
		this.soundMng.PlayResultSound();
		yield break;
	}
	
	private void CompeteHighscore()
	{
		// A missing key reads as 0, so the first round with at least one hit is saved.
		if (UnityEngine.PlayerPrefs.GetInt("highscore") < this.hitCount)
		{
			UnityEngine.PlayerPrefs.SetInt("highscore", this.hitCount);
		}
	}
	
	public void PushJelly()
	{
		this.jellyAnim.Play();
		this.minijelly.Play();
		this.hitCount++;
		this.soundMng.PlayJellySound();
	}
}

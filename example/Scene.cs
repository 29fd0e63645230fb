/*
 * Builds the game's objects, sets the scripts' fields to them and drives the static Player frame
 * loop from typed lines. The constructor clears Player, creates the objects, then runs one frame
 * so every Start has run. Run turns a line's first word into a UI call, a one-frame touch or a run
 * of frames, each FrameLength long, and ToString reads the screen back.
 */
using System;
using UnityEngine;

// Does the engine's part: builds the scene that Unity would load, with the scripts' fields set to its
// objects, runs frames, and turns typed lines into button presses, touches and time.
public class Scene
{
	// A power of two, so that frames add up to whole seconds exactly.
	public const float FrameLength = 1f / 64f;
	public Controller controller;
	public UIController ui;
	public SoundManager sound;
	public UIViewport viewport;

	public Scene()
	{
		// Player.objects is static and each new GameObject joins it, so without this a second
		// Scene would share raycasts, Camera.main and frames with the old scene's objects.
		Player.Clear();
		GameObject game = new GameObject("game");
		this.controller = game.AddComponent<Controller>();
		this.ui = game.AddComponent<UIController>();
		this.sound = game.AddComponent<SoundManager>();
		this.controller.uiController = this.ui;
		this.controller.soundMng = this.sound;
		this.controller.timeText = Scene.Add<UILabel>("time");
		this.controller.scoreText = Scene.Add<UILabel>("score");
		this.ui.topParent = new GameObject("top");
		this.ui.topUIParent = new GameObject("top UI");
		this.ui.mainParent = new GameObject("main");
		this.ui.mainUIParent = new GameObject("main UI");
		this.ui.resultParent = new GameObject("result");
		this.ui.resultUIParent = new GameObject("result UI");
		this.ui.soundUI = Scene.Add<UI2DSprite>("sound button");
		// Index 0 is the on picture and 1 the off picture; the tests expect soundon with no saved
		// choice and soundoff after saving 1.
		this.ui.soundSprite = new[] { new Sprite { name = "Button soundon" }, new Sprite { name = "Button soundoff" } };
		this.ui.resultHit = Scene.Add<UILabel>("result hits");
		this.ui.resultHighscore = Scene.Add<UILabel>("result high score");
		this.sound.bgmSource = Scene.Add<AudioSource>("bgm");
		this.sound.sfxSource = Scene.Add<AudioSource>("sfx");
		// The same clip goes in the field and in the source, so playing bgmSource prints sound
		// bgm.
		this.sound.bgm = this.sound.bgmSource.clip = new AudioClip { name = "bgm" };
		this.sound.jelly = new AudioClip { name = "jelly" };
		this.sound.result = new AudioClip { name = "result" };
		// The jelly sits at the centre of the screen, two world units wide and high.
		GameObject jelly = new GameObject("jelly") { layer = 9, tag = "Touch" };
		this.controller.jellyAnim = jelly.AddComponent<Animation>();
		jelly.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
		this.controller.minijelly = Scene.Add<ParticleSystem>("minijelly");
		this.controller.minijelly.gameObject.AddComponent<Renderer>();
		GameObject main = new GameObject("main camera") { tag = "MainCamera" };
		// With the default full rect, size 5 and the 480 by 800 screen, ScreenToWorldPoint maps 80
		// pixels to a world unit around pixel (240, 400), so a touch at (240, 400) lands on the
		// jelly's centre and one at (40, 400) at x -2.5, past its half-width of 1.
		main.transform.position = new Vector3(0f, 0f, -10f);
		main.AddComponent<Camera>();
		main.AddComponent<TouchManager>();
		// The corners span the screen's width and its middle half.
		this.viewport = Scene.Add<UIViewport>("viewport camera");
		this.viewport.gameObject.AddComponent<Camera>();
		this.viewport.topLeft = Scene.Add<Transform>("top left");
		this.viewport.topLeft.position = new Vector3(-3f, 2.5f, 0f);
		this.viewport.bottomRight = Scene.Add<Transform>("bottom right");
		this.viewport.bottomRight.position = new Vector3(3f, -2.5f, 0f);
		// This frame runs every behaviour's Start before the first line is read.
		Player.Frame(Scene.FrameLength);
	}

	private static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	public void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line has no words and falls to the usage line; touch and wait read words[1] and
		// throw when their numbers are missing.
		switch (words.Length > 0 ? words[0] : "")
		{
			case "play":
				this.ui.GoPlay();
				break;
			case "top":
				this.ui.GoTop();
				break;
			case "result":
				this.ui.GoResult();
				break;
			case "sound":
				this.ui.SwitchSoundSetting();
				break;
			case "touch":
				// A touch lasts one frame.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) } };
				Player.Frame(Scene.FrameLength);
				// Cleared so that later frames, as in a wait, see no touch.
				Input.touches = new Touch[0];
				break;
			case "wait":
				// Seconds round to whole frames: wait 2.5 runs 160 frames, wait 0.9 runs 58
				// (0.90625 seconds), and anything under half a frame runs none.
				for (int frames = (int)Math.Round(float.Parse(words[1]) / Scene.FrameLength); frames > 0; frames--)
				{
					Player.Frame(Scene.FrameLength);
				}
				break;
			default:
				Console.WriteLine("lines: play | top | result | sound | touch <x> <y> | wait <seconds>");
				break;
		}
	}

	// What the screen shows.
	public override string ToString()
	{
		string screen = this.ui.topUIParent.activeSelf ? "top" : this.ui.mainUIParent.activeSelf ? "main" : this.ui.resultUIParent.activeSelf ? "result" : "none";
		Camera camera = this.viewport.camera;
		return $"screen {screen} | time {this.controller.timeText.text} | score {this.controller.scoreText.text} | hits {this.ui.resultHit.text} | high score {this.ui.resultHighscore.text} | {this.ui.soundUI.sprite2D.name} | viewport {camera.rect} size {camera.orthographicSize}";
	}
}

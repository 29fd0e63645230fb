/*
 * Drives a Scene with the same lines a user types and checks what it prints to the console, its
 * ToString and its fields. Each test gets its own settings file and a fresh scene, with the
 * console captured first; Run clears the capture so it returns only one line's output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, so the jobs run one at a time in this one class, each on a new scene and settings file.
public class JobTests : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private Scene scene;

	public JobTests()
	{
		// GetTempFileName leaves an empty file, which loads as no keys, so GetInt reads 0 and no
		// saved choice carries between tests.
		PlayerPrefs.path = Path.GetTempFileName();
		// Redirected before the scene is built so its first frame's output, sound bgm, is
		// captured.
		Console.SetOut(this.output);
		this.scene = new Scene();
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	private string Run(string line)
	{
		this.output.GetStringBuilder().Clear();
		this.scene.Run(line);
		return this.output.ToString();
	}

	[Fact]
	public void StartShowsTopScreenWithSoundOnUnlessSavedOff()
	{
		Assert.StartsWith("screen top |", this.scene.ToString());
		Assert.Equal("Button soundon", this.scene.ui.soundUI.sprite2D.name);
		Assert.Contains("sound bgm", this.output.ToString());
		Assert.Equal("On Desk", this.scene.controller.minijelly.renderer.sortingLayerName);
		PlayerPrefs.SetInt("sound", 1);
		this.output.GetStringBuilder().Clear();
		// With 1 saved, the new scene is expected to start muted, and muted sources print nothing.
		this.scene = new Scene();
		Assert.Equal("Button soundoff", this.scene.ui.soundUI.sprite2D.name);
		Assert.True(this.scene.sound.bgmSource.mute && this.scene.sound.sfxSource.mute);
		Assert.Equal("", this.output.ToString());
	}

	[Fact]
	public void PlayStartsAFifteenSecondRound()
	{
		Assert.Equal("sound jelly\n", this.Run("play"));
		Assert.StartsWith("screen main | time 15.00 | score 0 |", this.scene.ToString());
	}

	[Fact]
	public void TapScoresOnlyOnTheJellyDuringARound()
	{
		Assert.Equal("", this.Run("touch 240 400"));
		this.Run("play");
		Assert.Equal("animation jelly\nparticles minijelly\nsound jelly\n", this.Run("touch 240 400"));
		// Pixel x 40 is world x -2.5, outside the jelly's box.
		Assert.Equal("", this.Run("touch 40 400"));
		Assert.Equal("1", this.scene.controller.scoreText.text);
		this.Run("top");
		Assert.Equal("", this.Run("touch 240 400"));
		Assert.Equal(1, this.scene.controller.hitCount);
	}

	[Fact]
	public void CountdownFallsWithFrameTimeAndStopsAtZero()
	{
		this.Run("play");
		// 2.5 seconds is exactly 160 frames of 1/64, so the countdown reads 12.50.
		this.Run("wait 2.5");
		Assert.Equal("12.50", this.scene.controller.timeText.text);
		this.Run("wait 13");
		Assert.Equal("0.00", this.scene.controller.timeText.text);
		Assert.Equal(Controller.State.Result, this.scene.controller.state);
	}

	[Fact]
	public void ResultShowsASecondLaterAndKeepsTheBestScore()
	{
		this.Run("play");
		this.Run("touch 240 400");
		this.Run("touch 240 400");
		// 15.5 seconds ends the round, but the result screen waits a further second.
		this.Run("wait 15.5");
		Assert.StartsWith("screen main |", this.scene.ToString());
		Assert.Equal("sound result\n", this.Run("wait 1"));
		Assert.StartsWith("screen result | time 0.00 | score 2 | hits 2 | high score 2 |", this.scene.ToString());
		this.Run("play");
		this.Run("touch 240 400");
		this.Run("wait 17");
		Assert.Contains("| hits 1 | high score 2 |", this.scene.ToString());
	}

	[Fact]
	public void TopAndResultButtonsShowTheirScreens()
	{
		this.Run("play");
		Assert.Equal("sound jelly\n", this.Run("top"));
		Assert.StartsWith("screen top |", this.scene.ToString());
		Assert.Equal("sound jelly\n", this.Run("result"));
		Assert.StartsWith("screen result | time 15.00 | score 0 | hits  |", this.scene.ToString());
		// 0.9 seconds is 58 frames, just short of one second; 0.1 more is 6 frames, and 64 frames
		// make exactly one second.
		Assert.Equal("", this.Run("wait 0.9"));
		Assert.Equal("sound result\n", this.Run("wait 0.1"));
		Assert.Contains("| hits 0 | high score 0 |", this.scene.ToString());
	}

	[Fact]
	public void SoundButtonSwitchesAndTheChoiceHoldsAfterRestart()
	{
		Assert.Equal("", this.Run("sound"));
		// The choice is saved as 1 for off, and play's jelly sound is then muted.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("", this.Run("play"));
		this.scene = new Scene();
		Assert.Equal("Button soundoff", this.scene.ui.soundUI.sprite2D.name);
		Assert.Equal("sound bgm\n", this.Run("sound"));
		Assert.Equal("Button soundon", this.scene.ui.soundUI.sprite2D.name);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(this.scene.sound.sfxSource.mute);
	}

	[Fact]
	public void ViewportFollowsItsCorners()
	{
		Assert.Equal(new Rect(0f, 0.25f, 1f, 0.5f), this.scene.viewport.camera.rect);
		Assert.Equal(0.5f, this.scene.viewport.camera.orthographicSize);
		this.scene.viewport.topLeft.position = new Vector3(-3f, 5f, 0f);
		// Moving the top-left corner up to y 5 widens the rect to three quarters high once a frame
		// runs.
		this.Run("wait 0.1");
		Assert.Equal(new Rect(0f, 0.25f, 1f, 0.75f), this.scene.viewport.camera.rect);
		Assert.Equal(0.75f, this.scene.viewport.camera.orthographicSize);
	}
}

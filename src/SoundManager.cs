/// <summary>
/// Plays background music and one-shot effects. SetSoundEnable mutes or unmutes both sources
/// together and starts the music when enabling; Start publishes the static instance UIController
/// uses.
/// </summary>
public class SoundManager : UnityEngine.MonoBehaviour
{
	public static SoundManager instance;
	public UnityEngine.AudioSource bgmSource;
	public UnityEngine.AudioSource sfxSource;
	public UnityEngine.AudioClip bgm;
	public UnityEngine.AudioClip jelly;
	public UnityEngine.AudioClip result;
	
	
	private void Start()
	{
		SoundManager.instance = this;
	}
	
	public void PlayJellySound()
	{
		this.sfxSource.PlayOneShot(this.jelly);
	}
	
	public void PlayResultSound()
	{
		this.sfxSource.PlayOneShot(this.result);
	}
	
	public void SetSoundEnable(bool enable)
	{
		this.bgmSource.audio.mute = !enable;
		this.sfxSource.audio.mute = !enable;
		this.bgmSource.playOnAwake = enable;
		if (enable)
		{
			this.bgmSource.audio.Play();
		}
	}
}

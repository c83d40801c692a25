using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音管理. The first scene's singleton, kept across scenes; a second copy destroys itself.
/// Volumes and mute live in the save file (GameInfoManager) and are applied to every player here.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	//图鉴点击英雄时的语音，按英雄顺序，至少9个
	public AudioClip[] clickVoice;

	private AudioSource bgmPlayer;		//背景音乐
	private AudioSource sePlayer;		//音效
	private AudioSource voicePlayer;	//英雄技能语音
	//循环音效，每个对象一个
	private Dictionary<GameObject, AudioSource> loopPlayers = new Dictionary<GameObject, AudioSource>();
	//当前背景音乐编号，-1为未设置
	private int bgmID = -1;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		bgmPlayer = gameObject.AddComponent<AudioSource>();
		bgmPlayer.loop = true;
		sePlayer = gameObject.AddComponent<AudioSource>();
		voicePlayer = gameObject.AddComponent<AudioSource>();

		if (clickVoice == null || clickVoice.Length < ParameterManager.RoleCount) {
			clickVoice = new AudioClip[ParameterManager.RoleCount];
			for (int i = 0; i < clickVoice.Length; i++) {
				clickVoice[i] = LoadClip("Sounds/Voice/Click" + i);
			}
		}
	}

	/// <summary>
	/// The saved volumes are read here rather than in Awake, after GameInits.Awake has loaded the
	/// save file.
	/// </summary>
	void Start () {
		if (instance == this) {
			ApplyVolume();
		}
	}

	void OnDestroy () {
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// 切换背景音乐. The same music already playing goes on without restarting.
	/// </summary>
	public void ChangeBgmClip (int bgmID, bool loop) {
		bgmPlayer.loop = loop;
		if (bgmID == this.bgmID && bgmPlayer.isPlaying) {
			return;
		}
		this.bgmID = bgmID;
		bgmPlayer.clip = LoadClip("Sounds/BGM/" + bgmID);
		bgmPlayer.Play();
	}

	/// <summary>
	/// 播放当前背景音乐 from its start, e.g. after StopBGM.
	/// </summary>
	public void PlayBGM () {
		bgmPlayer.Play();
	}

	public void StopBGM () {
		bgmPlayer.Stop();
	}

	//播放一次音效
	public void PlayOneShot (int seID) {
		sePlayer.PlayOneShot(LoadClip("Sounds/SE/" + seID));
	}

	//英雄技能语音，新的语音打断上一句
	public void PlayHeroVoice (int heroID) {
		voicePlayer.clip = LoadClip("Sounds/Voice/Hero" + heroID);
		voicePlayer.Play();
	}

	/// <summary>
	/// 开始循环音效 on owner's own AudioSource, so it ends with the owner. Calling it again
	/// switches that owner's sound.
	/// </summary>
	public void StartSePlayer (GameObject owner, int seID) {
		AudioSource player;
		if (!loopPlayers.TryGetValue(owner, out player) || player == null) {
			player = owner.AddComponent<AudioSource>();
			loopPlayers[owner] = player;
		}
		player.loop = true;
		player.volume = GetSEVolume();
		player.mute = GetSoundMute();
		player.clip = LoadClip("Sounds/SE/" + seID);
		player.Play();
	}

	//停止循环音效，没有开始过的对象也可以调用
	public void StopSePlayer (GameObject owner) {
		AudioSource player;
		if (loopPlayers.TryGetValue(owner, out player) && player != null) {
			player.Stop();
		}
	}

	public float GetBGMVolume () {
		return GameInfoManager.GetInstance().GetBGMVolumeInfo();
	}

	public float GetSEVolume () {
		return GameInfoManager.GetInstance().GetSEVolumeInfo();
	}

	public bool GetSoundMute () {
		return GameInfoManager.GetInstance().GetSoundMuteInfo();
	}

	public void SetBGMVolume (float v) {
		GameInfoManager.GetInstance().SetBGMVolumeInfo(v);
		ApplyVolume();
	}

	public void SetSEVolume (float v) {
		GameInfoManager.GetInstance().SetSEVolumeInfo(v);
		ApplyVolume();
	}

	//静音开关，音乐和音效一起
	public void SetSoundMute (bool mute) {
		GameInfoManager.GetInstance().SetSoundMuteInfo(mute ? 1 : 0);
		ApplyVolume();
	}

	/// <summary>
	/// Puts the saved volumes and mute on every player; loop players whose owner is gone are
	/// dropped.
	/// </summary>
	void ApplyVolume () {
		float se = GetSEVolume();
		bool mute = GetSoundMute();
		bgmPlayer.volume = GetBGMVolume();
		bgmPlayer.mute = mute;
		sePlayer.volume = se;
		sePlayer.mute = mute;
		voicePlayer.volume = se;
		voicePlayer.mute = mute;
		List<GameObject> gone = new List<GameObject>();
		foreach (KeyValuePair<GameObject, AudioSource> kvp in loopPlayers) {
			if (kvp.Key == null || kvp.Value == null) {
				gone.Add(kvp.Key);
			} else {
				kvp.Value.volume = se;
				kvp.Value.mute = mute;
			}
		}
		foreach (GameObject owner in gone) {
			loopPlayers.Remove(owner);
		}
	}

	//音频都从Resources读取
	AudioClip LoadClip (string path) {
		return Resources.Load<AudioClip>(path);
	}
}

/*
 * Hooks the hero image button so each click shows the text of the current entry and replays that
 * entry's click voice. Static Next and Last move that one shared entry index through 0 to 8.
 */
using UnityEngine;

public class HeroBookSpeak : MonoBehaviour {

	public GameObject heroImage;
	private Vector3 pos;
	private AudioSource voicePlayer;
	private UIButton speakBtn;
	public static int speakID = 0;
	
	void Start () {
		// The index is static, so Start puts it back to the first entry.
		speakID = 0;
		speakBtn = heroImage.GetComponent<UIButton> () ;
		voicePlayer = heroImage.GetComponent<AudioSource> ();
		voicePlayer.volume = GameInfoManager.GetInstance().GetSEVolumeInfo();
		voicePlayer.mute = GameInfoManager.GetInstance().GetSoundMuteInfo();
		EventDelegate.Add(speakBtn.onClick,Speak);//按钮运行该脚本
	}

	void Speak(){
		HeroSpeak.GetInistance().BookSpeak(speakID);//图鉴人物说话
		if(voicePlayer.isPlaying){
			voicePlayer.Stop();
		}
		voicePlayer.clip = SoundManager.instance.clickVoice[speakID];
		voicePlayer.Play();//点击声音
	}

	public static void Next(){//说话顺序计数
		speakID++;
		// 8 wraps forward to 0 and -1 wraps back to 8, so nine entries cycle.
		if (speakID >= 9) {
			speakID = 0;
		}
	}
	public static void Last(){
		speakID--;
		if (speakID < 0) {
			speakID = 8;
		}
	}

}

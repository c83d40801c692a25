using UnityEngine;

public class HeroSpeak {
	public static HeroSpeak instance;
	private int speakID; 
	private int _ID;
	private int speakWeight;
	private int _SpeakWeight;
	private int rand;
	private string _Str;

	public static HeroSpeak GetInistance(){
		if (instance == null) {
			instance = new HeroSpeak ();
		}
		return instance;
	}

	public void BattleSpeak(int num, Vector3 pos){
		// Only one bubble at a time; a missing or already shown bubble skips the line.
		if(HeroSpeakMessage.instance == null || HeroSpeakMessage.instance.gameObject.activeSelf){
			return;
		}
		// Each hero owns 10 weighted lines, e.g. num 2 reads IDs 63001 to 63010.
		_ID = 61001 + num * 1000;//取出当前战场说的话的ID
		GetSpeakWeight ();//计算说话权重
		GetSpeakText ();//获得显示语句
		HeroSpeakMessage.instance.Init (_Str, pos);
	}

	private void GetSpeakWeight(){
		speakWeight = 0;
		for (int i = 0; i < 10; i++) {
			speakWeight += ParameterManager.heroSpeakData [_ID+i].speakWeight;//计算总权重
		}
	}
	
	/// <summary>
	/// Walking down, entry i stays picked while rand is at most the summed weight of entries 0..i.
	/// Weights 5,5 on entries 0,1: rand 1-5 gives entry 0, 6-10 entry 1.
	/// </summary>
	private void GetSpeakText(){
		rand = Random.Range (1, speakWeight + 1);
		_SpeakWeight = speakWeight;
		for (int i = 9; i >= 0; i--) {
			if(rand<=_SpeakWeight){
				_Str = ParameterManager.heroSpeakData[_ID+i].speakStr;
				_SpeakWeight -= ParameterManager.heroSpeakData[_ID+i].speakWeight;
			}else{
				break;
			}
		}
	}

	public void BookSpeak(int num){//图鉴说话调用
		if(HeroSpeakMessage.instance.gameObject.activeSelf){
			return;
		}
		// num 0 reads 61000, num 8 reads 69000.
		_Str = ParameterManager.heroSpeakData[60000 + (num + 1) * 1000].speakStr;
		HeroSpeakMessage.instance.Init (_Str);
	}

}

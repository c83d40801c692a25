/*
 * Switches between Unity scenes through one shared instance, with one method per destination. Most
 * methods set the main background music and then call Application.LoadLevel with the scene name.
 * The main, select, loading and settlement routes first reset Time.timeScale to 1. The select,
 * loading and settlement routes also call ParameterManager.DespwanPool before loading. ToStore and
 * ToUpgrade do not change scene; they instantiate a UI prefab from Resources in the current scene
 * instead.
 */
using UnityEngine;

public class SceneManager  {


	public SceneManager() {



	}


	/// <summary>
	/// Built eagerly and returned by GetInistance; the public constructor still lets callers create
	/// separate instances.
	/// </summary>
	private static readonly SceneManager instance = new SceneManager();
	public static SceneManager GetInistance() {
		return instance;
	}

	/// <summary>
	/// Holds only the prefab most recently loaded by ToStore or ToUpgrade; the spawned copy is not
	/// kept.
	/// </summary>
	private GameObject _UI;

	/// <summary>
	/// 前往主菜单
	/// </summary>
	public void ToMain() {
		Time.timeScale = 1f;
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);

		Application.LoadLevel ("Main");
	}
	/// <summary>
	/// 前往选人场景
	/// </summary>
	public void ToSelectScene() {
		Time.timeScale = 1f;
		ParameterManager.DespwanPool ();
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);
		Application.LoadLevel ("SelectScene");
	}
	/// <summary>
	/// 前往图鉴场景
	/// </summary>
	public void ToBook() {
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);
		Application.LoadLevel ("Book");
	}
	/// <summary>
	/// 前往成就场景
	/// </summary>
	public void ToAchievement () {
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);
		Application.LoadLevel("Achievement");
    }
    public void ToScore() {
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);
		Application.LoadLevel("Score");
	}

    public void ToStore() {
        _UI = Resources.Load("Prefabs/UI/StoreUI") as GameObject;
        Object.Instantiate(_UI);
    }
    
    public void ToUpgrade() {
        _UI = Resources.Load("Prefabs/UI/UpgradeUI") as GameObject;
        Object.Instantiate(_UI);
        // Runs after the upgrade UI has been instantiated, so that object already exists when the
        // hero window opens.
        HeroTeachManager.instance.OpenHeroWindow();
    }
    

    /// <summary>
    /// 前往读取场景
    /// </summary>
    public void ToLoading() {
		Time.timeScale=1f;
		// This route stops the music instead of switching tracks, so no track carries into the
		// loading scene from here.
		SoundManager.instance.StopBGM ();
		ParameterManager.DespwanPool ();
		Application.LoadLevel ("Loading");

    }
    /// <summary>
    /// 前往教学场景
    /// </summary>
    public void ToTeach() {
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);
		Application.LoadLevel ("Teach");

    }
    /// <summary>
    /// 前往战斗场景
    /// </summary>
    public void ToBattle() {
		SoundManager.instance.ChangeBgmClip (GameInfo.BGM.Main, true);
		Application.LoadLevel ("Battle");
    }
    /// <summary>
    /// 前往结算场景
    /// </summary>
    public void ToSettlement() {
		Time.timeScale = 1f;
		ParameterManager.DespwanPool ();
		Application.LoadLevel ("Settlement");
	}
}

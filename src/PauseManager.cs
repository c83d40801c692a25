/*
 * Runs the in-game pause menu: the pause button or Escape fades the window in with its tween and
 * stops time, and the continue button or Escape again reverses both. The two sliders start from
 * SoundManager's volumes and send each change back to it. Awake must fetch the tween before any
 * open or close call.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
		public UISlider bgmValue;		// BGMのスライダー
		public UISlider seValue;		// SEのスライダー
		public UIButton pauseButton;	// ポーズボタン
		public UIButton mainButton;		// セレクトに戻るボタン
		public UIButton reastButton;	// リスタートボタン
		public UIButton continueButton;	// ゲームに戻るボタン
		public GameObject pauseWindow;	// ポーズウインドウ
		private TweenAlpha pauseTween;	// ポーズウインドウのTween

		// Use this for initialization
		private void Awake ()
		{
				pauseTween = pauseWindow.GetComponent<TweenAlpha> ();
		}
	
		private void Start ()
		{
				// The sliders are filled before their onChange handlers are attached, so loading
				// stored volumes does not write them back.
				GetVolume ();
				EventDelegate.Add (pauseButton.onClick, OpenPauseWindow);
				EventDelegate.Add (mainButton.onClick, SceneManager.GetInistance ().ToSelectScene);
				EventDelegate.Add (reastButton.onClick, SceneManager.GetInistance ().ToLoading);
				EventDelegate.Add (continueButton.onClick, ClosePausenWindow);

				EventDelegate.Add (bgmValue.onChange, SetBGMVolume);
				EventDelegate.Add (seValue.onChange, SetSEVolume);
				
		}
	
		// Update is called once per frame
		private void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (GameManager.gameState == GameState.Running) {
								// A timeScale of zero serves as the paused flag, so Escape resumes
								// whenever time is stopped.
								if (Time.timeScale == 0) {
										ClosePausenWindow ();
								} else {
										OpenPauseWindow ();
								}
						} else {
								// Outside the running state, Escape returns to the select scene
								// instead of pausing.
								SceneManager.GetInistance ().ToSelectScene ();	
						}

				}
		}

		/// <summary>
		/// ポーズウインドウを開く
		/// </summary>
		private void OpenPauseWindow ()
		{
				pauseTween.PlayForward ();	// ポーズウインドウを開く
				Time.timeScale = 0;			// ゲーム停止
		}

		/// <summary>
		/// ポーズウインドウを閉じる
		/// </summary>
		private void ClosePausenWindow ()
		{
				pauseTween.PlayReverse ();		// ポーズウインドウを閉じる
				Time.timeScale = 1;				// ゲーム再開
		}

		/// <summary>
		///  BGM音量をいじる
		/// </summary>
		public void SetBGMVolume ()
		{
				SoundManager.instance.SetBGMVolume (bgmValue.value);
		}

		/// <summary>
		/// SE音量をいじる
		/// </summary>
		public void SetSEVolume ()
		{
				SoundManager.instance.SetSEVolume (seValue.value);
		}

		private void GetVolume ()
		{
				bgmValue.value = SoundManager.instance.GetBGMVolume ();
				seValue.value = SoundManager.instance.GetSEVolume ();
		}
}

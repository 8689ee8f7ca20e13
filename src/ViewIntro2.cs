/*
 * Runs the same flow as ViewIntro1 for the second intro video, with two differences. The flag
 * Flag_ExecutedVideo_Intro2 is written unconditionally and without opening the user database, and
 * both the skip and finish paths load the Planets scene. Start must run before playback, since the
 * only call to Play is in the OnFinishHide handler it registers.
 */
using UnityEngine;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using UnityEngine.UI;

public class ViewIntro2 : MonoBehaviour 
{
	[SerializeField] string m_Path;
	[SerializeField] MediaPlayer m_MediaPlayer;
	[SerializeField] CanvasGroup m_SkipButtonCanvasGroup;
	[SerializeField] Text m_TextSkipButton;
	[SerializeField] Button m_ShowButtonSkip;
	[SerializeField] Button skipButton;
	[SerializeField] ViewVideoSubtitle m_ViewVideoSubtitle;

	void Start()
	{
		m_ShowButtonSkip.onClick.AddListener (onClickShowButtonSkip);
		skipButton.gameObject.SetActive (false);
		skipButton.onClick.AddListener (onClickSkipVideo);
		AudioSystem.AudioManager.Instance.AudioPlayer.StopAllMusic (true);
		m_ViewVideoSubtitle.TryShowVideoSubtitles ();
		GameManager.Instance.OnFinishHide += () =>
		{
			m_MediaPlayer.Play();
		};

		m_TextSkipButton.font = Localization.GetCurrentFont;
		m_TextSkipButton.SetTextAndWrap (WrapperUILocalization.Instance.GetButtonSkip (), false, Localization.IsIranStore());
		// Set as soon as the scene starts, so the video counts as seen even if the player skips
		// it.
		PlayerPrefsRequest.SetBool ("Flag_ExecutedVideo_Intro2", true);
		GameManager.Instance.OnEnableNewSceneDissolvingScreenImage (null, "none");
	}

	private void onClickShowButtonSkip()
	{
		if (!skipButton.gameObject.activeInHierarchy) 
		{
			skipButton.gameObject.SetActive (true);
			m_SkipButtonCanvasGroup.DOFade (1, 0.5f);
		}
	}
	/// <summary>
	/// Requests the Planets load first, then stops the player and the subtitles.
	/// </summary>
	private void onClickSkipVideo()
	{
		LoadNextScene ();
		m_MediaPlayer.Stop ();
		m_ViewVideoSubtitle.Stop ();
	}
	public void OnVideoEvent( MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode )
	{
		// Every event other than FinishedPlaying falls through unhandled.
		switch( et )
		{
		case MediaPlayerEvent.EventType.FinishedPlaying:
			m_ViewVideoSubtitle.Stop ();
			LoadNextScene ();
			break;
		}
	}

	public void LoadNextScene()
	{
        // Logs the profile's session count before the load.
        Debug.Log("Start loading next scene " + Profile.GetProfileModel.count_session);
		GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Planets, 0f);
	}
}

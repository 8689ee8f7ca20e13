/*
 * Plays the first intro video and then loads the GameLoading scene. Start wires two buttons,
 * silences music, starts subtitles and leaves playback to a handler on the GameManager's
 * OnFinishHide event. It also records Flag_ExecutedVideo_Intro1, which ViewLogoCompany reads when
 * it chooses between this scene and GameLoading. The video ends through either the skip button or
 * the FinishedPlaying event, and both paths stop subtitles and load the same scene.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;

public class ViewIntro1 : MonoBehaviour 
{
	[SerializeField] MediaPlayer m_MediaPlayer;
	[SerializeField] CanvasGroup m_SkipButtonCanvasGroup;
	[SerializeField] Text m_TextSkipButton;
	[SerializeField] Button m_ShowButtonSkip;
	[SerializeField] Button skipButton;
	[SerializeField] ViewVideoSubtitle m_ViewVideoSubtitle;

    private void Start ()
    {
		m_ShowButtonSkip.onClick.AddListener (onClickShowButtonSkip);
		skipButton.gameObject.SetActive (false);
		skipButton.onClick.AddListener (onClickSkipVideo);
		AudioSystem.AudioManager.Instance.AudioPlayer.StopAllMusic (true);
		m_ViewVideoSubtitle.TryShowVideoSubtitles ();
		// Playback is not started in Start; the video begins only when GameManager raises
		// OnFinishHide.
		GameManager.Instance.OnFinishHide += () =>
		{
			m_MediaPlayer.Play();
		};

		m_TextSkipButton.font = Localization.GetCurrentFont;
		m_TextSkipButton.SetTextAndWrap (WrapperUILocalization.Instance.GetButtonSkip (), false, Localization.IsIranStore());
		// The flag is written only when the user database file exists, with the connection opened
		// around the write.
		if (System.IO.File.Exists (Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
		{
			DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect ();
			PlayerPrefsRequest.SetBool ("Flag_ExecutedVideo_Intro1", true);
			DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect ();
		}
		GameManager.Instance.OnEnableNewSceneDissolvingScreenImage (null, "none");
	}

	private void onClickShowButtonSkip()
    {
		// Skipping takes two clicks: the first reveals the skip button and fades its group in over
		// 0.5 s, and this check keeps repeat clicks from restarting the fade.
		if (!skipButton.gameObject.activeInHierarchy) 
        {
			skipButton.gameObject.SetActive (true);
			m_SkipButtonCanvasGroup.DOFade (1, 0.5f);
		}
	}
	private void onClickSkipVideo()
    {
		LoadNextScene ();
		m_MediaPlayer.Stop ();
		m_ViewVideoSubtitle.Stop ();
	}

	public void OnVideoEvent( MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode )
	{
		// Only FinishedPlaying is handled; every other player event is ignored.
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
        GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.GameLoading, 0f);
	}
}

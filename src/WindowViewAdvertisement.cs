/*
 * Base window that routes rewarded-video callbacks to overridable hooks: failure to load, shown
 * and finished each call a virtual method. Showing calls OnOffMusicAndSound(false), and closing
 * calls it with true.
 */
using UnityEngine;

public class WindowViewAdvertisement : WindowViewBase
{
	private bool m_DefaultUserSound = true;

	private bool m_DefaultUserMusic = true;

	public void onRewardedVideoClosed(bool finished)
	{
		this.OnOffMusicAndSound(true);
	}

	public void onRewardedVideoFailedToLoad()
	{
		this.OnAdvertisementFailedToLoad();
	}

	public void onRewardedVideoFinished(double amount, string name)
	{
		this.OnAdvertisementFinished();
	}

	public void onRewardedVideoLoaded(bool precache)
	{
	}

	public void onRewardedVideoShown()
	{
		this.OnAdvertisementShown();
	}

	public virtual void OnAdvertisementFailedToLoad()
	{
		// A subclass that does not override this gets only an error log on load failure.
		Debug.LogError("==== WindowViewAdvertisement : please oveeride OnAdvertisementFailedToLoad ====");
	}

	public virtual void OnAdvertisementShown()
	{
		this.OnOffMusicAndSound(false);
	}

	public virtual void OnAdvertisementFinished()
	{
	}

	private void OnOffMusicAndSound(bool value)
	{
	}
}

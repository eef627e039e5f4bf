/*
 * Checks the main menu and behaviour shared across scenes: the analytics and ad calls made at
 * start, the stored sound switch, the escape exit prompt, the store links, moving to level
 * selection and back, and analytics sessions across pause and resume. State is read through
 * objects found by name, PlayerPrefs and Application.loadedLevel. Logged side effects are found by
 * searching the console text captured in Output.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstStartOpensAnalyticsAndAdsAndPlaysTheMusicWithSoundOn ()
	{
		string said = Output.ToString ();
		Assert.Contains ("Analytics: session opened", said);
		Assert.Contains ("Ads: banner banner created at TopLeft", said);
		Assert.Contains ("Ads: banner shown", said);
		Assert.Contains ("Ads: interstitial start asked", said);
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundValue"));
		Assert.True (Get<AudioSource> ("MenuMusic").isPlaying);
		Assert.True (Active ("SoundOn"));
		Assert.False (Active ("SoundOff"));
	}

	[Fact]
	public void SoundSwitchStoresTheChoiceAndSilencesOrPlaysTheMenu ()
	{
		Run ("click Sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundValue"));
		Assert.False (Active ("MenuMusic"));
		Assert.False (Active ("AudioListener"));
		Assert.True (Active ("SoundOff"));
		Run ("click SoundOff");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundValue"));
		Assert.True (Get<AudioSource> ("MenuMusic").isPlaying);
		Assert.True (Active ("SoundOn"));
	}

	[Fact]
	public void StoredSoundOffSilencesEveryScene ()
	{
		// Sound is switched off on the menu first. The stored value must then carry to level
		// selection and, after returning with 11, into a level started by PlayLevel.
		Run ("click Sound", "click Play");
		Assert.False (Active ("AudioListener"));
		Assert.False (Active ("BgSound"));
		Run ("click 11");
		PlayLevel (2, 2);
		Assert.False (Active ("AudioListener"));
		Assert.False (Get<AudioSource> ("BgSound").isPlaying);
		Run ("click Pause");
		Assert.False (Active ("ClickSound"));
		Run ("click Resume", "touch Robbery Police_Audi_Car");
		Assert.False (Get<AudioSource> ("ManScream").isPlaying);
		Assert.False (Get<AudioSource> ("GirlScream").isPlaying);
		Assert.False (Get<AudioSource> ("Jewellery").isPlaying);
	}

	[Fact]
	public void EscapeOpensTheExitPromptNoRestoresTheMenuAndYesQuits ()
	{
		Run ("key escape");
		Assert.True (Active ("ExitLayer"));
		Assert.False (Active ("Play") || Active ("RateUs") || Active ("MoreApps") || Active ("SoundOn"));
		Assert.Contains ("Ads: interstitial exit asked", Output.ToString ());
		Run ("click No");
		Assert.False (Active ("ExitLayer"));
		Assert.True (Active ("Play") && Active ("RateUs") && Active ("MoreApps") && Active ("SoundOn"));
		// Run returns the last Game.Run result, so false here means Yes ended the game.
		Assert.False (Run ("key escape", "click Yes"));
		Assert.Contains ("Analytics: session closed", Output.ToString ());
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses ()
	{
		Run ("click MoreApps", "click RateUs");
		Assert.Contains ("OpenURL https://play.google.com/store/search?q=Example+Studio&hl=en", Output.ToString ());
		Assert.Contains ("OpenURL market://details?id=com.example.game", Output.ToString ());
	}

	[Fact]
	public void PlayOpensLevelSelectionAndBackOrEscapeReturns ()
	{
		Run ("click Play");
		Assert.Equal (1, Application.loadedLevel);
		Run ("click 11");
		Assert.Equal (0, Application.loadedLevel);
		Run ("click Play", "key escape");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void AnalyticsCloseInTheBackgroundAndReopenOnlyOnAndroidInEveryScene ()
	{
		// Each pass checks the session cycle and then issues the next command. The same checks
		// thus run on the menu, on the selection screen, after choosing level 1 and in the started
		// level.
		foreach (string next in new[] { "click Play", "click 1", "click 12", "quit" }) {
			Run ("pause", "resume");
			// Carriage returns are dropped so the newline checks hold whatever line ending the
			// console writes.
			Assert.EndsWith ("session closed\nAnalytics: session opened\n", Output.ToString ().Replace ("\r", ""));
			Application.platform = RuntimePlatform.IPhonePlayer;
			Run ("pause", "resume");
			// On iPhone, resuming after a pause leaves the session closed.
			Assert.EndsWith ("session closed\n", Output.ToString ().Replace ("\r", ""));
			Application.platform = RuntimePlatform.Android;
			Run (next);
		}
		Assert.EndsWith ("session closed\n", Output.ToString ().Replace ("\r", ""));
	}
}

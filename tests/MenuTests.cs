/*
 * Menu and store tests: the clicks reach the menu, sound, store and ad scripts. The checks read
 * object states, saved prefs and the console log, where the ad classes report each call.
 */
using admob;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Game
{
	/// <summary>
	/// The scene's name contains spaces; the first test expects loadedLevelName to equal this whole
	/// string.
	/// </summary>
	const string Store = "StoreScene NewBackGround 1";

	static bool On (string name)
	{
		// Reads the first Behaviour on the object, so it tells whether that component is enabled,
		// not whether the object is active.
		return Obj (name).GetComponent<Behaviour> ().enabled;
	}

	static bool Shown (string name)
	{
		// activeSelf ignores parents, so an object counts as shown even under an inactive parent.
		return Obj (name).activeSelf;
	}

	[Fact]
	public void The_menu_opens_and_closes_its_panels_and_settings_bar_quits_and_starts_a_level ()
	{
		// A pressed key lasts only one frame; the short wait runs that frame, so the menu sees
		// Escape.
		Do ("key Escape", "wait 0.1");
		Assert.True (Shown ("ExitPanel"));
		Assert.False (On ("BtnPlay") || On ("BtnSetting"));
		Do ("click MenuScript.NoPress");
		Assert.False (Shown ("ExitPanel"));
		Assert.True (On ("BtnPlay") && On ("BtnSetting"));
		Do ("click MenuScript.ExitPress", "click MenuScript.pausePress");
		Assert.True (On ("QuitCanvas"));
		Assert.False (On ("StartCanvas") || On ("StartText") || On ("ExitText"));
		Assert.True (Shown ("PauseMenu"));
		var bar = Get<Animator> ();
		Do ("click MenuScript.AnimatorSettingBar");
		Assert.True (bar.bools["open"]);
		Do ("click MenuScript.AnimatorSettingBar");
		Assert.False (bar.bools["open"]);
		Do ("click MenuScript.ExitGame");
		Assert.True (Engine.quit);
		Do ("click MenuScript.StartLevel " + Store);
		Assert.Equal (Store, Application.loadedLevelName);
	}

	[Fact]
	public void Sound_and_music_switches_save_their_state_which_a_scene_loaded_later_shows ()
	{
		Do ("click MenuStoreSoundController.SoundOffClicked", "click MenuStoreSoundController.buttonClickSounds");
		Assert.Equal (1, Pref ("Sound"));
		Assert.True (Shown ("SoundOn") && !Shown ("SoundOff"));
		Assert.Contains ("[sound] button click at volume 1", Log);
		Do ("click MenuStoreSoundController.SoundOnClicked", "click MenuStoreSoundController.MusicOnClicked");
		Assert.Equal (0, Pref ("Sound"));
		Assert.Equal (0, Pref ("Music"));
		Do ("click MenuScript.StartLevel " + Store);
		Assert.True (Shown ("SoundOff") && !Shown ("SoundOn") && Shown ("MusicOff") && !Shown ("MusicOn"));
		Assert.Equal (0, Obj ("MusicController").GetComponent<AudioSource> ().volume);
		Do ("click MenuStoreSoundController.MusicOffClicked");
		Assert.Equal (1, Pref ("Music"));
		Assert.Equal (1, Obj ("MusicController").GetComponent<AudioSource> ().volume);
		Assert.True (Shown ("MusicOn") && !Shown ("MusicOff"));

		var sound = Get<MenuStoreSoundController> ();
		Do ("click MenuStoreSoundController.BikeBreakOnSound");
		Assert.True (sound.isBreaked);
		// isdeath is static, so it is set back right after; with the rider dead, the brake-off
		// click must leave isBreaked set.
		MoveForwardBike.isdeath = true;
		Do ("click MenuStoreSoundController.BikeBreakOffSound");
		MoveForwardBike.isdeath = false;
		Assert.True (sound.isBreaked);
	}

	[Fact]
	public void Buying_an_environment_takes_2500_coins_and_unlocks_it_for_good ()
	{
		// 3000 coins, so buying environment 4 for 2500 leaves 500; with Sound at 1 the purchase
		// sound is expected at volume 1.
		PlayerPrefs.SetInt ("Total_Cash", 3000);
		PlayerPrefs.SetInt ("Sound", 1);
		Do ("click MenuScript.StartLevel " + Store, "click ManagerStoreScript.BtnNext3");
		Assert.True (Shown ("Page2") && !Shown ("Page1"));
		Do ("click ManagerStoreScript.buythis 4", "click ManagerStoreScript.BtnPrevious3");
		Assert.True (Shown ("Page1") && !Shown ("Page2"));
		Assert.Equal (500, Pref ("Total_Cash"));
		Assert.Equal (1, Pref ("env4"));
		Assert.Contains ("[sound] purchase at volume 1", Log);
		// A load waits for the end of the frame, so EndFrame is run here to rebuild the store,
		// which then reads the saved unlock.
		Application.LoadLevel (Store);
		Engine.EndFrame ();
		Assert.False (Shown ("Lock4") || Shown ("Buy4"));
		Assert.True (Shown ("Lock3") && Shown ("Buy3"));
	}

	[Fact]
	public void Buying_with_too_few_coins_changes_nothing ()
	{
		// One coin short of the 2500 price.
		PlayerPrefs.SetInt ("Total_Cash", 2499);
		Do ("click MenuScript.StartLevel " + Store, "click ManagerStoreScript.buythis 2");
		Assert.Equal (2499, Pref ("Total_Cash"));
		Assert.False (PlayerPrefs.HasKey ("env2"));
		Assert.True (Shown ("Lock2") && Shown ("Buy2"));
		Assert.DoesNotContain ("[sound] purchase", Log);
	}

	[Fact]
	public void The_banner_shows_at_level_1_and_a_ready_interstitial_is_shown_else_loaded ()
	{
		Assert.DoesNotContain ("banner defaultBanner shown", Log);
		Do ("click MenuScript.StartLevel " + Store);
		Assert.Contains ("[ads] banner defaultBanner shown", Log);
		Admob.Instance ().interstitialReady = true;
		Do ("click Adsmanager.ShowInterstitalAds");
		Assert.Contains ("[ads] interstitial asked for: shown", Log);
		// Split gives one more piece than there are matches, so the count below must rise by
		// exactly one for the new load.
		int loads = Log.Split ("interstitial loading").Length;
		// No interstitial is ready now, so the click must load one and not ask to show it.
		Do ("click Adsmanager.ShowInterstitalAds");
		Assert.Equal (loads + 1, Log.Split ("interstitial loading").Length);
		Assert.DoesNotContain ("none ready", Log);
	}

	[Fact]
	public void A_rewarded_video_watched_to_the_end_pays_500_coins_and_none_when_no_ad_is_ready ()
	{
		Do ("click MenuScript.StartLevel " + Store);
		// Both Google's and admob's videos are ready; the first click must pay from Google's,
		// since admob's video is never asked for.
		RewardBasedVideoAd.Instance.loaded = true;
		Admob.Instance ().rewardedVideoReady = true;
		Do ("click Adsmanager.ShowRewardVideo");
		Assert.Equal (500, Pref ("Total_Cash"));
		Assert.DoesNotContain ("admob video asked for", Log);
		Assert.DoesNotContain ("interstitial asked for", Log);
		// Google's video is used up, so admob's is shown next; after it a ready Unity Ads
		// placement pays, and the last click finds nothing ready and pays nothing.
		Do ("click Adsmanager.ShowRewardVideo");
		Assert.Contains ("[ads] admob video asked for: watched to the end", Log);
		Assert.Equal (1000, Pref ("Total_Cash"));
		Advertisement.ready.Add ("rewardedVideo");
		Do ("click Adsmanager.ShowRewardVideo");
		Assert.Equal (1500, Pref ("Total_Cash"));
		Do ("click Adsmanager.ShowRewardVideo");
		Assert.Equal (1500, Pref ("Total_Cash"));
		Assert.Contains ("Loading Reward Video", Log);
		Assert.True (Shown ("Message"));
		// The loading message is expected to hide itself within about seven seconds.
		Do ("wait 7.1");
		Assert.False (Shown ("Message"));
	}
}

/*
 * Riding tests: each one loads a level with Ride and drives the rider through clicks, tilt and
 * waits. The tests place traffic cars or pickups beside him and check animation clips, labels,
 * static counters and saved prefs. Playing names the clip of the Animation on tallguy, which the
 * nitro, stunt and crash checks follow over time.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RideTests : Game
{
	static string Playing => Obj ("tallguy").GetComponent<Animation> ().clip.name;

	[Fact]
	public void Accelerating_reaches_top_speed_where_its_timer_runs_braking_and_coasting_slow_down ()
	{
		Ride ();
		// After 12 s the speed label shows the top speed of 80 and the top-speed timer shows 2.0s,
		// so top speed is reached about 10 s in.
		Do ("click MoveForwardBike.IncreaseSpeed", "wait 12");
		Assert.Equal ("80.0", Label ("LblSpeed"));
		Assert.True (Obj ("HighSpeedTime").activeSelf);
		Assert.Equal ("2.0s", Label ("LblMaxSpeedTime"));
		Assert.Equal ("9.3KM", Label ("LblDistance"));
		float score = MoveForwardBike.ScoreCounter;
		Do ("click MoveForwardBike.ApplyBreak", "wait 1");
		Assert.Contains ("[sound] brake", Log);
		// One second of braking takes the speed from 80 to about 64.
		Assert.InRange (MoveForwardBike.maxWalkSpeed, 63.5f, 64.5f);
		Do ("click MoveForwardBike.RemoveBreak", "wait 10");
		Assert.Equal ("20.0", Label ("LblSpeed"));
		Assert.True (MoveForwardBike.ScoreCounter > score);
	}

	[Fact]
	public void The_score_counts_the_time_played_not_the_frames ()
	{
		Ride ();
		Do ("wait 10");
		float score = MoveForwardBike.ScoreCounter;
		// Doubling the frame length halves the frame count in the same 10 s; the score must stay
		// within 5 percent, so it has to grow with time, not with frames.
		Engine.frame = 0.04f;
		MoveForwardBike.maxWalkSpeed = 30;
		Do ("click GameController.GoToMenu");
		Ride ();
		Do ("wait 10");
		Assert.InRange (MoveForwardBike.ScoreCounter / score, 0.95f, 1.05f);
	}

	[Fact]
	public void Nitro_and_stunts_play_their_clips_and_go_back_to_the_run ()
	{
		Ride ();
		Do ("click MoveForwardBike.BoostOrNitro");
		Assert.Equal ("boost_enter", Playing);
		// Nitro goes from boost_enter to boost within 0.4 s, to boost_exit by 0.9 s and back to
		// slow_run by 1.4 s; its button stays hidden until about 13 s later.
		Do ("wait 0.4");
		Assert.Equal ("boost", Playing);
		Assert.True (MoveForwardBike.maxWalkSpeed > 40);
		Do ("wait 0.5");
		Assert.Equal ("boost_exit", Playing);
		Assert.False (Obj ("ButtonActiveNitro").activeSelf);
		Do ("wait 0.5");
		Assert.Equal ("slow_run", Playing);
		Do ("wait 12");
		Assert.True (Obj ("ButtonActiveNitro").activeSelf);

		Do ("click MoveForwardBike.Wheeling", "wait 1");
		Assert.Equal ("stunt 2", Playing);
		// Both time circles are expected to drain while the wheelie runs and to be full again 1.5
		// s later.
		Assert.True (Obj ("TimeCircle").GetComponent<Image> ().fillAmount < 0.6f);
		Assert.True (Obj ("TimeCircle1").GetComponent<Image> ().fillAmount < 0.6f);
		Do ("wait 1.5");
		Assert.Equal (1, Obj ("TimeCircle").GetComponent<Image> ().fillAmount);
		Do ("wait 3");
		Assert.Equal ("slow_run", Playing);
		// Each other stunt shows its own clip within 0.4 s and is back to slow_run 5 s later.
		foreach (var (stunt, clip) in new[] { ("Callstunt1", "stunt_3"), ("Callstunt2", "stunt 4"), ("Callstunt3", "stunt 5") }) {
			Do ("click MoveForwardBike." + stunt, "wait 0.4");
			Assert.Equal (clip, Playing);
			Do ("wait 5");
			Assert.Equal ("slow_run", Playing);
		}
	}

	[Fact]
	public void Tilt_steers_the_rider_until_he_is_down ()
	{
		Ride ();
		Do ("tilt 1", "wait 1");
		// xUnit rounds both values to one decimal place, so x must be -7.0 after a second of full
		// tilt.
		Assert.Equal (-7, rider.transform.position.x, 1);
		MoveForwardBike.maxWalkSpeed = 60;
		// A car right at the rider at speed 60 is a fatal crash, after which tilt must no longer
		// move him.
		Near (car, 0, 0);
		Do ("wait 1.1");
		float x = rider.transform.position.x;
		Do ("wait 1");
		Assert.Equal (x, rider.transform.position.x);
	}

	[Theory]
	[InlineData (false, 30, false)]
	[InlineData (true, 60, false)]
	[InlineData (false, 60, true)]
	public void A_crash_braking_or_under_40_stumbles_else_kills (bool braking, float speed, bool dies)
	{
		Ride ();
		PlayerPrefs.SetInt ("Total_Cash", 100);
		CrossTrafficPlayer.closeOvertake = 5;
		if (braking)
			Do ("click MoveForwardBike.ApplyBreak");
		MoveForwardBike.maxWalkSpeed = speed;
		Near (car, 0, 0);
		Do ("wait 0.1");
		Assert.Equal (dies ? "death" : "unstable", Playing);
		Assert.Equal (dies, MoveForwardBike.isdeath);
		Assert.Contains (dies ? "[sound] bike crashed" : "[sound] bike smashed", Log);
		Assert.Equal (dies ? 0 : 1, Obj ("SceneMusicController").GetComponent<AudioSource> ().volume);
		Do ("wait 2");
		Assert.Equal (dies, Obj ("PanelLevelComplete").activeSelf);
		if (!dies) {
			// After a stumble the speed is 10 and the rider is back to slow_run within 2 s.
			Assert.Equal (10, MoveForwardBike.maxWalkSpeed);
			Assert.Equal ("slow_run", Playing);
			return;
		}
		Assert.Contains ("Show Interstitial Called", Log);
		Assert.Equal ("5", Label ("LblOvertake"));
		Assert.Equal ("100", Label ("LblOvertakeCoin"));
		// A coin label may hold a decimal; it is parsed with the invariant culture and cut to an
		// int, and LblTotal must equal the sum of the four.
		int total = new[] { "LblScoreCoin", "LblOvertakeCoin", "LblTotalDistance", "LblHighSpeedCoin" }.Sum (l => (int)float.Parse (Label (l), CultureInfo.InvariantCulture));
		Assert.Equal (total.ToString (), Label ("LblTotal"));
		Assert.Equal (100 + total, Pref ("Total_Cash"));
	}

	[Fact]
	public void A_score_above_the_high_score_is_saved_and_shown_else_nothing_changes ()
	{
		PlayerPrefs.SetInt ("NewHighScore", 5);
		Ride ();
		Do ("wait 40");
		MoveForwardBike.maxWalkSpeed = 60;
		Near (car, 0, 0);
		Do ("wait 2.2");
		int score = (int)MoveForwardBike.ScoreCounter;
		Assert.Equal (score, Pref ("NewHighScore"));
		Assert.True (Obj ("HighScorePanel").activeSelf);
		Assert.Equal ("5", Label ("OldScore"));
		Assert.Equal (score.ToString (), Label ("NewScore"));
		Assert.Contains ("Inside ShowRewardVideo Method.", Log);
		Do ("click MoveForwardBike.closehighscorepanel");
		Assert.False (Obj ("HighScorePanel").activeSelf);

		Do ("click GameController.LoadLevelCompleted");
		// The reload replaced the rider object, so it is looked up again.
		rider = GameObject.FindWithTag ("playerFatGuy");
		Assert.Equal (0, MoveForwardBike.ScoreCounter);
		int cash = Pref ("Total_Cash");
		// This crash comes at once, so the score stays under the saved high score and only the
		// coins change.
		Near (car, 0, 0);
		Do ("wait 2.2");
		Assert.Equal (score, Pref ("NewHighScore"));
		Assert.False (Obj ("HighScorePanel").activeSelf);
		Assert.Equal (cash + int.Parse (Label ("LblTotal")), Pref ("Total_Cash"));
	}

	[Fact]
	public void Close_overtakes_count_and_six_of_them_give_a_second_chance ()
	{
		Ride ();
		Do ("click MoveForwardBike.IncreaseSpeed");
		MoveForwardBike.maxWalkSpeed = 80;
		// Passing both cars in 0.5 s at 80: the car 3 to the side is within CrossTrafficPlayer's
		// 4.5 and counts, the one 6 aside does not.
		Near (car, -3, 10);
		Near (car, 6, 10);
		Do ("wait 0.5");
		Assert.Equal (1, CrossTrafficPlayer.closeOvertake);

		// Six close overtakes make the next crash a second chance: steering goes off, back_to_bike
		// plays after 3 s, slow_run and steering return by 18.6 s, and the count is spent.
		CrossTrafficPlayer.closeOvertake = 6;
		Near (car, 0, 0);
		Do ("wait 0.1");
		Assert.False (rider.GetComponent<TiltScript> ().enabled);
		Do ("wait 3");
		Assert.Equal ("back_to_bike", Playing);
		Do ("wait 15.5");
		Assert.Equal ("slow_run", Playing);
		Assert.True (rider.GetComponent<TiltScript> ().enabled);
		Assert.Equal (1, Obj ("SceneMusicController").GetComponent<AudioSource> ().volume);
		Assert.False (MoveForwardBike.isdeath);
		Assert.False (Obj ("PanelLevelComplete").activeSelf);
		Assert.Equal (0, CrossTrafficPlayer.closeOvertake);
	}

	[Fact]
	public void Pickups_give_nitro_power_ups_a_shield_and_the_score_text ()
	{
		Ride ();
		Obj ("ButtonActiveNitro").SetActive (false);
		var nitro = Near (pickups[0], 0, 1);
		var cube = Near (pickups[1], 0, 1);
		Near (pickups[2], 0, 1);
		Near (pickups[3], 0, 1);
		Near (pickups[4], -8, 0.5f);
		Do ("wait 0.1");
		Assert.True (Obj ("ButtonActiveNitro").activeSelf);
		Assert.DoesNotContain (nitro, Engine.objects);
		Assert.DoesNotContain (cube, Engine.objects);
		Assert.All (Get<AITrafficMoveSelf> ().PowerUp1_Effects, e => Assert.True (e.activeSelf));
		var shield = Obj ("ShieldVehicle(Clone)").transform.position;
		// The shield appears at height 0, between 15 and 20 ahead of the rider.
		Assert.Equal (0, shield.y);
		Assert.InRange (shield.z - rider.transform.position.z, 15, 20);
		Assert.True (Obj ("TextScore").activeSelf);
		Do ("wait 10");
		Assert.All (Get<AITrafficMoveSelf> ().PowerUp1_Effects, e => Assert.False (e.activeSelf));
	}

	[Fact]
	public void The_game_controller_pauses_resumes_and_loads_levels ()
	{
		Ride ();
		Do ("click GameController.pausePress", "wait 1");
		Assert.True (Obj ("PausePanel").activeSelf);
		Assert.True (AudioListener.pause);
		float z = rider.transform.position.z;
		Do ("wait 1");
		Assert.Equal (z, rider.transform.position.z);
		Do ("click GameController.ResumeLevelPause", "wait 1");
		Assert.False (Obj ("PausePanel").activeSelf);
		Assert.False (AudioListener.pause);
		Assert.True (rider.transform.position.z > z);
		Do ("click GameController.PauseGame", "wait 1");
		Assert.Equal (0, Time.timeScale);
		Do ("click GameController.PauseGame", "wait 1");
		Assert.Equal (1, Time.timeScale);

		// Each step holds the click, the scene expected after it, and whether the scene is built
		// anew; a fresh GameController and unpaused audio both mark a reload, since pausePress
		// paused the audio first.
		foreach (var (click, scene, anew) in new[] { ("ReloadLevel", "GameScene", true), ("LoadLevelPause", "GameScene", true), ("LoadLevelFailed", "GameScene", true), ("LoadLevelCompleted", "GameScene", true), ("SaveScene", "GameScene", false), ("NextLevelCompleted", "GameScene 2", true), ("NextLevelCompleted", "GameScene 2", false), ("LoadScene", "GameScene", true), ("StartLevel GameScene 2", "GameScene 2", true), ("MenuLevelCompleted", "MenuScene", true), ("GoToMenu", "MenuScene", true) }) {
			// The menu scene has no GameController, so a level is started again before the next
			// click.
			if (Application.loadedLevelName == "MenuScene")
				Do ("click MenuScript.StartLevel GameScene");
			var before = Get<GameController> ();
			Do ("click GameController.pausePress", "click GameController." + click);
			Assert.Equal (scene, Application.loadedLevelName);
			// The old controller leaves the object list when its scene is replaced, so Get finds a
			// different one only after a reload.
			Assert.Equal (anew, before != Get<GameController> ());
			Assert.Equal (anew, !AudioListener.pause);
		}
		Assert.Equal (2, Pref ("CurrentSceneSaved"));
		Do ("click MenuScript.StartLevel GameScene", "click GameController.ExitApplication");
		Assert.True (Engine.quit);
	}
}

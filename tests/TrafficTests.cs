/*
 * Checks traffic and world behaviour by loading a scene with Ride, advancing time with Do("wait
 * N") and asserting positions, counts and flags afterwards. Cars are found by their "Traffic" tag
 * in Engine.objects, so each check sees the cars present at that moment. Each numeric expectation
 * depends on the total waited time before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrafficTests : Game
{
	/// <summary>
	/// Re-queried on every access rather than cached, so removals and new spawns show up at the
	/// next read.
	/// </summary>
	static GameObject[] Cars => Engine.objects.Where (g => g.tag == "Traffic").ToArray ();

	static void SendAllCarsFarAway ()
	{
		// Moving every car 1000 units ahead in z must get each one removed within the 0.1 s wait.
		foreach (var c in Cars)
			c.transform.position += new Vector3 (0, 0, 1000);
		Do ("wait 0.1");
		Assert.Empty (Cars);
	}

	static bool Lit (GameObject car, bool right)
	{
		var ai = car.GetComponent<AITrafficMove> ();
		// Picks the right or left indicator object and reports whether it is active.
		return (right ? ai.IndecatorRight : ai.IndicatorLeft).activeSelf;
	}

	[Fact]
	public void Lane_wise_spawning_puts_a_car_in_each_lane_ahead_stops_at_TotalTraffic_and_goes_on_after_removals ()
	{
		Ride ("GameScene", false);
		Do ("wait 3.1");
		// Sorting the x values lets the five lanes be compared as an ordered list.
		Assert.Equal (new[] { -23f, -20, -17, -13, -10 }, Cars.Select (c => c.transform.position.x).OrderBy (x => x));
		Assert.All (Cars, c => Assert.True (c.transform.position.z > rider.transform.position.z + 150));
		// After 6 more seconds the count is still 5, so spawning stops at the cap.
		Do ("wait 6");
		Assert.Equal (5, Cars.Length);
		SendAllCarsFarAway ();
		Do ("wait 3");
		// After all cars are removed, five are back within 3 s.
		Assert.Equal (5, Cars.Length);
	}

	[Fact]
	public void SpawnTraffic_puts_four_cars_ahead_every_2_s_and_goes_on_after_removals ()
	{
		Ride ("GameScene 2", false);
		Do ("wait 2.1");
		Assert.Equal (new[] { -22f, -18, -14, -10 }, Cars.Select (c => c.transform.position.x).OrderBy (x => x));
		Do ("wait 4");
		// The count after 6.1 s in all is 8.
		Assert.Equal (8, Cars.Length);
		SendAllCarsFarAway ();
		Do ("wait 2");
		Assert.Equal (4, Cars.Length);
	}

	[Theory]
	[InlineData ("GameScene")]
	[InlineData ("GameScene 2")]
	public void Hidden_hides_the_spawner_again_every_0_2_s_five_times_in_all (string scene)
	{
		Ride (scene, false);
		// The spawner gets a Renderer so that its enabled flag can be watched.
		var body = Obj ("TrafficSpawner").AddComponent<Renderer> ();
		// Uses whichever of the two spawner components the scene has.
		if (Get<LaneWiseSpawnTraffic> () is { } laneWise)
			laneWise.Hidden (true, 0);
		else
			Get<SpawnTraffic> ().Hidden (true, 0);
		body.enabled = true;
		// The body is turned back on before each wait, so it must be hidden again at 0.3 s and 0.9
		// s but stays on by 1.9 s.
		Do ("wait 0.3");
		Assert.False (body.enabled);
		body.enabled = true;
		Do ("wait 0.6");
		Assert.False (body.enabled);
		body.enabled = true;
		Do ("wait 1");
		Assert.True (body.enabled);
	}

	[Fact]
	public void A_car_drives_on_brakes_when_boxed_in_and_is_removed_far_from_the_rider ()
	{
		Ride ();
		var at = rider.transform.position + new Vector3 (30, 0, 60);
		var boxed = Put (car, at);
		var ahead = Put (car, at + new Vector3 (0, 0, 8));
		// Cars 3.5 units to either side and 8 ahead leave the boxed car no lane to move into.
		Put (car, at + new Vector3 (-3.5f, 0, 0));
		Put (car, at + new Vector3 (3.5f, 0, 0));
		Do ("wait 0.5");
		// After 0.5 s the boxed car has not moved in z, while the car ahead has moved 17 to 18
		// units.
		Assert.Equal (at.z, boxed.transform.position.z);
		Assert.InRange (ahead.transform.position.z, at.z + 25, at.z + 26);
		Do ("wait 1");
		Assert.True (boxed.transform.position.z > at.z + 10);

		int count = LaneWiseSpawnTraffic.NoOfVehiclesOnRoad;
		var far = Near (car, 0, 600);
		Do ("wait 0.1");
		Assert.DoesNotContain (far, Engine.objects);
		// Removing a car also lowers the static counter by one.
		Assert.Equal (count - 1, LaneWiseSpawnTraffic.NoOfVehiclesOnRoad);
	}

	[Fact]
	public void A_car_changes_lane_only_towards_the_clear_side_with_its_indicator_lit ()
	{
		Ride ();
		var at = rider.transform.position + new Vector3 (30, 0, 60);
		var leftBlocked = Put (car, at);
		// Its left neighbour leaves only the right side clear, so the right indicator is expected.
		Put (car, at + new Vector3 (-4, 0, 0));
		var rightBlocked = Put (car, at + new Vector3 (0, 0, 100));
		Put (car, at + new Vector3 (4, 0, 100));
		Do ("wait 0.5");
		Assert.True (Lit (leftBlocked, true));
		Assert.False (Lit (leftBlocked, false));
		Assert.True (Lit (rightBlocked, false));
		Assert.False (Lit (rightBlocked, true));
		Do ("wait 1.5");
		// After 2 s in all the car has moved 4.5 to 4.7 units right and its indicator is off.
		Assert.InRange (leftBlocked.transform.position.x, at.x + 4.5f, at.x + 4.7f);
		Assert.False (Lit (leftBlocked, true));
	}

	[Fact]
	public void A_car_near_the_distance_calculator_is_removed ()
	{
		Ride ();
		int count = LaneWiseSpawnTraffic.NoOfVehiclesOnRoad;
		var behind = Put (car, Obj ("DistanceCalculator").transform.position);
		Do ("wait 0.1");
		Assert.DoesNotContain (behind, Engine.objects);
		Assert.Equal (count - 1, LaneWiseSpawnTraffic.NoOfVehiclesOnRoad);
	}

	[Fact]
	public void The_world_wraps_the_road_moves_the_terrain_spins_wheels_and_spawns_coins_and_objects ()
	{
		Ride ("GameScene", false);
		Do ("wait 1");
		Assert.Equal (-5, Obj ("RoadPiece1").transform.position.z, 1);
		Assert.Equal (0.75, Obj ("GreenBar").GetComponent<Image> ().fillAmount, 2);
		Assert.NotEqual (Quaternion.identity, Obj ("Wheel").transform.rotation);
		Do ("wait 1");
		// Counts clones that are not traffic, so pickups and other spawned objects are caught
		// here.
		var spawned = Engine.objects.Where (g => g.name.EndsWith ("(Clone)") && g.tag != "Traffic").ToArray ();
		Assert.Single (spawned);
		Assert.Contains (spawned[0].name, pickups.Select (p => p.name + "(Clone)"));
		Assert.Contains (spawned[0].transform.position.x, new[] { -23f, -20, -17, -13, -10 });
		Do ("wait 10");
		// After 11 s in all, the road piece stands at z 40 and the terrain at 260.6.
		Assert.Equal (40, Obj ("RoadPiece1").transform.position.z, 1);
		Assert.Equal (260.6, Obj ("Terrain1").transform.position.z, 1);
		Assert.Single (Engine.objects, g => g.name == "Coin(Clone)");
	}
}

/*
 * Shared setup for the test classes. xUnit makes a new instance for each test, so the constructor
 * restarts the game and captures console output for Log. Ride loads a level and keeps the rider, a
 * traffic car and the pickup prefabs, and Near clones those beside the rider.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test is a new run of the game, started as example/ starts it and driven with its commands.
public abstract class Game
{
	readonly StringWriter console = new StringWriter ();
	protected GameObject car, rider;
	protected GameObject[] pickups;

	protected Game ()
	{
		Console.SetOut (console);
		// Static fields outlive a test, so these are set back before the game starts.
		MoveForwardBike.maxWalkSpeed = 30;
		MoveForwardBike.breath = false;
		Scenes.Start ();
	}

	protected string Log => console.ToString ();

	protected static void Do (params string[] commands)
	{
		foreach (var command in commands)
			Commands.Run (command);
	}

	protected static GameObject Obj (string name)
	{
		return Engine.objects.First (g => g.name == name);
	}

	protected static T Get<T> ()
	{
		return Engine.objects.SelectMany (g => g.GetComponents<T> ()).FirstOrDefault ();
	}

	protected static string Label (string name)
	{
		return Obj (name).GetComponent<Text> ().text;
	}

	protected static int Pref (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	// A ride in the scene; quiet leaves out the traffic and pickups that would cross the test's path.
	protected void Ride (string scene = "GameScene", bool quiet = true)
	{
		Do ("click MenuScript.StartLevel " + scene);
		rider = GameObject.FindWithTag ("playerFatGuy");
		// Takes the first lane-one traffic prefab when the level has a LaneWiseSpawnTraffic, else
		// the first prefab of the SpawnTraffic.
		car = Get<LaneWiseSpawnTraffic> ()?.trafficprefabsLane1[0] ?? Get<SpawnTraffic> ().trafficprefabs[0];
		pickups = Get<SpawanObjectsRandomly> ().spawnObjects;
		if (quiet)
			foreach (var name in new[] { "TrafficSpawner", "ObjectSpawner", "CoinSpawner" })
				UnityEngine.Object.Destroy (Obj (name));
		// Destroy only marks the spawners, so the frame is ended here to remove them before the
		// test's first wait.
		Engine.EndFrame ();
	}

	protected static GameObject Put (GameObject prefab, Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate (prefab, position, Quaternion.identity);
	}

	protected GameObject Near (GameObject prefab, float dx, float dz)
	{
		return Put (prefab, rider.transform.position + new Vector3 (dx, 0, dz));
	}
}

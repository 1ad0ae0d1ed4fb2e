/*
 * Spawns traffic in waves of five, one car per lane, taken from each lane's prefab array and
 * placed ahead of this object along Z. Start sets TotalTraffic to 5 and Spawningtime to 3,
 * replacing inspector values, then repeats VehivleInstantiate every three seconds. The static
 * NoOfVehiclesOnRoad is a shared count. A wave adds five, and AITrafficMove and DestroyTraffic
 * subtract one for each vehicle they destroy. Hidden sets the visibility of every child renderer
 * and reapplies it through HiddenAgain.
 */
using UnityEngine;


public class LaneWiseSpawnTraffic : MonoBehaviour
{
    public float speed;

    public GameObject[] trafficprefabsLane1;
    public GameObject[] trafficprefabsLane2;
    public GameObject[] trafficprefabsLane3;
    public GameObject[] trafficprefabsLane4;
    public GameObject[] trafficprefabsLane5;

    Vector3 ForwardRayCast;
    Vector3 LeftRay;
    Vector3 RightRay;

    public int TotalTraffic;
    public int VehiclesIn;
    public static int NoOfVehiclesOnRoad;
    public static int NoOfVehiclesOnRoadenemy;

    public GameObject EnemyCar;

    public int Spawningtime;

    public bool siren;

    private int disForCars;
    private int startPosition;
    private float GapBetweenCars = 100f;
    private float IncreaseInGap;
    private int RangeOfDis;
    private float MaxGap;

    void Start()
    {
        siren = true;
        TotalTraffic = 5;
        Spawningtime = 3;
        NoOfVehiclesOnRoadenemy = 0;
        NoOfVehiclesOnRoad = 0;
        speed = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        InvokeRepeating("VehivleInstantiate", Spawningtime,Spawningtime);

    }

    void FixedUpdate()
    {
       
    }

    void Update()
    {
        

    }

    void VehivleInstantiate()
    {
        // The gap always works out to 200: IncreaseInGap is -150/70, times -70 gives +150, plus
        // 50. Lanes then sit at X -23, -20, -17, -13 and -10, with Z offsets of 200 to 250 ahead
        // of this object and a spawn height of 5.
        MaxGap = -150f;
        IncreaseInGap = (MaxGap / 70);

        GapBetweenCars = 50f;
        GapBetweenCars += (-70f) * IncreaseInGap;


        // With TotalTraffic 5, the first wave brings the count to 5, and the next wave waits until
        // at least one car has been destroyed. From a count of 4 a wave brings it to 9.
        if (NoOfVehiclesOnRoad < TotalTraffic)
        {
            // Random.Range with ints excludes its upper bound, so any prefab in the lane array can
            // be picked; an empty array throws here.
            GameObject carLane1 = Instantiate(trafficprefabsLane1[Random.Range(0, trafficprefabsLane1.Length)].gameObject, transform.position, Quaternion.identity) as GameObject;
            carLane1.transform.position = new Vector3(-20, 5, transform.position.z + GapBetweenCars + 50);

            GameObject carLane2 = Instantiate(trafficprefabsLane2[Random.Range(0, trafficprefabsLane2.Length)].gameObject, transform.position, Quaternion.identity) as GameObject;
            carLane2.transform.position = new Vector3(-23, 5, transform.position.z + GapBetweenCars);

            GameObject carLane3 = Instantiate(trafficprefabsLane3[Random.Range(0, trafficprefabsLane3.Length)].gameObject, transform.position, Quaternion.identity) as GameObject;
            carLane3.transform.position = new Vector3(-17, 5, transform.position.z + GapBetweenCars + 20);

            GameObject carLane4 = Instantiate(trafficprefabsLane4[Random.Range(0, trafficprefabsLane4.Length)].gameObject, transform.position, Quaternion.identity) as GameObject;
            carLane4.transform.position = new Vector3(-10, 5, transform.position.z + GapBetweenCars + 50);

            GameObject carLane5 = Instantiate(trafficprefabsLane5[Random.Range(0, trafficprefabsLane5.Length)].gameObject, transform.position, Quaternion.identity) as GameObject;
            carLane5.transform.position = new Vector3(-13, 5, transform.position.z + GapBetweenCars + 10);

            NoOfVehiclesOnRoad += 5;
        }
    }
	/// <summary>
	/// Sets every renderer on this object and its children to !isHidden, then reapplies the same
	/// state every 0.2 seconds through HiddenAgain while the incremented counter stays below 5.
	/// Starting with i at 0, it runs five times in all, for i 0 to 4.
	/// </summary>
	public void Hidden (bool isHidden, int i)
		{
				Renderer[] rendererComponents = base.gameObject.GetComponentsInChildren<Renderer>(); //Get all renderer components via GetComponentsInChildren.
				foreach (var component in rendererComponents) 
						{
								component.enabled = !isHidden; //Set Renderer.enabled to false or true depending on the "isHidden" bool value.
						}
				i++; //Counter
				if (i < 5)
						{
								StartCoroutine (HiddenAgain (isHidden, i));

						}
		}

	System.Collections.IEnumerator HiddenAgain (bool isHidden, int i)
		{
				yield return new WaitForSeconds (0.2f);
				Hidden (isHidden, i);
		}

	void HideMe()
		{
		}
}

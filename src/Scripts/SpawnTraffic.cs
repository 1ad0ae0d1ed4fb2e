/*
 * Spawns traffic in waves of four cars ahead of this object every Spawningtime seconds, while the
 * shared vehicle count is below TotalTraffic. The count is stored in LaneWiseSpawnTraffic and
 * reached through the NoOfVehiclesOnRoad property, so other code that lowers it lets new waves
 * spawn. Hidden sets this object's renderers and repeats itself through HiddenAgain.
 */
using UnityEngine;
public class SpawnTraffic : MonoBehaviour
{
		public float speed;
		public GameObject[] trafficprefabs;
		private Vector3 ForwardRayCast;
		private Vector3 LeftRay;
		private Vector3 RightRay;	
		public int TotalTraffic;	
		public int VehiclesIn ;	
		public static int NoOfVehiclesOnRoad { get { return LaneWiseSpawnTraffic.NoOfVehiclesOnRoad; } set { LaneWiseSpawnTraffic.NoOfVehiclesOnRoad = value; } }
		public static int NoOfVehiclesOnRoadenemy ;	
		
		private float GapBetweenCars = 100f;			
		public GameObject EnemyCar ;
		public int Spawningtime;
		public bool siren;
		int disForCars = 0;
		int startPosition = 0;
		void Start ()
				{
						siren = true;
						// Start overwrites the Inspector values of TotalTraffic and Spawningtime
						// and stops the screen from sleeping.
						TotalTraffic = 8;	
						Spawningtime = 2;
						NoOfVehiclesOnRoadenemy = 0;
						NoOfVehiclesOnRoad = 0;	
						speed = 0.0f;
						Screen.sleepTimeout = SleepTimeout.NeverSleep;
						Invoke ("VehivleInstantiate", Spawningtime);				
				}
		float IncreaseInGap = 0f;
		int RangeOfDis;
		float MaxGap = 0f;
		void FixedUpdate ()
		{				
		}
		void Update ()
		{
		
		}
		void VehivleInstantiate ()
		{	

				// The gap comes out the same on every call: 20/60 ≈ 0.333, then 50 − 70 × 0.333 ≈
				// 26.67.
				MaxGap= 20f;
				IncreaseInGap = MaxGap / 60f;
				 GapBetweenCars = 50f;
			
GapBetweenCars+=-70f*IncreaseInGap;
					
				{
			
					
						// With TotalTraffic 8 and the count starting at 0, two waves spawn. The
						// timer reschedules itself every 2 s whether or not a wave spawns.
						if (NoOfVehiclesOnRoad < TotalTraffic) {
				
								GameObject car = Instantiate (trafficprefabs [Random.Range (0, trafficprefabs.Length)].gameObject, transform.position, Quaternion.identity)as GameObject;
					
					
					
								// Four lanes at x −22, −18, −14 and −10, placed ahead of the
								// spawner by the gap, the gap + 50 and the gap + 100 (≈26.7, 76.7
								// and 126.7).
								car.transform.position = new Vector3 (-18f, 5f, transform.position.z + GapBetweenCars + 50f);
					
								car = Instantiate (trafficprefabs [Random.Range (0, trafficprefabs.Length)].gameObject, transform.position, Quaternion.identity)as GameObject;
								car.transform.position = new Vector3 (-22f, 5f, transform.position.z + GapBetweenCars );
					
					
								car = Instantiate (trafficprefabs [Random.Range (0, trafficprefabs.Length)].gameObject, transform.position, Quaternion.identity)as GameObject;
								car.transform.position = new Vector3 (-14f, 5f, transform.position.z + GapBetweenCars );


								car = Instantiate (trafficprefabs [Random.Range (0, trafficprefabs.Length)].gameObject, transform.position, Quaternion.identity)as GameObject;
								car.transform.position = new Vector3 (-10f, 5f, transform.position.z + GapBetweenCars + 100f);

								NoOfVehiclesOnRoad += 4;

								
						}
						Invoke ("VehivleInstantiate", Spawningtime);
					
				}
		}
       public void Hidden (bool isHidden,int i)
        {
            Renderer[] rens = this.gameObject.GetComponentsInChildren<Renderer>();

            foreach (Renderer ren in rens)
            {
                ren.enabled = !isHidden;
            }
            // Each call counts up, so Hidden(x, 0) applies the same state five times over 0.8 s.
            // Renderers are fetched again on each call, so children added in the meantime are
            // included.
            i++;
            if (i<5)
            {
                StartCoroutine(HiddenAgain(isHidden,i));

            }



        }

       System.Collections.IEnumerator HiddenAgain (bool isHidden,int i)
        {
            yield return new WaitForSeconds(0.2f);
            Hidden(isHidden,i);
        }

		private void HideMe(){
		}

}

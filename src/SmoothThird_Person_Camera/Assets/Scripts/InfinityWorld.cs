using UnityEngine;

public class InfinityWorld : MonoBehaviour
{

	public Transform terrian1;  // first infinity terrian
	public Transform terrian2;  // second inifinity terrian
	/// <summary>
	/// Static, so the values survive scene loads; Start resets them.
	/// </summary>
	public static float i=0;     // new z position of terrian 1
	public static float j=0;     // new z position of terrian 2

	// Use this for initialization
	void Start ()
	{
		i = 0f;
		j = 0f;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// The two terrain tiles leapfrog: hitting a marker moves one tile 130.30 past the other. For
	/// example, terrian2 at z 260.6 puts terrian1 at 390.9.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
				if (col.gameObject.name == "instacollider") 
				{
					print ("Name : " + col.gameObject.name);
					
					i = (terrian2.gameObject.transform.position.z) + (130.30f);
					terrian1.transform.position = new Vector3(terrian1.gameObject.transform.position.x,terrian1.gameObject.transform.position.y,i);
				}
				
				if (col.gameObject.name == "objcollide") 
				{
					print ("Name : " + col.gameObject.name);
					
					j = (terrian1.gameObject.transform.position.z) + (130.30f);
					terrian2.transform.position = new Vector3(terrian2.gameObject.transform.position.x,terrian2.gameObject.transform.position.y,j);
				}
	}
}

using UnityEngine;

public class RoadGenerator2 : MonoBehaviour {
	const float RoadLength = 100f;
	const float RoadSpeed = 5f;

	public GameObject[] RoadPieces = new GameObject[2];

	// Update is called once per frame
	void Update ()
	{
		foreach(var RoadPiece in RoadPieces)
		{
			var pos = RoadPiece.transform.position;
			pos.z -= RoadSpeed*Time.deltaTime;


			// A piece that passes z -50 jumps forward by RoadLength, so the pieces keep looping.
			// The position is written every frame.
			if(pos.z < - 50f)
				pos.z += RoadLength;
				RoadPiece.transform.position = pos;
		}//end var roadpiece




	}
}

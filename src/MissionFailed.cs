using UnityEngine;

public class MissionFailed : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("MissionFailed Name " + this.gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Only logs; a collision with an object tagged "spine" triggers no other failure handling
	/// here.
	/// </summary>
	void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "spine") {
			{
				Debug.Log ("MissionFailed");			
			}
	}
	}
}

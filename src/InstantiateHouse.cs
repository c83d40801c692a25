using UnityEngine;

public class InstantiateHouse : MonoBehaviour {

	private GameObject house;
	private GameObject o;
	private Transform t;
	public static InstantiateHouse instance;

	void Awake(){
		instance = this;
	}

	public void InsHouse () {
		// Loads the prefab named by the house at houseID and parents the copy here so it follows
		// this object.
		o = Resources.Load("Prefabs/House/" + ParameterManager.houseAttribute [ParameterManager.houseID].houseName) as GameObject;
		house = Instantiate (o,transform.position , Quaternion.identity) as GameObject;
		house.transform.SetParent (transform);
	}
}

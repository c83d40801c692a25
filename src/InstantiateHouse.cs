/*
 * Builds the house prefab named by ParameterManager.houseID under this object, makes it the
 * player, stores its three hero spot positions, places the chosen heroes there as its children and
 * applies the house's passive effect.
 */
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
		// The same ID picks the prefab name here and the HouseType at the end.
		o = Resources.Load("Prefabs/House/" + ParameterManager.houseAttribute [ParameterManager.houseID].houseName) as GameObject;
		house = Instantiate (o,transform.position , Quaternion.identity) as GameObject;
		house.transform.SetParent (transform);

		// The house is the player: the chosen heroes stand on its spots, as in the tutorial
		// (FirstTeachManager), and ButtonController finds them there as "<name>(Clone)".
		t = house.transform;
		ParameterManager.player = t;
		ParameterManager.pos_Top = t.FindChild ("Pos_Top").position;
		ParameterManager.pos_Center = t.FindChild ("Pos_Center").position;
		ParameterManager.pos_Bottom = t.FindChild ("Pos_Bottom").position;
		InsHero (ParameterManager.topHeroName, ParameterManager.pos_Top);
		InsHero (ParameterManager.centerHeroName, ParameterManager.pos_Center);
		InsHero (ParameterManager.bottomHeroName, ParameterManager.pos_Bottom);
		ParameterManager.HousePassiveForce ((HouseType)ParameterManager.houseID);
	}

	void InsHero (string heroName, Vector3 pos) {
		// An empty name leaves that spot empty.
		if (!heroName.Equals (string.Empty)) {
			o = Instantiate (Resources.Load ("Prefabs/Hero/" + heroName), pos, Quaternion.identity) as GameObject;
			// Uses t, so InsHouse must set it before calling this.
			o.transform.parent = t;
		}
	}
}

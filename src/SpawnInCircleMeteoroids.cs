/*
 * Places two rings of ten prefab copies around this object in the XY plane, one at radius 75 and
 * one at radius 150. Each copy gets a random z offset and is parented to this object.
 */
using System;
using UnityEngine;

public class SpawnInCircleMeteoroids : MonoBehaviour {

	int pieceCount;
	int radius;
	Vector3 centerPos;
	public GameObject prefab;


	void Start() {
		pieceCount=10;
		radius=75;
		centerPos=gameObject.transform.position;
		InstantiateCircle();
		InstantiateCircle2();
	}


	void InstantiateCircle() {
		// With ten pieces the copies sit 36 degrees apart; for example, i = 2 rotates "up" by 72
		// degrees about Z.
		float angleUsingPieceCount=(360f/pieceCount);
		for (int i=0; i<pieceCount; i++) {
			Quaternion rotation=Quaternion.AngleAxis(i*angleUsingPieceCount, Vector3.forward);
			Vector3 onCirclePosition=rotation*Vector3.up;
			// The z value is rebuilt from the transform each time, so the offsets don't add up.
			// The int overload of Range excludes its maximum, giving -25 to 24.
			centerPos.z=gameObject.transform.position.z+UnityEngine.Random.Range(-25, 25);
			Vector3 instantiatePosition=centerPos+onCirclePosition*radius;
			GameObject go=Instantiate(prefab, instantiatePosition, rotation);
			go.transform.SetParent(gameObject.transform);
		}
	}


	void InstantiateCircle2() {
		float angleUsingPieceCount=(360f/pieceCount);
		for (int i=0; i<pieceCount; i++) {
			Quaternion rotation=Quaternion.AngleAxis(i*angleUsingPieceCount, Vector3.forward);
			Vector3 onCirclePosition=rotation*Vector3.up;
			centerPos.z=gameObject.transform.position.z+UnityEngine.Random.Range(-25, 25);
			Vector3 instantiatePosition=centerPos+onCirclePosition*radius*2;
			GameObject go=Instantiate(prefab, instantiatePosition, rotation);
			go.transform.SetParent(gameObject.transform);
		}
	}
}

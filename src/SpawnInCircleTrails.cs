/*
 * Places 100 prefab copies 3.6 degrees apart on a circle of radius 20 in this object's XY plane.
 * Each copy is rotated to its angle and parented to this object.
 */
using UnityEngine;

public class SpawnInCircleTrails : MonoBehaviour {

	int pieceCount;
	int radius;
	Vector3 centerPos;
	public GameObject prefab;


	void Start() {
		pieceCount=100;
		radius=20;
		centerPos=gameObject.transform.position;
		InstantiateCircle();
	}


	void InstantiateCircle() {
		float angleUsingPieceCount=(360f/pieceCount);
		for (int i=0; i<pieceCount; i++) {
			Quaternion rotation=Quaternion.AngleAxis(i*angleUsingPieceCount, Vector3.forward);
			Vector3 onCirclePosition=rotation*Vector3.up;
			Vector3 instantiatePosition=centerPos+onCirclePosition*radius;
			GameObject go=Instantiate(prefab, instantiatePosition, rotation);
			go.transform.SetParent(gameObject.transform);
		}
	}
}

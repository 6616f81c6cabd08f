/*
 * Keeps the camera a set distance behind the target's facing and a set height above it, easing the
 * yaw and height toward them. It always looks at the target.
 */
using System;
using UnityEngine;

[Serializable()]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance;
	public float height;
	public float heightDamping;
	public float rotationDamping;


	/// <summary>
	/// Default values; any values set in the Inspector replace them.
	/// </summary>
	public SmoothFollow() {
		distance=10f;
		height=5f;
		heightDamping=2f;
		rotationDamping=3f;
	}


	/// <summary>
	/// Runs in LateUpdate, so the target has already moved this frame.
	/// </summary>
	public virtual void  LateUpdate () {
		if (!target) {
			return;
		}
		float wantedRotationAngle=target.eulerAngles.y;
		float wantedHeight=target.position.y+height;
		float currentRotationAngle=transform.eulerAngles.y;
		float currentHeight=transform.position.y;
		// Each frame closes part of the gap. For example, rotationDamping 3 at 60 fps closes 0.05
		// of it.
		currentRotationAngle=Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
		currentHeight=Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
		Quaternion currentRotation=Quaternion.Euler(0, currentRotationAngle, 0);
		transform.position=target.position;
		// Only x and z are kept from this offset; the eased height then replaces y.
		transform.position=transform.position-currentRotation*Vector3.forward*distance;
		Vector3 tempPos=transform.position;
		tempPos.y=currentHeight;
		transform.position=tempPos;
		transform.LookAt(target);
	}
}

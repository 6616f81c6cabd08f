/*
 * Asks for 60 frames per second during Awake, before any Start runs.
 */
using System;
using UnityEngine;

[Serializable()]
public class SetFrameRate : MonoBehaviour {

	public virtual void Awake() {
		Application.targetFrameRate=60;
	}
}

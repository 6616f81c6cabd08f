/*
 * On Start, builds a display string from Inspector values; for example, version "1.2" and build
 * "5" give "V1.2 (5)".
 */
using UnityEngine;

public class VersionNumberScript : MonoBehaviour {

	[HideInInspector]
	public string CurrentVersionNumber;
	public string VersionNumber;
	public string BuildNumber;

	void Start () {
		CurrentVersionNumber = "V"+VersionNumber+" ("+BuildNumber+")";
	}
}

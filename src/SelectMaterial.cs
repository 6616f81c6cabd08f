/*
 * Once, on the first Update after Start, swaps this object's shared material for the one matching
 * the saved mode. A mode outside 0 to 3 leaves the material as it was.
 */
using UnityEngine;

public class SelectMaterial : MonoBehaviour {

	public Material Material0;
	public Material Material1;
	public Material Material2;
	public Material Material3;
	int SelectedMode;
	bool AlreadyAssignedNewMaterial;


	void Start() {
		SelectedMode=PlayerPrefs.GetInt("SelectedMode");
		AlreadyAssignedNewMaterial=false;
	}


	void Update() {
		if (!AlreadyAssignedNewMaterial) {
			// The flag is set before the assignment, so the block runs only on the first frame.
			AlreadyAssignedNewMaterial=true;
			if (SelectedMode==0) {
				gameObject.GetComponent<Renderer>().sharedMaterial=Material0;
			}
			if (SelectedMode==1) {
				gameObject.GetComponent<Renderer>().sharedMaterial=Material1;
			}
			if (SelectedMode==2) {
				gameObject.GetComponent<Renderer>().sharedMaterial=Material2;
			}
			if (SelectedMode==3) {
				gameObject.GetComponent<Renderer>().sharedMaterial=Material3;
			}
		}
	}
}

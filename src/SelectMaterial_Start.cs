/*
 * In Start, assigns the material for the saved mode and writes its base and wire colors. From then
 * on, the object turns steadily about its X axis. The values match the ones ScoringScript uses for
 * the player meteorite.
 */
using UnityEngine;

public class SelectMaterial_Start : MonoBehaviour {

	public Material Material0;
	public Material Material1;
	public Material Material2;
	public Material Material3;
	int SelectedMode;


	void Start() {
		SelectMaterial_StartFunction();
	}


	public virtual void FixedUpdate() {
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the object turns about
		// 50 degrees per second.
		transform.Rotate(Vector3.right*Time.deltaTime*50);
	}


	public void SelectMaterial_StartFunction() {
		SelectedMode=PlayerPrefs.GetInt("SelectedMode");
		if (SelectedMode==0) {
			gameObject.GetComponent<Renderer>().sharedMaterial=Material0;
			// These colors go on the shared asset, so every renderer using this material changes
			// with it.
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color32(128,128,128,255));
		}
		if (SelectedMode==1) {
			gameObject.GetComponent<Renderer>().sharedMaterial=Material1;
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color32(128,128,128,255));
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_V_WIRE_Color", Color.black);
		}
		if (SelectedMode==2) {
			gameObject.GetComponent<Renderer>().sharedMaterial=Material2;
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", Color.black);
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_V_WIRE_Color", Color.cyan);
		}
		if (SelectedMode==3) {
			gameObject.GetComponent<Renderer>().sharedMaterial=Material3;
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", Color.black);
			gameObject.GetComponent<Renderer>().sharedMaterial.SetColor("_V_WIRE_Color", Color.magenta);
		}
	}
}

/*
 * Every frame, picks one random color from ColorArray and applies it to all three trails.
 */
using System;
using UnityEngine;

[Serializable()]
public class TrailBlinkScript : MonoBehaviour {

	public Color[] ColorArray;

	public Renderer Trail1;
	public Renderer Trail2;
	public Renderer Trail3;


	public TrailBlinkScript() {
		ColorArray=new Color[]{ Color.red, Color.green, Color.cyan, Color.magenta, Color.yellow};
	}


	public virtual void Update() {
		// The int Range excludes its maximum, so every index is valid; an empty array would make
		// this indexing throw.
		Color col=ColorArray[UnityEngine.Random.Range(0, ColorArray.Length)];
		// Using .material gives each renderer its own material instance.
		Trail1.material.color=col;
		Trail2.material.color=col;
		Trail3.material.color=col;
	}
}

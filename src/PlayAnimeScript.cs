using UnityEngine;

/// <summary>
/// Only holds an animation name and clips set in the inspector.
/// </summary>
public class PlayAnimeScript : MonoBehaviour {

	public string animetionName;
	public AnimationClip[] _animationClip;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}

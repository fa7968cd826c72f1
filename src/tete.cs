using UnityEngine;
using DG.Tweening;

public class tete : MonoBehaviour {

	Vector3 startPos;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
	}

		// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0)) {

			// Jumps back to where it started per click: height 2, one hop, one second.
			transform.DOJump(startPos,2,1,1f).SetEase(Ease.Linear);
		}
	
	}
}

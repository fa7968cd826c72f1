using UnityEngine;
using DG.Tweening;

public class tete : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

		// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0)) {

			// Jumps in place per click: height 2, one hop, one second.
			transform.DOJump(this.transform.position,2,1,1f).SetEase(Ease.Linear);
		}
	
	}
}

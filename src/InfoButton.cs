using UnityEngine;

public class InfoButton : MonoBehaviour {

	[SerializeField]
	private GameObject InfoObs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows InfoObs; CloseInfoPanel hides it again.
	/// </summary>
	public void OpenInfoPanel(){
		InfoObs.SetActive (true);
	}

	public void CloseInfoPanel(){
		InfoObs.SetActive (false);
	}
}

/*
 * Alternates the function name that a UIButtonMessage sends. Each ChangeName call swaps between
 * methodName1 and methodName2, and the first call sets methodName1.
 */
using UnityEngine;

public class ChangeMessage : MonoBehaviour {


	[SerializeField]
	private	UIButtonMessage nguiMessage;
	[SerializeField]
	private	string methodName1;
	[SerializeField]
	private	string methodName2;
	
	private	bool changeFlag;

	public ChangeMessage()
	{
		
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ChangeName(){
		
		if (changeFlag == false) {
			nguiMessage.functionName = methodName1;
			changeFlag = true;
		} else {
			nguiMessage.functionName = methodName2;
			changeFlag = false;
		}
		
	}
}

/*
 * Scales an item toward full size while it is the UICenterOnChild's centered object, and toward
 * half size otherwise, at 2 units per second. On enable, the item named "Item2" becomes the
 * centered object and the others start at half scale.
 */
using UnityEngine;

public class ScaleCenterChild : MonoBehaviour {
	
	public UICenterOnChild centerOnChildGameobject;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		if(gameObject.name == "Item2")
		{
			centerOnChildGameobject.centeredObject = gameObject;
		}
		else
		{
			transform.localScale = new Vector3(0.5f,0.5f,1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject == centerOnChildGameobject.centeredObject)
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale,  new Vector3(1,1,1), 2f * Time.deltaTime);
		}
		else
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale,  new Vector3(0.5f,0.5f,1), 2f * Time.deltaTime);
		}
	}
}

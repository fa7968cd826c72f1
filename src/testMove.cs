/*
 * Rotates by a changing step each frame. With FlagNo 1, Count climbs toward MaxCount and the
 * object turns by toVec times Count. With FlagNo 2, Count falls to 0 and the object turns by
 * fromVec times Count.
 */
using UnityEngine;

public class testMove : MonoBehaviour {

	public GameObject MainRotObj;

	public Vector3 fromVec;
	public Vector3 toVec;

	public int MaxCount;
	public int Count;

	private int No;

	public int FlagNo;
	
	// Use this for initialization
	void Start () {
		Count = MaxCount;
	}
	// Update is called once per frame

	void LateUpdate(){
	}

	void Update () {
		
		if(FlagNo == 1){
			if(Count >= MaxCount){
				Count = MaxCount;
			}
			else{
				Count ++;	
			}
			if(Count < MaxCount){
				transform.Rotate(toVec * Count);
			}
			
		}
		
		if(FlagNo == 2){
			if(Count <= 0){
			}
			else{
				Count --;				
			}
			if(Count > 0){
				transform.Rotate(fromVec * Count);
			}
		}

	}
}

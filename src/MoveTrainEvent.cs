using UnityEngine;

/// <summary>
/// Moves this object toward each target in turn and spawns a block under PopObj when it reaches the
/// second one.
/// </summary>
public class MoveTrainEvent : MonoBehaviour {

	public GameObject PopObj;
	public GameObject go;
	public int PointNo;
	public GameObject[] target = new GameObject[4];
	public float EASING = 10f;
	void Start () {
		Debug.Log (target.Length);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 aim = target [PointNo].transform.position - transform.position;
		// Each second it covers EASING times the remaining gap, so at 60 fps EASING 10 closes a
		// sixth of it per frame.
		Vector3 velocity = aim * EASING * Time.deltaTime;
		transform.position += velocity;
		if(aim.magnitude < 0.5f) {

						// Movement stops for good after reaching point 1, because EASING stays 0.
						if (PointNo == 1)
								EASING = 0;
						// The go == null check keeps a second block from being spawned while the
						// first one exists.
						if (PointNo == 1 && go == null) {
								go = Instantiate (Resources.Load ("Prefabs/Block"), PopObj.transform.position, PopObj.transform.rotation) as GameObject;
				
								go.transform.parent = PopObj.transform;
						}
		PointNo++;
		if (PointNo >= target.Length) {
			PointNo=0;
		}
	}

}

public void DetachChildren()
{
	PopObj.transform.DetachChildren();
}
}

/*
 * Drives a character preview through immediate-mode GUI. OnGUI buttons set rotation flags that
 * Update reads every frame. Animation buttons cross-fade named clips on aniTarget. Rotation is
 * applied to rotTarget, which can be a different object from aniTarget. Escape quits the
 * application.
 */
using UnityEngine;

public class TargetRotation : MonoBehaviour {

	public GameObject rotTarget;	// Model Object 
	public GameObject aniTarget;	// Animation Target
	
	// 회전 변수
	bool isRot = false;
	bool isLeft = false;
	/// <summary>
	/// Rotation rate in degrees per second, scaled by Time.deltaTime, so 100 at a 0.02 s frame
	/// turns 2 degrees.
	/// </summary>
	float speed = 100.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(20,10,200,50), "-  Rotation Chrarcter");
		if(GUI.Button(new Rect(20,40,50,30), " << "))
		{
			isRot = true;
			isLeft = true;
		}
		if(GUI.Button(new Rect(90,40,50,30), "Stop"))
		{
			isRot = false;
		}
		if(GUI.Button(new Rect(160,40,50,30), " >> "))
		{
			isRot = true;
			isLeft = false;
		}
		

		// Animation Button Create
		int s = 100;
		// Buttons stack by pre-incrementing s by h inside each Rect, so Idle sits at y 100, Idle02
		// at 130 and Down at 340.
		int h = 30;
		string ani_msg = "Ani";
		GUI.Label(new Rect(20,80,200,50), "-  Animations");
		
		// Idle
		ani_msg = "Idle";
		if(GUI.Button(new Rect(20,s,100,h), ani_msg)){
			// ani_msg is both the button label and the clip name, so each label must match a clip
			// on aniTarget's Animation component. Setting wrapMode on the whole component first
			// makes every clip loop, Attack and Down included.
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Idle 02
		ani_msg = "Idle02";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Walk
		ani_msg = "Walk";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Run
		ani_msg = "Run";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Jump
		ani_msg = "Jump";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Attack
		ani_msg = "Attack";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Skill
		ani_msg = "Skill";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Attacked
		ani_msg = "Attacked";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
		
		// Down
		ani_msg = "Down";
		if(GUI.Button(new Rect(20,s+=h,100,h), ani_msg)){
			aniTarget.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			aniTarget.GetComponent<Animation>().CrossFade(ani_msg);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// ESC Exit
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		
		// Rotation Target Object
		if(isRot)
		{
			kTargetRotation();
		}
	}
	
	void kTargetRotation()
	{
		// Only the current Y angle is kept. The rotation is rebuilt about world up, so any X or Z
		// tilt on rotTarget is dropped each frame.
		float y = rotTarget.transform.rotation.eulerAngles.y;
		if(isLeft)
		{
			rotTarget.transform.rotation = Quaternion.AngleAxis(y+Time.deltaTime*speed, Vector3.up);
		}else{
			// Negating speed turns the other way at the same rate.
			rotTarget.transform.rotation = Quaternion.AngleAxis(y+Time.deltaTime*-speed, Vector3.up);
		}
	}
}

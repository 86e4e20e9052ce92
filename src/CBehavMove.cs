/*
 * Walks the character in a straight line toward a Vector3 parameter with a CharacterController,
 * turning its facing at a limited rate. The behaviour leaves when it passes the target, when a
 * capsule cast finds layer 10 within mWallDistance, or when the controller hits a surface almost
 * head-on.
 */
using UnityEngine;

public class CBehavMove :CBehavLast
{
	public float mWalkSpeed = 0.85f;
	public float mTurnSpeed = 300;
	public float mWallDistance = 0.3f;
	
	public Vector3 Pos { 
		get { return this.transform.position; }
		set { this.transform.position = value; }
	}
	
	public override EBehavClass BehavClass {
		get { return EBehavClass.Move; }
	}
	
	CharacterController mController;
	Vector3 mDir;
	Vector3 mAimPos;
	Vector3 mFacingDir;
	int mUpdateCnt = 0;
	
	void Awake ()
	{
		mController = this.gameObject.GetComponent<CharacterController> ();
		if (mController == null) {
			mController = this.gameObject.AddComponent<CharacterController> ();
		}
		
		// A 1.8-high capsule centred at 0.9 puts its bottom at the object's root height.
		mController.center = new Vector3 (0, 0.9f, -0.05f);
		mController.height = 1.8f;
		mController.radius = 0.12f;
		mController.stepOffset = 0.1f;
		mController.detectCollisions = false;
		mController.enabled = true;
		mController.isTrigger = true;
	}
	
	public override void BehavStart ()
	{
		base.BehavStart ();
		// The parameter must be a Vector3 target; the direction is fixed once here and is not
		// recomputed while moving.
		mAimPos = ((Vector3)mParam);
		mDir = mAimPos - Pos;
		mDir.Normalize ();
		mFacingDir = this.transform.TransformDirection (Vector3.forward);
	}
	
	public override void BehavUpdate ()
	{
		base.BehavUpdate ();
		if (mUpdateCnt > 20) {
			DetectCollide ();
			mUpdateCnt = 0;
		}
		CheckReachAimPos ();
		UpdateMontion ();
	}
	
	void DetectCollide ()
	{
	}
	
	void CheckReachAimPos ()
	{
		Vector3 dir = mAimPos - Pos;
		// A negative dot product means the target is now behind the start direction. For example,
		// heading +Z toward z=2, a position of z=2.05 gives -0.05 and ends the move.
		float d = Vector3.Dot (dir, mDir);
		if (d < 0) {
			BehavLeave ();
		}
	}
	
	void UpdateMontion ()
	{
		Vector3 dir = mDir;
		dir.y = 0;
		dir.Normalize ();
		// When the facing is almost opposite the walk direction, FromToRotation has no
		// well-defined axis, so the facing instead turns about the up axis by one step.
		if (Vector3.Dot (mFacingDir, dir) < -0.99999f)
			mFacingDir = Quaternion.AngleAxis (mTurnSpeed * Time.deltaTime, Vector3.up) * mFacingDir;
		else {
			Quaternion rot = Quaternion.FromToRotation (mFacingDir, dir);
			float ang;
			Vector3 axis;
			rot.ToAngleAxis (out ang, out axis);
			// ToAngleAxis can report angles above 180; flipping to 360 minus the angle about the
			// negated axis takes the shorter turn.
			if (ang > 180) {
				ang = 360 - ang;
				axis = -axis;
			}
			// For example, at 300 degrees per second and a 0.02-second frame, the facing turns at
			// most 6 degrees.
			ang = Mathf.Min (mTurnSpeed * Time.deltaTime, ang);
			mFacingDir = Quaternion.AngleAxis (ang, axis) * mFacingDir;
			this.transform.rotation = Quaternion.LookRotation (mFacingDir);
		}
		
		RaycastHit hitInfo;
		// With the default capsule, bottom is the position plus (0, 0, -0.05) and up is 1.8 above
		// it.
		Vector3 bottom = this.transform.position + mController.center + Vector3.up * (-mController.height * 0.5f);
		Vector3 up = bottom + Vector3.up * mController.height;
		
		// The mask 1 << 10 limits the cast to layer 10.
		if (!Physics.CapsuleCast (bottom, up, mController.radius, mDir, out hitInfo, mWallDistance, (1 << 10))) {
			// Adding Vector3.down every frame keeps the controller pressed to the ground; at 0.85
			// speed and 0.02 seconds, the horizontal step is 0.017.
			mController.Move (mDir * mWalkSpeed * Time.deltaTime + Vector3.down);
		} else {
			StopFromAim ();
		}
	
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		// Layer 16 is ignored. Otherwise a dot below -0.7 means the surface normal points back
		// against the walk direction by more than about 134 degrees, and the move stops.
		if (hit.collider.gameObject.layer != 16) {
			float ang = Vector3.Dot (mDir, hit.normal);
			if (ang < -0.7f) {
				StopFromAim ();
			}
		}
	}
	
	void StopFromAim ()
	{
		BehavLeave ();
	}
}

/*
 * Moves the character with a NavMeshAgent toward a Vector3 parameter. The move ends when the agent
 * has had a complete path and is within stopping distance of the target horizontally, or when it
 * has barely moved. BehavLeave sends the end event and also stops the agent.
 */
using UnityEngine;
using System;

public class CBehavNavi:CBehavLast
{
	/// <summary>
	/// The position is re-sampled every 2 seconds. The character counts as stuck if, 1.7 seconds
	/// after a sample, it is still within 0.3 metres of it.
	/// </summary>
	private const float cSavePosDuration = 2;
	private const float cSamePosDis = 0.3f;
	private const float cSamePosTime = 1.7f;
	public NavMeshAgent mNavAgent = null;
	public NavMeshObstacle mNavObstacle = null;
	
	public override EBehavClass BehavClass {
		get { return EBehavClass.Navi; }
	}
	
	Vector3 mDir;
	Vector3 mAimPos;
	Vector3 mFacingDir;
	
	Vector3 mLastPos;
	float mLastPosTime;
	public float pathEndThreshold = 0.0f;
	bool hasPath;
	
	public Vector3 Pos { 
		get { return this.transform.position; }
		set { this.transform.position = value; }
	}
	
	void Awake ()
	{
		mNavAgent = this.gameObject.GetComponent<NavMeshAgent> ();
		if (mNavAgent == null) {
			mNavAgent = this.gameObject.AddComponent<NavMeshAgent> ();
		}
		mNavAgent.radius = 0.17f;
		mNavAgent.height = 2f;
		mNavAgent.speed = 1.2f;
		mNavAgent.stoppingDistance = 0.1f;
		mNavAgent.acceleration = 300;
		mNavAgent.angularSpeed = 3000;
		mNavAgent.autoRepath = true;
		mNavAgent.autoBraking = false;
		mNavAgent.obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		mNavAgent.avoidancePriority = 100;
	}
	
	public override void BehavStart ()
	{
		base.BehavStart ();
		mAimPos = ((Vector3)mParam);
		mDir = mAimPos - Pos;
		mDir.Normalize ();
		mFacingDir = this.transform.TransformDirection (Vector3.forward);
		mLastPos = this.transform.position;
		mLastPosTime = Time.time;
		// The latch is reset on every start so that an earlier path cannot end this move early.
		hasPath = false;
		mNavAgent.SetDestination (mAimPos);
	}
	
	public override void BehavUpdate ()
	{
		base.BehavUpdate ();
		
		if (AtEndOfPath () || NotMoving ()) {
			BehavLeave ();
		}
	}
	
	public override void BehavLeave ()
	{
		// The base call sends BehavEnd and sets Idle before the agent is halted.
		base.BehavLeave ();
		mNavAgent.Stop ();
	}
	
	bool NotMoving ()
	{
		// Checks only happen between 1.7 and 2 seconds after each sample. For example, with a
		// sample at t=0 and 0.2 metres moved by t=1.8, the method returns true.
		if (Time.time - mLastPosTime > cSavePosDuration) {
			mLastPosTime = Time.time;
			mLastPos = this.gameObject.transform.position;
		}
		if (Time.time - mLastPosTime > cSamePosTime) {
			if ((this.transform.position - mLastPos).magnitude < cSamePosDis)
				return true;
		}
		return false;
	}
	
	bool AtEndOfPath ()
	{
		// The latch means a frame in which the agent briefly reports no path still counts once a
		// path has been seen.
		hasPath |= mNavAgent.hasPath;
		if (hasPath && mNavAgent.pathStatus == NavMeshPathStatus.PathComplete) {
			Vector3 dist1 = this.Pos - mAimPos;
			dist1.y = 0;
			float dis = dist1.magnitude;
			// Height is ignored. With the defaults, arrival means within 0.1 plus pathEndThreshold
			// metres.
			if (dis < (mNavAgent.stoppingDistance + pathEndThreshold)) {
				hasPath = false;
				return true;
			}
		}
		
		return false;
	}
}

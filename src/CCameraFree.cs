/*
 * Free-fly camera driven each frame by mouse and keyboard. The scroll wheel moves it along the
 * view direction. Holding the right mouse button turns accumulated yaw and pitch into a rotation
 * relative to the orientation captured in Start. W/A/S/D or the arrow keys move it at 3 units per
 * second along its current facing. It also reads the position of a floor object named after
 * mRoomId and stores twice that position's x and z in mRight and mTop.
 */
using UnityEngine;

public class CCameraFree : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY,
		MouseX,
		MouseY
	}

	public CCameraFree.RotationAxes axes;

	public float sensitivityX = 5f;

	public float sensitivityY = 2f;

	public float minimumX = -360f;

	public float maximumX = 360f;

	public float minimumY = -60f;

	public float maximumY = 60f;

	/// <summary>
	/// Accumulated yaw and pitch in degrees, kept between frames and clamped on every change so the
	/// view cannot turn past the configured limits.
	/// </summary>
	private float rotationX;

	private float rotationY;

	/// <summary>
	/// Orientation at Start. Every rotation is applied on top of it, so rotationX and rotationY are
	/// offsets from the starting view.
	/// </summary>
	private Quaternion originalRotation;

	private Vector3 mCurrentPostion;

	/// <summary>
	/// Set from right-button press until release; rotation input is read only while it is true.
	/// </summary>
	private bool mMouseDown;

	public int mRoomId;

	public float mLeft;

	public float mRight;

	public float mTop;

	public float mDown;

	private void Update()
	{
		// The lookup by name runs every frame. When no floor object with this id exists, mRight
		// and mTop keep their previous values.
		GameObject floor = GameObject.Find("Col_floor_" + this.mRoomId);
		if (floor != null)
		{
			this.mRight = floor.gameObject.transform.position.x * 2f;
			this.mTop = floor.gameObject.transform.position.z * 2f;
		}
		float axis = Input.GetAxis("Mouse ScrollWheel");
		Vector3 vector = Quaternion.Euler(base.transform.localRotation.eulerAngles) * Vector3.forward;
		// Scroll distance is the wheel axis times 3 with no Time.deltaTime, so it follows wheel
		// motion rather than frame time.
		base.transform.position += vector * axis * 3f;
		this.mCurrentPostion = base.transform.position;
		if (Input.GetMouseButtonDown(1))
		{
			this.mMouseDown = true;
		}
		if (Input.GetMouseButtonUp(1))
		{
			this.mMouseDown = false;
		}
		if (this.mMouseDown)
		{
			if (this.axes == CCameraFree.RotationAxes.MouseXAndY)
			{
				this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
				this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
				this.rotationX = CCameraFree.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
				this.rotationY = CCameraFree.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
				Quaternion quaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
				Quaternion quaternion2 = Quaternion.AngleAxis(this.rotationY, Vector3.left);
				// Yaw about world up is applied before pitch, so the pitch turns about the
				// camera's already-turned left axis.
				base.transform.localRotation = this.originalRotation * quaternion * quaternion2;
			}
			else if (this.axes == CCameraFree.RotationAxes.MouseX)
			{
				this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
				this.rotationX = CCameraFree.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
				Quaternion quaternion3 = Quaternion.AngleAxis(this.rotationX, Vector3.up);
				base.transform.localRotation = this.originalRotation * quaternion3;
			}
			else
			{
				this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
				this.rotationY = CCameraFree.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
				Quaternion quaternion4 = Quaternion.AngleAxis(this.rotationY, Vector3.left);
				base.transform.localRotation = this.originalRotation * quaternion4;
			}
		}
		if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
		{
			// Scaling by frame time gives 3 units per second whatever the frame rate.
			base.transform.position += base.transform.localRotation * Vector3.forward * Time.deltaTime * 3f;
			this.mCurrentPostion = base.transform.position;
			this.mCurrentPostion = this.RangeCurrentVec(base.transform.position);
			base.transform.position = this.mCurrentPostion;
		}
		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
		{
			base.transform.position -= base.transform.localRotation * Vector3.forward * Time.deltaTime * 3f;
			this.mCurrentPostion = base.transform.position;
			this.mCurrentPostion = this.RangeCurrentVec(base.transform.position);
			base.transform.position = this.mCurrentPostion;
		}
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
		{
			base.transform.position += base.transform.localRotation * Vector3.right * Time.deltaTime * 3f;
			this.mCurrentPostion = base.transform.position;
			this.mCurrentPostion = this.RangeCurrentVec(base.transform.position);
			base.transform.position = this.mCurrentPostion;
		}
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
		{
			base.transform.position -= base.transform.localRotation * Vector3.right * Time.deltaTime * 3f;
			this.mCurrentPostion = base.transform.position;
			this.mCurrentPostion = this.RangeCurrentVec(base.transform.position);
			base.transform.position = this.mCurrentPostion;
		}
	}

	private void Start()
	{
		// Freezing rotation stops physics from spinning a camera that carries a rigidbody.
		if (base.rigidbody)
		{
			base.rigidbody.freezeRotation = true;
		}
		this.originalRotation = base.transform.localRotation;
		this.mCurrentPostion = base.transform.position;
	}

	/// <summary>
	/// Wraps the angle once by 360 and then clamps it. With the default pitch range, 370 becomes 10
	/// and stays 10, and -400 becomes -40. An angle below -720 is still below -360 after the single
	/// wrap, so it is clamped to min.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

	private Vector3 RangeCurrentVec(Vector3 source)
	{
		return source;
	}
}

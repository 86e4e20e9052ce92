// Stands in for the Unity engine: colliders, rigidbodies, raycasts and navigation. No physics runs: a raycast hits
// only the collider that the host's finger is on (SetUnderFinger), when it is enabled, active and its layer in the mask.
namespace UnityEngine
{
	/// <summary>
	/// Collider, rigidbody and navigation types only hold settings; nothing moves or collides
	/// except as the members below do.
	/// </summary>
	public enum ObstacleAvoidanceType { HighQualityObstacleAvoidance = 4 }
	public enum NavMeshPathStatus { PathComplete = 0 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}

	public class CharacterController : Collider
	{
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		public float stepOffset { get; set; } = 0.3f;
		public bool detectCollisions { get; set; } = true;
		/// <summary>
		/// Moves the transform by the whole motion with no collision test and always reports None;
		/// Unity stops the controller at colliders.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
	}

	public enum CollisionFlags { None = 0 }

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static Collider s_UnderFinger;

		// The host's, not Unity's: the collider under the finger while a touch lasts (null: none).
		public static void SetUnderFinger(Collider collider) { s_UnderFinger = collider; }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		/// <summary>
		/// The ray and distance are ignored; the hit's point is the collider's transform position
		/// and its distance stays 0.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Collider c = s_UnderFinger;
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) return false;
			hitInfo.collider = c; hitInfo.point = c.transform.position;
			return true;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance) => new RaycastHit[0];
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
	}

	public struct LayerMask
	{
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
		// The engine's built-in layers and the project's that the code names: "Avatar" (11, CLayerDefine.cAvatarLayer)
		// the characters, "SceceObjectForCol" (19) the seat colliders of the waiting room.
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "",
			"Avatar", "", "", "", "", "", "", "", "SceceObjectForCol" };
		public static int NameToLayer(string layerName) => System.Array.IndexOf(s_Names, layerName);
	}

	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8f;
		public float angularSpeed { get; set; } = 120f;
		public bool autoRepath { get; set; } = true;
		public bool autoBraking { get; set; } = true;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }
		public int avoidancePriority { get; set; } = 50;
		public bool hasPath { get; private set; }
		public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
		/// <summary>
		/// Only sets hasPath; the agent never moves toward the target, unlike Unity's.
		/// </summary>
		public bool SetDestination(Vector3 target) { hasPath = true; return true; }
		public void Stop() { hasPath = false; }
	}

	public class NavMeshObstacle : Behaviour { }
}

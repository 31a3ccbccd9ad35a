// Stand-in for the Unity engine's rigid bodies, colliders and joints (the engine is not rebuilt):
// they keep their values and simulate nothing. A body's position is its object's position.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;

		public Vector3 position
		{
			get => transform != null ? transform.position : Vector3.zero;
			set { if (transform != null) transform.position = value; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider { }

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class HingeJoint : Joint { }

	public class SpringJoint : Joint { }
}

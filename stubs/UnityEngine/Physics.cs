// Stand-in for the Unity engine (its 4.x scripting API), plain but working: rigidbodies, sphere
// colliders with trigger messages, the ray cast and the character controller.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 angularVelocity;
		Vector3 force;
		Vector3 torque;

		public void AddForce(Vector3 force) { this.force += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }

		// The forces added since the last step act for this step: dv = F / m x step.
		internal void Step(float step) {
			velocity = (velocity + force * (step / mass)) * Math.Max(0, 1 - drag * step);
			angularVelocity = (angularVelocity + torque * (step / mass)) * Math.Max(0, 1 - angularDrag * step);
			force = torque = Vector3.zero;
			transform.position += velocity * step;
			float turn = angularVelocity.magnitude * step * Mathf.Rad2Deg;
			if (turn > 0) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
		}
	}

	/// <summary>Every collider is a sphere of this radius around its object.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public enum CollisionFlags { None = 0 }

	public class CharacterController : Collider {
		public CollisionFlags Move(Vector3 motion) {
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
			if (ignore) {
				ignored.Add((layer1, layer2));
				ignored.Add((layer2, layer1));
			} else {
				ignored.Remove((layer1, layer2));
				ignored.Remove((layer2, layer1));
			}
		}

		/// <summary>The nearest collider that the ray enters; one it starts inside is not entered.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider collider in Colliders()) {
				Vector3 toCentre = collider.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float offSquared = Vector3.Dot(toCentre, toCentre) - along * along;
				float r = collider.radius;
				if (toCentre.magnitude <= r || along <= 0 || offSquared > r * r) continue;
				float enter = along - (float)Math.Sqrt(r * r - offSquared);
				if (enter < nearest) {
					nearest = enter;
					hitInfo.transform = collider.transform;
				}
			}
			return hitInfo.transform != null;
		}

		static List<Collider> Colliders() {
			var colliders = new List<Collider>();
			foreach (GameObject go in Engine.scene) {
				foreach (Component component in go.components) {
					if (component is Collider collider) colliders.Add(collider);
				}
			}
			return colliders;
		}

		/// <summary>
		/// Moves the rigidbodies, then sends OnTriggerEnter to the scripts of both sides of each pair
		/// that begins to overlap, one of them a trigger, on layers that are not ignored.
		/// </summary>
		internal static void Step(float step) {
			foreach (GameObject go in Engine.scene.ToArray()) go.GetComponent<Rigidbody>()?.Step(step);
			List<Collider> colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			var entering = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					now.Add((b, a));
					if (!touching.Contains((a, b))) entering.Add((a, b));
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in entering) {
				a.gameObject.SendToScripts("OnTriggerEnter", b);
				b.gameObject.SendToScripts("OnTriggerEnter", a);
			}
		}
	}
}

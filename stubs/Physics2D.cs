// Plain stand-in for the Unity engine API used by src/: 2D colliders, point raycasts and Rigidbody2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);

		// World box: world position + offset, size x lossy scale (rotation ignored).
		internal bool Contains(Vector2 p)
		{
			var s = transform.lossyScale;
			var c = transform.position;
			float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
			return Math.Abs(p.x - cx) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - cy) <= Math.Abs(size.y * s.y) / 2;
		}
	}

	public struct RaycastHit2D
	{
		internal RaycastHit2D(Collider2D c, Vector2 p) { collider = c; point = p; }

		public Collider2D collider { get; }
		public Vector2 point { get; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics2D
	{
		// Only point casts (direction zero): every active, enabled BoxCollider2D holding the point,
		// nearest z first.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			var hits = new List<RaycastHit2D>();
			foreach (var c in Engine.components)
				if (c is BoxCollider2D b && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.Contains(origin))
					hits.Add(new RaycastHit2D(b, origin));
			return hits.OrderBy(h => h.transform.position.z).ToArray();
		}
	}

	// Moves the transform at once (no physics step).
	public class Rigidbody2D : Component
	{
		public Vector2 position => transform.position;

		public float rotation
		{
			get => transform.rotation.eulerAngles.z;
			set => transform.rotation = Quaternion.Euler(0, 0, value);
		}

		public void MovePosition(Vector2 position) =>
			transform.position = new Vector3(position.x, position.y, transform.position.z);

		public void MoveRotation(float angle) => rotation = angle;
	}
}

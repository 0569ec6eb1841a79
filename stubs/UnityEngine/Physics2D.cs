// Stand-in for the Unity engine, which cannot run here: 2D colliders and bodies.
// Shapes are sized by the object's scale; boxes stay aligned with the axes.
using System;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1;

		// Impulse adds force / mass to the velocity; Force adds it over one step.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			float share = mode == ForceMode2D.Impulse ? 1 : Host.fixedStep;
			velocity = new Vector2(velocity.x + force.x / mass * share, velocity.y + force.y / mass * share);
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }

		internal Collision2D(GameObject other)
		{
			gameObject = other;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		internal Vector2 centre
		{
			// The shape is always centred on the transform's position; Unity colliders also have
			// an offset, which this stub lacks.
			get { return transform.position; }
		}

		internal Vector2 scale
		{
			get
			{
				Vector3 lossy = transform.lossyScale;
				return new Vector2(Math.Abs(lossy.x), Math.Abs(lossy.y));
			}
		}

		public abstract bool OverlapPoint(Vector2 point);

		// The point of this shape nearest to point.
		internal abstract Vector2 Closest(Vector2 point);

		internal bool Overlaps(Collider2D other)
		{
			CircleCollider2D circle = other as CircleCollider2D;
			if (circle != null)
			{
				return Vector2.Distance(Closest(circle.centre), circle.centre) < circle.worldRadius;
			}
			BoxCollider2D box = (BoxCollider2D)other;
			if (this is CircleCollider2D)
			{
				return other.Overlaps(this);
			}
			BoxCollider2D self = (BoxCollider2D)this;
			return Math.Abs(centre.x - box.centre.x) < (self.halfSize.x + box.halfSize.x) && Math.Abs(centre.y - box.centre.y) < (self.halfSize.y + box.halfSize.y);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal float worldRadius
		{
			get { return radius * Math.Max(scale.x, scale.y); }
		}

		public override bool OverlapPoint(Vector2 point)
		{
			return Vector2.Distance(point, centre) <= worldRadius;
		}

		internal override Vector2 Closest(Vector2 point)
		{
			Vector2 offset = point - centre;
			float distance = offset.magnitude;
			return distance <= worldRadius ? point : new Vector2(centre.x + offset.x / distance * worldRadius, centre.y + offset.y / distance * worldRadius);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);

		internal Vector2 halfSize
		{
			get { return new Vector2(size.x * scale.x / 2, size.y * scale.y / 2); }
		}

		public override bool OverlapPoint(Vector2 point)
		{
			return Math.Abs(point.x - centre.x) <= halfSize.x && Math.Abs(point.y - centre.y) <= halfSize.y;
		}

		internal override Vector2 Closest(Vector2 point)
		{
			return new Vector2(Mathf.Clamp(point.x, centre.x - halfSize.x, centre.x + halfSize.x), Mathf.Clamp(point.y, centre.y - halfSize.y, centre.y + halfSize.y));
		}
	}
}

/*
 * Base class for moving characters. Awake finds the Rigidbody2D, sorts the child colliders into
 * named sensor slots by layer, and finds the child SWF view. EventsHookUp wires the sensors'
 * SensorIn events to virtual handlers, and OnDestroy raises Destroyed and then unwires them. Each
 * FixedUpdate runs the state manager, updates the on-ground flag and records the position. Bounce
 * uses that recorded position to push the character back inside the play area. A subclass must
 * assign m_stateManager before the first FixedUpdate.
 */
using System;
using UnityEngine;

public abstract class CharacterBehaviour : MonoBehaviour
{
	protected CircleCollider2D m_tofuCollider;

	protected CircleCollider2D m_mobCollider;

	protected CircleCollider2D m_groundSensor;

	protected CircleCollider2D m_mobSensor;

	protected CircleCollider2D m_ceilingSensor;

	protected CircleCollider2D m_wallSensor;

	protected CircleCollider2D m_bonusTofuSensor;

	/// <summary>
	/// Only DetectGround changes this flag, and it raises GroundChanged on each transition.
	/// </summary>
	private bool m_onGround;

	private int m_hp;

	/// <summary>
	/// This is the position at the end of the last FixedUpdate or Bounce, and the bounce
	/// projections start from it.
	/// </summary>
	private Vector3 m_previousPosition;

	private Rigidbody2D m_rigidbody2D;

	protected StateManager m_stateManager;

	protected SWFAnimatedView m_graphicView;

	public CircleCollider2D MobSensor
	{
		get
		{
			return m_mobSensor;
		}
	}

	public CircleCollider2D TofuCollider
	{
		get
		{
			return m_tofuCollider;
		}
	}

	public CircleCollider2D GroundSensor
	{
		get
		{
			return m_groundSensor;
		}
	}

	public CircleCollider2D CeilingSensor
	{
		get
		{
			return m_ceilingSensor;
		}
	}

	public CircleCollider2D WallSensor
	{
		get
		{
			return m_wallSensor;
		}
	}

	public int Hp
	{
		get
		{
			return m_hp;
		}
		set
		{
			m_hp = value;
		}
	}

	public Vector3 PreviousPosition
	{
		get
		{
			return m_previousPosition;
		}
		set
		{
			m_previousPosition = value;
		}
	}

	public StateManager StateManager
	{
		get
		{
			return m_stateManager;
		}
	}

	public Rigidbody2D Rigidbody2D
	{
		get
		{
			return m_rigidbody2D;
		}
	}

	public event Action GroundChanged = delegate
	{
	};

	public event Action<GameObject> Destroyed = delegate
	{
	};

	public event Action BounceEvent = delegate
	{
	};

	public event Action BounceHorizontalEvent = delegate
	{
	};

	protected virtual void Awake()
	{
		m_rigidbody2D = GetComponent<Rigidbody2D>();
		CollidersInit();
		m_graphicView = GetComponentInChildren<SWFAnimatedView>();
	}

	private void CollidersInit()
	{
		// Each collider fills the first empty slot whose layer matches it. A filled slot is
		// skipped afterwards, so the first collider found on a layer wins.
		Collider2D[] componentsInChildren = GetComponentsInChildren<Collider2D>();
		int count = componentsInChildren.Length;
		for (int i = 0; i < count; i++)
		{
			if (m_mobCollider == null && SensorInit(componentsInChildren[i], Layers.Mob, ref m_mobCollider))
			{
				continue;
			}
			if (m_groundSensor == null && SensorInit(componentsInChildren[i], Layers.GroundDetector, ref m_groundSensor))
			{
				continue;
			}
			if (m_wallSensor == null && SensorInit(componentsInChildren[i], Layers.WallDetector, ref m_wallSensor))
			{
				continue;
			}
			if (m_ceilingSensor == null && SensorInit(componentsInChildren[i], Layers.CeilingDetector, ref m_ceilingSensor))
			{
				continue;
			}
			if (m_tofuCollider == null && SensorInit(componentsInChildren[i], Layers.Tofu, ref m_tofuCollider))
			{
				continue;
			}
			if (m_mobSensor == null && SensorInit(componentsInChildren[i], Layers.MobDetector, ref m_mobSensor))
			{
				continue;
			}
			if (m_bonusTofuSensor == null && SensorInit(componentsInChildren[i], Layers.BonusTofuDetector, ref m_bonusTofuSensor))
			{
				continue;
			}
		}
	}

	private bool SensorInit(Collider2D col, int layer, ref CircleCollider2D returnCol)
	{
		if (col.gameObject.layer == layer)
		{
			// A collider on a matching layer has to be a CircleCollider2D, or this cast throws.
			returnCol = (CircleCollider2D)col;
			return true;
		}
		return false;
	}

	protected virtual void EventsHookUp()
	{
		SensorsHookup();
	}

	private void SensorsHookup()
	{
		SensorHookUp(m_mobSensor, OnMobSensorIn);
		SensorHookUp(m_groundSensor, OnGroundSensorIn);
		SensorHookUp(m_wallSensor, OnWallSensorIn);
		SensorHookUp(m_ceilingSensor, OnCeilingSensorIn);
		SensorHookUp(m_bonusTofuSensor, OnBonusTofuSensorIn);
	}

	protected virtual void EventsHookOff()
	{
		// While the application is quitting, the unsubscribing is skipped.
		if (!InitGame.ApplicationIsQuitting)
		{
			SensorsHookOff();
		}
	}

	private void SensorsHookOff()
	{
		SensorHookOff(m_mobSensor, OnMobSensorIn);
		SensorHookOff(m_groundSensor, OnGroundSensorIn);
		SensorHookOff(m_wallSensor, OnWallSensorIn);
		SensorHookOff(m_ceilingSensor, OnCeilingSensorIn);
		SensorHookOff(m_bonusTofuSensor, OnBonusTofuSensorIn);
	}

	private void SensorHookUp(CircleCollider2D col, Action<Collider2D> action)
	{
		// A sensor slot that is empty, or that has no Sensor component, is skipped without error.
		if (col == null)
		{
			return;
		}
		Sensor sensor = col.GetComponent<Sensor>();
		if (sensor != null)
		{
			sensor.SensorIn += action;
		}
	}

	private void SensorHookOff(CircleCollider2D col, Action<Collider2D> action)
	{
		if (col == null)
		{
			return;
		}
		Sensor sensor = col.GetComponent<Sensor>();
		if (sensor != null)
		{
			sensor.SensorIn -= action;
		}
	}

	protected virtual void OnMobSensorIn(Collider2D other)
	{
	}

	protected virtual void OnCeilingSensorIn(Collider2D other)
	{
	}

	protected virtual void OnWallSensorIn(Collider2D other)
	{
	}

	protected virtual void OnGroundSensorIn(Collider2D other)
	{
	}

	protected virtual void OnBonusTofuSensorIn(Collider2D other)
	{
	}

	protected virtual void FixedUpdate()
	{
		UpdateState();
		DetectGround();
		// This is stored after the state update, so the next fixed step's state logic sees this
		// step's position as PreviousPosition.
		PreviousPosition = base.transform.position;
	}

	protected void UpdateState()
	{
		m_stateManager.Update();
	}

	protected void DetectGround()
	{
		// The character counts as on ground at or below TofuGroundY, and the event fires only when
		// this value flips.
		bool onGround = base.transform.position.y <= CollisionHelper.TofuGroundY;
		if (onGround != m_onGround)
		{
			m_onGround = onGround;
			this.GroundChanged();
		}
	}

	public bool DetectedNearGround()
	{
		return base.transform.position.y <= CollisionHelper.TofuGroundY + 0.6f;
	}

	public bool Bounce(bool allowGroundBounce = false, bool margin = false)
	{
		// Horizontal runs first, so BounceY measures its direction from the position that BounceX
		// may have just corrected. The reset that follows makes the next bounce start from the
		// corrected point.
		bool bouncedX = HorizontalBounce(margin);
		bool bouncedY = VerticalBounce(allowGroundBounce);
		m_previousPosition = base.transform.position;
		if (bouncedX || bouncedY)
		{
			this.BounceEvent();
			return true;
		}
		return false;
	}

	private bool VerticalBounce(bool allowGroundBounce = false)
	{
		// Inside the Y bounds nothing happens. At or below ground level, it bounces only when
		// allowGroundBounce is true.
		if (!CollisionHelper.OutOfBoundariesY(base.transform.position.y) || (!allowGroundBounce && base.transform.position.y <= CollisionHelper.TofuGroundY))
		{
			return false;
		}
		BounceY();
		return true;
	}

	public bool HorizontalBounce(bool margin = false)
	{
		// Without margin the plain X bounds are tested, and with margin the wider margin bounds
		// are tested.
		if (!margin && !CollisionHelper.OutOfBoundariesX(base.transform.position.x))
		{
			return false;
		}
		if (margin && !CollisionHelper.OutOfBoundariesXMargin(base.transform.position.x))
		{
			return false;
		}
		BounceX(margin);
		this.BounceHorizontalEvent();
		return true;
	}

	private void BounceX(bool margin = false)
	{
		Vector3 direction = (base.transform.position - PreviousPosition).normalized;
		Vector2 startPoint = new Vector2(PreviousPosition.x, PreviousPosition.y);
		Vector2 pOut;
		// If a wall point is found along the step from PreviousPosition, the character is placed
		// there with z set to 0. Otherwise only X is clamped into the matching bounds.
		if (!CollisionHelper.GetWallProjection(startPoint, direction, out pOut, margin))
		{
			float x = ((!margin) ? CollisionHelper.ClampInBoundariesX(base.transform.position.x) : CollisionHelper.ClampInBoundariesXMargin(base.transform.position.x));
			base.transform.position = base.transform.position.SetX(x);
		}
		else
		{
			base.transform.position = new Vector3(pOut.x, pOut.y, 0f);
		}
		// X velocity is mirrored, so (3, -1) becomes (-3, -1).
		m_rigidbody2D.velocity = m_rigidbody2D.velocity.SetX(0f - m_rigidbody2D.velocity.x);
	}

	private void BounceY()
	{
		// Unlike BounceX, this direction is not normalized, and the ceiling projection's result is
		// used without checking its return value.
		Vector3 direction = base.transform.position - PreviousPosition;
		Vector2 startPoint = new Vector2(PreviousPosition.x, PreviousPosition.y);
		Vector2 pOut;
		CollisionHelper.GetCeilingProjection(startPoint, direction, out pOut);
		base.transform.position = new Vector3(pOut.x, pOut.y, 0f);
		m_rigidbody2D.velocity = m_rigidbody2D.velocity.SetY(0f - m_rigidbody2D.velocity.y);
	}

	public Vector3 GetDirection()
	{
		// A zero velocity gives a zero direction.
		return m_rigidbody2D.velocity.normalized;
	}

	public bool IsOnGround()
	{
		return m_onGround;
	}

	public void OnDestroy()
	{
		// Destroyed is raised before the sensor handlers are removed.
		this.Destroyed(base.gameObject);
		EventsHookOff();
	}

	public bool IsTouchingMob(ref Vector3 contactPosition)
	{
		// The cast starts one velocity length behind and reaches 0.5 past one velocity length
		// ahead, so it also catches contacts that were just passed.
		RaycastHit2D raycastHit2D = Physics2D.CircleCast((Vector2)base.transform.position - Rigidbody2D.velocity, 0.375f, Rigidbody2D.velocity.normalized, Rigidbody2D.velocity.magnitude + 0.5f, 1 << Layers.Mob);
		if (raycastHit2D.collider == null)
		{
			return false;
		}
		// The contact point is pushed off the hit surface along the normal by the mob sensor's
		// world radius (radius times lossyScale.x), so m_mobSensor must be set.
		contactPosition = raycastHit2D.point + raycastHit2D.normal * (m_mobSensor.radius * m_mobSensor.transform.lossyScale.x);
		return true;
	}
}

/*
 * Hittable move state. On entry it picks one of the two move styles at random and places the bonus
 * tofu two units up at the left or right edge. Each update then sets a velocity that drifts
 * sideways while bobbing up and down.
 */
using UnityEngine;

public class MoveBonusTofuStateBehaviour : HitBonusTofuStateBehaviour
{
	private enum MoveStyle
	{
		LeftToRightVSin = 0,
		RightToLeftVSin = 1
	}

	private MoveStyle m_moveStyle;

	public MoveBonusTofuStateBehaviour(BonusTofuBehaviour bonusTofu, StateManager stateManager) : base(bonusTofu, stateManager)
	{
	}

	protected override void Enter()
	{
		base.Enter();
		SetRandomMoveStyle();
		PositionInit();
	}

	private void SetRandomMoveStyle()
	{
		// The integer Random.Range excludes its upper bound, so with two enum values this gives 0
		// or 1.
		m_moveStyle = (MoveStyle)Random.Range(0, System.Enum.GetValues(typeof(MoveStyle)).Length);
	}

	private void PositionInit()
	{
		switch (m_moveStyle)
		{
		case MoveStyle.LeftToRightVSin:
			// The left-to-right style starts at (-5, 2, 0), and the right-to-left style starts at
			// (5, 2, 0).
			transform.position = Vector3.up * 2f + Vector3.left * 5f;
			break;
		case MoveStyle.RightToLeftVSin:
			transform.position = Vector3.up * 2f + Vector3.right * 5f;
			break;
		}
	}

	protected override void Update()
	{
		switch (m_moveStyle)
		{
		case MoveStyle.LeftToRightVSin:
			// The character moves 1.8 units per second sideways, plus a vertical speed of
			// 3.5·sin(2πt) that makes one cycle per second of game time. For example, at t = 0.25
			// s it moves 3.5 upward, and at t = 0.75 s it moves 3.5 downward.
			rigidbody2D.velocity = Vector2.right * 1.8f + 3.5f * Vector2.up * Mathf.Sin(2f * Mathf.PI * Time.time);
			break;
		case MoveStyle.RightToLeftVSin:
			rigidbody2D.velocity = Vector2.left * 1.8f + 3.5f * Vector2.up * Mathf.Sin(2f * Mathf.PI * Time.time);
			break;
		}
	}
}

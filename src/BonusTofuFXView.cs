/*
 * When the bonus tofu raises Explode, this shakes the main camera and spawns pooled effects at the
 * tofu's position. The destroy effects come first, then one branch picked by the current bonus
 * type. The coin branch sizes its particle burst from the bonus score and picks a coin sound by
 * that size. Start reads the effect definition once, from the sibling BonusTofuBehaviour, so that
 * component and its definition must exist by then.
 */
using UnityEngine;

public class BonusTofuFXView : MonoBehaviour
{
	private BonusTofuBehaviour m_bonusTofu;

	private MobFXDefinition m_fxDefinition;

	private void Start()
	{
		m_bonusTofu = GetComponent<BonusTofuBehaviour>();
		m_fxDefinition = m_bonusTofu.Definition.FxDefinition;
		m_bonusTofu.Explode += OnExplosion;
	}

	private void OnExplosion()
	{
		CameraHelper.CameraShake(Camera.main, 0.3f, 0.3f, 0.3f);
		// Each effect slot is optional, and a null slot is simply skipped.
		if (m_fxDefinition.DestroyFx != null)
		{
			GameObjectPoolManager.Spawn(m_fxDefinition.DestroyFx, m_bonusTofu.transform.position, Quaternion.identity);
		}
		if (m_fxDefinition.SpecialDestroyFx != null)
		{
			GameObjectPoolManager.Spawn(m_fxDefinition.SpecialDestroyFx, m_bonusTofu.transform.position, Quaternion.identity);
		}
		switch (m_bonusTofu.CurrentBonusType)
		{
		case BonusType.Coins:
			if (m_fxDefinition.CoinFx != null)
			{
				// The coin effect sits 0.3 further along z and is turned 45 degrees about z.
				GameObject coinFx = GameObjectPoolManager.Spawn(m_fxDefinition.CoinFx, m_bonusTofu.transform.position + new Vector3(0f, 0f, 0.3f), Quaternion.Euler(0f, 0f, 45f));
				// Example: a bonus score of 120 gives ceil(24) = 24 particles, which falls in the
				// 11 to 30 band and plays the average sound; a score of 50 gives 10 particles and
				// the small sound.
				int particleCount = Mathf.CeilToInt(m_bonusTofu.Definition.BonusScoreValue / 5f);
				coinFx.GetComponent<ParticleSystem>().maxParticles = particleCount;
				if (particleCount <= 10)
				{
					AudioController.Play("Coin_Appear_Small");
				}
				else if (particleCount <= 30)
				{
					AudioController.Play("Coin_Appear_Average");
				}
				else
				{
					AudioController.Play("Coin_Appear_Huge");
				}
			}
			if (m_fxDefinition.SpecialImpactHitFx != null)
			{
				GameObjectPoolManager.Spawn(m_fxDefinition.SpecialImpactHitFx, m_bonusTofu.transform.position, Quaternion.identity);
			}
			break;
		case BonusType.Bomb:
			if (m_fxDefinition.ImpactSmashFx != null)
			{
				GameObjectPoolManager.Spawn(m_fxDefinition.ImpactSmashFx, m_bonusTofu.transform.position, Quaternion.identity);
			}
			break;
		case BonusType.Tofu:
			if (m_fxDefinition.ImpactKillContactFx != null)
			{
				GameObjectPoolManager.Spawn(m_fxDefinition.ImpactKillContactFx, m_bonusTofu.transform.position, Quaternion.identity);
			}
			break;
		}
	}
}

/*
 * Keeps a single, lazily created object that arms and fires a one-shot bomb. SetBombEnabled arms
 * it. When armed, TriggerBomb plays a sound, sends every mob and bonus tofu found under the game
 * handler's Instances into their explode states, raises OnBombTriggered and then disarms.
 * BonusTofuBehaviour reads BombEnabled to skip the bomb bonus while a bomb is armed.
 */
using System;
using UnityEngine;

public class BombController : MonoBehaviour
{
	private static BombController s_instance;
	private bool m_bombEnabled;

	public static BombController Instance
	{
		get
		{
			if (s_instance != null)
			{
				return s_instance;
			}

			// During application shutdown this returns null instead of building a new object, so
			// callers get null then.
			if (InitGame.ApplicationIsQuitting)
			{
				return null;
			}

			// On first access the object is created, registered with the game handler's instances
			// and kept across scene loads.
			s_instance = new GameObject("BombController").AddComponent<BombController>();
			s_instance.transform.position = Vector3.zero;
			GameManager.Instance.GameHandler.AddToInstances(s_instance.gameObject);
			DontDestroyOnLoad(s_instance.gameObject);
			return s_instance;
		}
	}

	public bool BombEnabled
	{
		get { return m_bombEnabled; }
		set { m_bombEnabled = value; }
	}

	public event Action OnBombEnabled;
	public event Action OnBombDisabled;
	public event Action OnBombTriggered;

	public void Poke()
	{
		
	}
	
	public void SetBombEnabled()
	{
		OnBombEnabled();
		BombEnabled = true;
	}

	public void SetBombDisabled()
	{
		if (OnBombDisabled != null)
		{
			OnBombDisabled();
		}
		BombEnabled = false;
	}

	public void TriggerBomb()
	{
		if (!BombEnabled)
		{
			return;
		}

		AudioController.Play("Dofus_Launch");
		ExplodeMobs();
		ExplodeBonus();
		if (OnBombTriggered != null)
		{
			OnBombTriggered();
		}
		// Disarming after the explosions makes a repeated call do nothing until SetBombEnabled
		// runs again.
		SetBombDisabled();
	}

	private static void ExplodeBonus()
	{
		var bonus = GameManager.Instance.GameHandler.Instances.GetComponentsInChildren<BonusTofuBehaviour>();

		foreach (var tofu in bonus)
			tofu.ChangeState(BonusTofuState.Explode);
	}

	private static void ExplodeMobs()
	{
		var mobs = GameManager.Instance.GameHandler.Instances.GetComponentsInChildren<MobBehaviour>();

		foreach (var mob in mobs)
		{
			// The flag is set before ChangeState, so it is already true when the explode state is
			// entered.
			mob.ExplodeByBomb = true;
			mob.ChangeState(MobState.Explode);
		}
	}
}

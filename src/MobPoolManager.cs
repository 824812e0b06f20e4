/*
 * Recycles mob GameObjects. KillMob deactivates a mob and pushes it on a stack. SpawnMob pops one
 * back, or instantiates the basic mob prefab when the stack is empty, then hands it the definition
 * taken from the requested template. Templates without a MobBehaviour are treated as wave
 * containers whose MobSpawner children are instantiated instead. InstantiateInitialMobs fills the
 * stack ahead of play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobPoolManager : MonoBehaviour
{
    private static MobPoolManager s_instance;

    [SerializeField]
    private GameObject m_basicMobPrefab;

    private Stack<GameObject> m_inactiveMobGameObjects = new Stack<GameObject>();

    public static MobPoolManager Instance
    {
        get
        {
            if (s_instance != null)
            {
                return s_instance;
            }

            if (InitGame.ApplicationIsQuitting)
            {
                return null;
            }

            // Uses an object already in the scene named MobPoolManager if one exists, otherwise
            // instantiates the prefab from Resources. Either way, it is kept across scene loads.
            GameObject go = GameObject.Find("MobPoolManager") ?? Instantiate(Resources.Load("Prefabs/Misc/MobPoolManager")) as GameObject;
            s_instance = go.GetComponent<MobPoolManager>();
            GameManager.Instance.GameHandler.AddToInstances(go);
            s_instance.transform.position = Vector3.zero;
            DontDestroyOnLoad(s_instance.gameObject);
            return s_instance;
        }
    }

    /// <summary>
    /// Each of the count mobs is instantiated from the basic prefab and pushed straight into the
    /// pool, so the first count spawns reuse them.
    /// </summary>
    public void InstantiateInitialMobs(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = InstantiateMob(m_basicMobPrefab, Vector3.zero);
            MobBehaviour mob = go.GetMob();

            MobFXDefinition mobFxDefinition = mob.Definition.FxDefinition;

            // Only for the first mob, each FX prefab of its definition is spawned and destroyed
            // once through GameObjectPoolManager. Every mob here comes from the same prefab, so
            // they share that definition's FX.
            if (i == 0)
            {
                // Carrega o material 
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.DestroyFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.SpecialDestroyFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.ImpactSmashFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.ImpactHitFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.SpecialImpactHitFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.ImpactKillContactFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.ComboStarFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.CoinFx, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.NormalTrail, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.SmashTrail, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.HotTrail, Vector3.zero, Quaternion.identity));
                GameObjectPoolManager.Destroy(GameObjectPoolManager.Spawn(mobFxDefinition.GameOverFx, Vector3.zero, Quaternion.identity));
            }

            KillMob(go);
        }
        // Forces one garbage collection after all mobs are created.
        GC.Collect();
    }

    private GameObject InstantiateMob(GameObject prefab, Vector3 spawnPos)
    {
        GameObject go = TaskManager.Instance.NewObject(prefab, spawnPos, Quaternion.identity);
        GameManager.Instance.GameHandler.AddToInstances(go, true);
        return go;
    }

    public void KillMob(GameObject gameObject)
    {
        Push(gameObject);
    }

    private void Push(GameObject gameObject)
    {
        gameObject.SetActive(false);
        m_inactiveMobGameObjects.Push(gameObject);
    }

    private GameObject Pop(Vector3 spawnPos)
    {
        // An empty stack yields null, which makes SpawnMob fall back to instantiating a new mob.
        if (m_inactiveMobGameObjects.Count == 0)
        {
            return null;
        }

        GameObject gameObject = m_inactiveMobGameObjects.Pop();

        // The reused object is activated at the spawn point with no rotation and
        // HasEnteredGameArea cleared, so FixedUpdate tracks it as a new mob. SpawnMob then calls
        // SetDefinition.
        gameObject.SetActive(true);
        gameObject.transform.position = spawnPos;
        gameObject.transform.rotation = Quaternion.identity;

        MobBehaviour mobBehaviour = gameObject.GetComponent<MobBehaviour>();
        mobBehaviour.HasEnteredGameArea = false;

        return gameObject;
    }

    public GameObject SpawnMob(GameObject go, Vector3 spawnPos)
    {
        if (go == null)
        {
            return null;
        }

        // Only the template's Definition is used. For a mob, the template itself is never
        // instantiated; a pooled or new basic prefab is reset with that definition.
        MobBehaviour mobBehaviour = go.GetComponent<MobBehaviour>();

        // For a template with no MobBehaviour, each MobSpawner on it or its children is
        // instantiated at spawnPos and registered. Null is returned because no single mob was
        // spawned.
        if (mobBehaviour == null) // INICIA OUTRA WAVE
        {
            MobSpawner[] mobSpawner = go.GetComponentsInChildren<MobSpawner>();

            if (mobSpawner.Length == 0)  // ERRO
            {
                // With no MobSpawner either, the template is instantiated as it is and returned.
                return InstantiateMob(go, spawnPos);
            }

            for (int i = 0; i < mobSpawner.Length; i++)
            {
                GameManager.Instance.GameHandler.AddToInstances(((MobSpawner)Instantiate(mobSpawner[i], spawnPos, Quaternion.identity)).gameObject, true);
            }
            return null;
        }

        // Cria ou recicla o prefab do mob
        GameObject mob = Pop(spawnPos) ?? InstantiateMob(m_basicMobPrefab, spawnPos);

        // Inicia a definição no mob.
        mob.GetComponent<MobBehaviour>().SetDefinition(mobBehaviour.Definition);
        return mob;
    }
}

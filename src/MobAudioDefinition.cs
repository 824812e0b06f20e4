/*
 * Asset holding the two sound keys that MobAudioView passes to AudioController.Play: one for a hit
 * and one for a death.
 */
using UnityEngine;

public class MobAudioDefinition : ScriptableObject
{
    [SerializeField]
    private string m_mobHitGen = "Mob_Hit_Gen";
    public string MobHitGen
    {
        get
        {
            return m_mobHitGen;
        }
    }

    [SerializeField]
    private string m_mobDieGen = "Mob_Die_Gen";
    public string MobDieGen
    {
        get
        {
            return m_mobDieGen;
        }
    }
}

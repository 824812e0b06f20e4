/*
 * Holds inspector-set values in one scene object that other code reads through a lazily built
 * singleton: tofu and bonus tofu definitions, throw-preview materials and tuning, effect prefabs,
 * the stage list and achievement thresholds. The Instance getter finds the object by name or loads
 * it from resources, then keeps it across scene loads. Most values are serialized fields with
 * read-only accessors; some, such as the borders, the hot zone limit and the achievement limits,
 * also have setters so code can change them at run time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalConstants : MonoBehaviour
{

	private static GlobalConstants instance;

	/// <summary>
	/// The lookup runs only while the cached reference is null in Unity's sense, which is also true
	/// after the object has been destroyed.
	/// </summary>
	public static GlobalConstants Instance {
		get {
			if( instance == null ) {
				// An object already in the scene with this exact name is used first, so the
				// resource prefab is loaded only when none exists.
				GameObject go = GameObject.Find( "GlobalConstants" );
				if( go == null ) { // If it still does not exist, then we instantiate it
                    go = GameObject.Instantiate( Resources.Load( "Prefabs/Misc/GlobalConstants" ) ) as GameObject;
                }

				// The found or created object must carry this component; otherwise instance stays
				// null and every later access searches again.
				instance = go.GetComponent<GlobalConstants>();
				// Keeping the object across scene loads lets the cached reference stay valid after
				// a scene change.
				DontDestroyOnLoad( go );
			}
			return instance;
		}
	}

	void Awake() {
		// Screen.width is in pixels, so RightBorder starts as a pixel count, not a world distance,
		// until some code assigns it.
		m_rightBorder = Screen.width;
	}

	#region Tofu constants
	[SerializeField]
	private TofuDefinition m_tofuDefinition;
	public TofuDefinition TofuDefinition {
		get {
			return this.m_tofuDefinition;
		}
	}

	#endregion

	#region Bonus Tofu constants
	[SerializeField]
	private GameObject m_bonusTofuPrefab;
	public GameObject BonusTofuPrefab {
		get {
			return this.m_bonusTofuPrefab;
		}
	}

	[SerializeField]
	private BonusTofuDefinition m_bonusTofuDefinition;
	public BonusTofuDefinition BonusTofuDefinition {
		get {
			return this.m_bonusTofuDefinition;
		}
	}
	#endregion

	[SerializeField]
	private float m_timeScale = 1;
	public float TimeScale {
		get {
			return this.m_timeScale;
		}
	}

	#region Preview

	[SerializeField]
	private Material m_throwPreviewMaterial;
	public Material ThrowPreviewMaterial {
		get {
			return this.m_throwPreviewMaterial;
		}
	}

	//Contact preview
	[SerializeField]
	private GameObject m_contactPreviewGo;
	public GameObject ContactPreviewGO {
		get {
			return this.m_contactPreviewGo;
		}
	}

	[SerializeField]
	private Material m_contactPreviewBounceMaterial;
	/// <summary>
	/// Returns the hit material even though the bounce field is declared just above; each accessor
	/// reads the field whose name matches it.
	/// </summary>
	public Material ContactPreviewHitMaterial {
		get {
			return this.m_contactPreviewHitMaterial;
		}
	}

	[SerializeField]
	private Material m_contactPreviewHitMaterial;
	public Material ContactPreviewBounceMaterial {
		get {
			return this.m_contactPreviewBounceMaterial;
		}
	}

	[SerializeField]
	private Material m_contactPreviewKillMaterial;
	public Material ContactPreviewKillMaterial {
		get {
			return this.m_contactPreviewKillMaterial;
		}
	}

	[SerializeField]
    private GameObject m_throwPreviewQuad;
    public GameObject ThrowPreviewQuad {
        get {
            return this.m_throwPreviewQuad;
        }
    }

	/// <summary>
	/// Defaults such as 20 here apply only to new components; values saved on the prefab or scene
	/// object override them.
	/// </summary>
	[SerializeField]
	private float m_throwMinAngle = 20;
	public float ThrowMinAngle {
		get {
			return this.m_throwMinAngle;
		}
	}

	/// <summary>
	/// Changes made through this setter stay on the persistent object and remain in effect after
	/// scene changes.
	/// </summary>
	[SerializeField]
	private float m_hotZoneLimit = 2;
	public float HotZoneLimit {
		get {
			return m_hotZoneLimit;
		}
		set {
			m_hotZoneLimit = value;
		}
	}
		
	[SerializeField]
	private float m_throwDeadzoneDistance = 1;
	public float ThrowDeadzoneDistance {
		get {
			return this.m_throwDeadzoneDistance;
		}
	}
		
	[SerializeField]
	private float m_throwPreviewMaxDistance = 25;
	public float ThrowPreviewMaxDistance {
		get {
			return this.m_throwPreviewMaxDistance;
		}
	}

	[SerializeField]
	private float m_throwPreviewTimeToReachMaxDistance = 1;
	/// <summary>
	/// Read-only, like the other preview values; only the hot zone limit among them can be changed
	/// in code.
	/// </summary>
	public float ThrowPreviewTimeToReachMaxDistance {
		get {
			return this.m_throwPreviewTimeToReachMaxDistance;
		}
	}

	[SerializeField]
    private AnimationCurve m_throwPreviewDistanceOverTime;
    public AnimationCurve ThrowPreviewDistanceOverTime {
        get {
            return this.m_throwPreviewDistanceOverTime;
        }
    }

	#endregion

	/// <summary>
	/// Set from the screen width when the component wakes. The left and top borders start at 0
	/// until something sets them.
	/// </summary>
	private float m_rightBorder;
	public float RightBorder {
		get {
			return m_rightBorder;
		}
		set {
			m_rightBorder = value;
		}
	}

	private float m_leftBorder;
	public float LeftBorder {
		get {
			return m_leftBorder;
		}
		set {
			m_leftBorder = value;
		}
	}

	private float m_topBorder;
	public float TopBorder {
		get {
			return m_topBorder;
		}
		set {
			m_topBorder = value;
		}
	}

	[SerializeField]
	private GameObject m_mobBounceFx;
	public GameObject MobBounceFx {
		get {
			return m_mobBounceFx;
		}
	}

	[SerializeField]
	private List<GameObject> m_avaliableStages;
	/// <summary>
	/// The getter hands out the list itself, so a caller that adds or removes stages changes the
	/// list every other reader sees.
	/// </summary>
	public List<GameObject> AvaliableStages {
		get {
			return m_avaliableStages;
		}
		set {
			m_avaliableStages = value;
		}
	}

    [SerializeField]
    private GameObject m_hotMobWarning;
    public GameObject HotMobWarning {
        get {
            return m_hotMobWarning;
        }
        set {
            m_hotMobWarning = value;
        }
    }

	[SerializeField]
	private GameObject m_dofusIntroAnimObject;
	public GameObject DofusIntroAnimObject {
		get {
			return this.m_dofusIntroAnimObject;
		}
		set {
			this.m_dofusIntroAnimObject = value;
		}
	}

	//AchievementManager
	[SerializeField]
	[Header("ACHIEVEMENTS")]
	private int m_scoreLimit01;
	/// <summary>
	/// Four tiers each of score, chain, enemy and total gold thresholds follow; each is a plain
	/// inspector int with a setter, and one left unset reads 0.
	/// </summary>
	public int ScoreLimit01 {
		get {
			return this.m_scoreLimit01;
		}
		set {
			this.m_scoreLimit01 = value;
		}
	}

	[SerializeField]
	private int m_scoreLimit02;
	public int ScoreLimit02 {
		get {
			return this.m_scoreLimit02;
		}
		set {
			this.m_scoreLimit02 = value;
		}
	}

	[SerializeField]
	private int m_scoreLimit03;
	public int ScoreLimit03 {
		get {
			return this.m_scoreLimit03;
		}
		set {
			this.m_scoreLimit03 = value;
		}
	}

	[SerializeField]
	private int m_scoreLimit04;
	public int ScoreLimit04 {
		get {
			return this.m_scoreLimit04;
		}
		set {
			this.m_scoreLimit04 = value;
		}
	}

	[SerializeField]
	private int m_chainLimit01;
	public int ChainLimit01 {
		get {
			return this.m_chainLimit01;
		}
		set {
			this.m_chainLimit01 = value;
		}
	}

	[SerializeField]
	private int m_chainLimit02;
	public int ChainLimit02 {
		get {
			return this.m_chainLimit02;
		}
		set {
			this.m_chainLimit02 = value;
		}
	}

	[SerializeField]
	private int m_chainLimit03;
	public int ChainLimit03 {
		get {
			return this.m_chainLimit03;
		}
		set {
			this.m_chainLimit03 = value;
		}
	}

	[SerializeField]
	private int m_chainLimit04;
	public int ChainLimit04 {
		get {
			return this.m_chainLimit04;
		}
		set {
			this.m_chainLimit04 = value;
		}
	}

	[SerializeField]
	private int m_enemyLimit01;
	public int EnemyLimit01 {
		get {
			return this.m_enemyLimit01;
		}
		set {
			this.m_enemyLimit01 = value;
		}
	}

	[SerializeField]
	private int m_enemyLimit02;
	public int EnemyLimit02 {
		get {
			return this.m_enemyLimit02;
		}
		set {
			this.m_enemyLimit02 = value;
		}
	}

	[SerializeField]
	private int m_enemyLimit03;
	public int EnemyLimit03 {
		get {
			return this.m_enemyLimit03;
		}
		set {
			this.m_enemyLimit03 = value;
		}
	}

	[SerializeField]
	private int m_enemyLimit04;
	public int EnemyLimit04 {
		get {
			return this.m_enemyLimit04;
		}
		set {
			this.m_enemyLimit04 = value;
		}
	}

	[SerializeField]
	private int m_totalGoldLimit01;
	public int TotalGoldLimit01 {
		get {
			return this.m_totalGoldLimit01;
		}
		set {
			this.m_totalGoldLimit01 = value;
		}
	}

	[SerializeField]
	private int m_totalGoldLimit02;
	public int TotalGoldLimit02 {
		get {
			return this.m_totalGoldLimit02;
		}
		set {
			this.m_totalGoldLimit02 = value;
		}
	}

	[SerializeField]
	private int m_totalGoldLimit03;
	public int TotalGoldLimit03 {
		get {
			return this.m_totalGoldLimit03;
		}
		set {
			this.m_totalGoldLimit03 = value;
		}
	}

	[SerializeField]
	private int m_totalGoldLimit04;
	public int TotalGoldLimit04 {
		get {
			return this.m_totalGoldLimit04;
		}
		set {
			this.m_totalGoldLimit04 = value;
		}
	}

	[SerializeField]
	private int m_finishedGoldLimit;
	/// <summary>
	/// The finished gold and tofu limits are single values with no tiers, set the same way as the
	/// thresholds above.
	/// </summary>
	public int FinishedGoldLimit {
		get {
			return this.m_finishedGoldLimit;
		}
		set {
			this.m_finishedGoldLimit = value;
		}
	}

	[SerializeField]
	private int m_finishedTofuLimit;
	public int FinishedTofuLimit {
		get {
			return this.m_finishedTofuLimit;
		}
		set {
			this.m_finishedTofuLimit = value;
		}
	}

	[SerializeField]
	private int m_spawnPointCount;
	/// <summary>
	/// The number of waves of the game, shown in the finished achievement's description.
	/// </summary>
	public int SpawnPointCount {
		get {
			return this.m_spawnPointCount;
		}
	}
}

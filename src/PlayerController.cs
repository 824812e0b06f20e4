/*
 * Turns single-finger touch input into aimed throws. A touch above the ground starts an aim at the
 * touched x on the ground line. The tofu group then signals that the slot is ready, further moves
 * set the throw direction, and lifting the finger fires AttackStart. Per-slot state lives in three
 * parallel arrays sized by InputManager.FingerCount, which the child ThrowPreviewGraphicView
 * objects read every frame by their Index. After an attack the slots shift down one place like a
 * queue, and the preview views are re-indexed to match.
 */
using System;
using UnityEngine;
using System.Linq;

public class PlayerController : MonoBehaviour
{
    private static PlayerController s_instance;

    public event Action<int, float> AimStart = (a, b) => { };
    public event Action<int, Vector2> AttackStart = (a, b) => { };

    #region Properties
    /// <summary>
    /// Lazily created: the first access builds a persistent GameObject carrying this component and
    /// registers it with the game handler. While the application is quitting, it returns null
    /// instead of creating one.
    /// </summary>
    public static PlayerController Instance
    {
        get
        {
            if (s_instance != null) return s_instance;

            if (InitGame.ApplicationIsQuitting)
                return null;

            var GO = new GameObject("PlayerController");
            s_instance = GO.AddComponent<PlayerController>();
            s_instance.transform.position = Vector3.zero;
            GameManager.Instance.GameHandler.AddToInstances(s_instance.gameObject, false, false);
            DontDestroyOnLoad(s_instance.gameObject);

            return s_instance;
        }
    }

    public Vector2[] ThrowStartPos { get { return m_throwStartPos; } }
    public Vector2[] ThrowDirection { get { return m_throwDirection; } }
    public bool[] ReadyToAttack { get { return m_readyToAttack; } }
    #endregion
    /// <summary>
    /// Throw origin per slot, set by AimingStart to the clamped touch x at ground height plus the
    /// tofu radius.
    /// </summary>
    Vector2[] m_throwStartPos = new Vector2[InputManager.FingerCount];
    /// <summary>
    /// Unit direction per slot, written by UpdateThrowDirection and read by StartAttack and by the
    /// preview views.
    /// </summary>
    Vector2[] m_throwDirection = new Vector2[InputManager.FingerCount];
    //stores the ready state for each "control" finger (aim)
    bool[] m_readyToAttack = new bool[InputManager.FingerCount];
    

    bool m_attackPreview;
    bool m_allowThrowPreviewGraphicView = true;
    GameObject[] m_throwPreviewGraphicViews = new GameObject[InputManager.FingerCount];
    Vector2 m_fingerPos;

    bool m_inputsActive;

    #region public methods

    /// <summary>
    /// Empty body; calling it through Instance still runs the lazy getter, which creates the
    /// controller if none exists.
    /// </summary>
    public void Poke() {}

    #endregion

    #region events

    void EventsHookUp()
    {
        TofuGroupManager.Instance.TofuReadyToAttack += OnTofuReadyToAttack;
    }
    #endregion

    #region inputs
    /// <summary>
    /// Returns early when the state is unchanged, so the InputManager handlers are never added
    /// twice. The field starts false, so the first call with true subscribes.
    /// </summary>
    public void ActivateInputs(bool inputsActive)
    {
        if (inputsActive == m_inputsActive)
            return;

        m_inputsActive = inputsActive;

        if (m_inputsActive)
            InputsHookUp();
        else
            InputsHookOff();
    }
    #endregion

    #region MonoBehaviour

    void InputsHookUp()
    {
        InputManager.Instance.TouchDown += OnTouchDown;
        InputManager.Instance.Touch += OnTouch;
        InputManager.Instance.TouchUp += OnTouchUp;
    }

    void InputsHookOff()
    {
        InputManager.Instance.TouchDown -= OnTouchDown;
        InputManager.Instance.Touch -= OnTouch;
        InputManager.Instance.TouchUp -= OnTouchUp;
    }

    void Start()
    {
        ActivateInputs(true);
        EventsHookUp();
        InitGraphicView();
    }

    void InitGraphicView()
    {
        if (!m_allowThrowPreviewGraphicView)
            return;

        // One preview view per slot, parented to this object and indexed by its slot.
        for (int i = 0; i < m_throwPreviewGraphicViews.Length; i++)
        {
            m_throwPreviewGraphicViews[i] = new GameObject("ThrowPreview " + i);
            m_throwPreviewGraphicViews[i].AddComponent<ThrowPreviewGraphicView>().Index = i;
            m_throwPreviewGraphicViews[i].transform.parent = transform;
        }
    }

    void Update()
    {
    }

    #endregion

    #region handling touch events

    public void OnTouchDown(int fingerNum, Vector2 worldPos, Vector2 screenPos)
    {
        //ignore pause button area
        if (GameManager.Instance.GameHandler != null && GameManager.Instance.GameHandler.PhaseHandler is GameplayPhaseHandler)
        {
            if (screenPos.x < 0.399f && screenPos.y > 0.914)
                return;
        }
        if (fingerNum != 0)
            return; //no multitouch
        if (worldPos.y < CollisionHelper.GroundY)
            return; //below the ground => no aiming
        AimingStart(fingerNum, worldPos, screenPos);
    }


    /// <summary>
    /// The start y ignores the touch height and rests the tofu on the ground; only the clamped x
    /// comes from the touch.
    /// </summary>
    void AimingStart(int fingerNum, Vector2 worldPos, Vector2 screenPos)
    {
        worldPos.x = CollisionHelper.ClampInBoundariesX(worldPos.x);
        //start from scratch, reset ready flag
        ReadyToAttack[fingerNum] = false;
        //and start a new "aim"
        ThrowStartPos[fingerNum] = new Vector2(worldPos.x, CollisionHelper.GroundY + GlobalConstants.Instance.TofuDefinition.Radius);
        // Listeners receive only the clamped x, not the touch height.
        AimStart(fingerNum, worldPos.x);
    }

    /// <summary>
    /// Raised by the tofu group manager. Apart from the shift in StartAttack, this is the only
    /// place a slot becomes ready, so moves before it keep restarting the aim.
    /// </summary>
    void OnTofuReadyToAttack(int fingerNum)
    {
        ReadyToAttack[fingerNum] = true;
    }


    public void OnTouch(int fingerNum, Vector2 worldPos, Vector2 screenPos)
    {
        if (fingerNum != 0)
            return; //no multitouch
        //no update if the finger is below the tofu
        if (worldPos.y < ThrowStartPos[fingerNum].y)
            return;
        worldPos.x = CollisionHelper.ClampInBoundariesX(worldPos.x);
        // Until the slot is ready, dragging re-aims at the new x instead of steering.
        if (!ReadyToAttack[fingerNum])
        {
            //new aim
            AimingStart(fingerNum, worldPos, screenPos);
            return;
        }
        UpdateThrowDirection(fingerNum, worldPos, screenPos);
    }

    void UpdateThrowDirection(int fingerNum, Vector2 worldPos, Vector2 screenPos)
    {
        ThrowDirection[fingerNum] = GetThrowDirection(fingerNum, worldPos, screenPos);
    }

    /// <summary>
    /// Keeps directions within ThrowMinAngle of horizontal. For example, if ThrowMinAngle were 15,
    /// an angle of 5 becomes 15 and 170 becomes 165, then is converted back to a vector. A finger
    /// inside the dead zone, or a zero result, gives straight up.
    /// </summary>
    Vector2 GetThrowDirection(int fingerNum, Vector2 worldPos, Vector2 screenPos)
    {
        if(IsFingerInDeadZone(fingerNum, worldPos))
        {
            return Vector2.up;
        }

        var direction = (worldPos - ThrowStartPos[fingerNum]).normalized;
        var throwAngle = direction.Vector2ToAngle();
        bool angleTooExtreme = ThrowAngleShouldBeClamped(throwAngle);
        if (angleTooExtreme)
        {
            throwAngle = GetClampedThrowAngle(throwAngle);
            // AngleToVector3 gives a Vector3 that is narrowed to Vector2 here, dropping z.
            direction = throwAngle.AngleToVector3();
        }

        return direction == Vector2.zero ? Vector2.up : direction;
    }

    bool IsFingerAboveTofu(int fingerNum, Vector2 fingerPos)
    {
        return fingerPos.y >= ThrowStartPos[fingerNum].y;
    }

    bool ThrowAngleShouldBeClamped(float throwAngle)
    {
        return throwAngle < GlobalConstants.Instance.ThrowMinAngle || throwAngle > (180 - GlobalConstants.Instance.ThrowMinAngle);
    }

    float GetClampedThrowAngle(float throwAngle)
    {
        return Mathf.Clamp(throwAngle, GlobalConstants.Instance.ThrowMinAngle, (180 - GlobalConstants.Instance.ThrowMinAngle));
    }

    bool IsFingerInDeadZone(int fingerNum, Vector2 fingerPos)
    {
        // Distance is measured in world units from the slot's throw origin.
        return Vector2.Distance(fingerPos, ThrowStartPos[fingerNum]) < GlobalConstants.Instance.ThrowDeadzoneDistance;
    }
    


    //full manual attack
    public void OnTouchUp(int fingerNum, Vector2 worldPos, Vector2 screenPos)
    {
        // Fires on release whatever the finger position; StartAttack does nothing unless the slot
        // is ready.
        StartAttack(fingerNum);
    }

    //all attacks have been selected, attack order given by fingerNum
    public void StartAttacks()
    {
        // StartAttack accepts only index 0, so only the first iteration can fire an attack.
        for (int i = 0; i < m_readyToAttack.Length; i++)
        {
            StartAttack(i);
        }
    }

    /// <summary>
    /// After firing, later slots move down one index, and the fired slot's view is reused as the
    /// last slot. With three slots and fingerNum 0, views 1 and 2 get indices 0 and 1, and view 0
    /// gets index 2. Slot data 1 and 2 move to 0 and 1, and slot 2 is marked not ready.
    /// </summary>
    void StartAttack(int fingerNum)
    {
        if (fingerNum != 0)
            return;
        if (!ReadyToAttack[fingerNum])
            return;

        ReadyToAttack[fingerNum] = false;
        // Ready is cleared before AttackStart is raised, so listeners already see the slot as not
        // ready.
        AttackStart(fingerNum, ThrowDirection[fingerNum]);

        if (m_allowThrowPreviewGraphicView)
        {
            for (int i = fingerNum + 1; i < m_throwPreviewGraphicViews.Length; i++)
            {
                m_throwPreviewGraphicViews[i].GetComponent<ThrowPreviewGraphicView>().Index = i - 1;
                ReadyToAttack[i - 1] = ReadyToAttack[i];
                ThrowStartPos[i - 1] = ThrowStartPos[i];
                ThrowDirection[i - 1] = ThrowDirection[i];
            }
            m_throwPreviewGraphicViews[fingerNum].GetComponent<ThrowPreviewGraphicView>().Index = m_throwPreviewGraphicViews.Length - 1;
        }
        // Runs even when previews are disabled, so the vacated last slot never stays ready.
        ReadyToAttack[(m_throwPreviewGraphicViews.Length - 1)] = false;
    }
    #endregion
}

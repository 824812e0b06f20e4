/*
 * Draws the predicted throw path for one PlayerController slot, chosen by Index: up to three line
 * quads following wall and ceiling bounces, each ending in a particle marker that shows what the
 * throw will touch. While the slot is ready and the phase is gameplay, tutorial or countdown,
 * Update rebuilds the path every frame. GetThrowPreviewContactPoints traces contact points from
 * the slot's start and direction. UpdateThrowPreviewQuads then lays quads along them, up to a
 * length that grows with time since the slot became ready. Ready and attack events from other
 * components reset the growth timer or hide everything.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ThrowPreviewGraphicView : MonoBehaviour
{
    /// <summary>
    /// Caps both the number of traced segments and the number of quads and contact markers built
    /// per view.
    /// </summary>
    const int m_quadsPerFinger = 3;
    int m_index;
    
    /// <summary>
    /// Seconds since this slot last became ready; this drives the growing preview length.
    /// </summary>
    float m_previewDuration;
    int m_lastContactPreviewCount;
    /// <summary>
    /// Segment indexes where the trace hit a mob, the ceiling or the floating zone, or -1 when it
    /// did not; these are reset on each trace.
    /// </summary>
    int m_contactMobTouchedIndex;
    int m_contactCeilingTouchedIndex;
    int m_contactFloatingZoneTouchedIndex;
    /// <summary>
    /// Markers shown by the most recent UpdateThrowPreviewQuads call and by an earlier one,
    /// compared in ThrowPreview to hide markers no longer needed.
    /// </summary>
    int m_contactPreviewGOsActiveCount;
    int m_previousContactPreviewGOsActiveCount;

    enum ContactMobType { Hit, Shield, Kill};
    ContactMobType m_contactMobType;

    GameObject[] m_throwPreviewQuads = new GameObject[m_quadsPerFinger];
    MeshRenderer[] m_meshRenderers = new MeshRenderer[m_quadsPerFinger];
    GameObject[] m_contactPreviewGOs = new GameObject[m_quadsPerFinger];
    ParticleSystemRenderer[] m_contactPreviewGOsPartRenderer = new ParticleSystemRenderer[m_quadsPerFinger];
    ParticleSystem[] m_contactPreviewGOsPartSystem = new ParticleSystem[m_quadsPerFinger];
    readonly List<Vector2> m_contactPoints = new List<Vector2>();
    /// <summary>
    /// A buffer of length one, so UpdateParticlesRotation reads and rewrites at most one particle
    /// per marker.
    /// </summary>
    ParticleSystem.Particle[] m_particles = new ParticleSystem.Particle[1];

    public int Index
    {
        get { return m_index; }
        set { m_index = value; }
    }


    #region MonoBehaviour
    /// <summary>
    /// Objects are built before the event hooks are added, so the handlers in this class never
    /// touch unfilled arrays.
    /// </summary>
    void Start()
    {
        InstantiateThrowPreviewQuads();
        DeactivateThrowPreviewQuads();
        DeactivateContactPreviews();
        EventsHookUp();
    }
    
    void InstantiateThrowPreviewQuads()
    {
        for (int i = 0; i < m_throwPreviewQuads.Length; i++)
        {
            // Each quad gets a matching contact marker, and the renderer and particle components
            // are cached per index for the per-frame updates.
            m_throwPreviewQuads[i] = Instantiate(GlobalConstants.Instance.ThrowPreviewQuad);
            m_throwPreviewQuads[i].transform.parent = transform;
            m_meshRenderers[i] = m_throwPreviewQuads[i].GetComponent<MeshRenderer>();
            m_contactPreviewGOs[i] = Instantiate(GlobalConstants.Instance.ContactPreviewGO);
            m_contactPreviewGOs[i].transform.parent = transform;
            m_contactPreviewGOsPartSystem[i] = m_contactPreviewGOs[i].GetComponent<ParticleSystem>();
            m_contactPreviewGOsPartRenderer[i] = m_contactPreviewGOs[i].GetComponent<ParticleSystemRenderer>();
        }
    }

    void DeactivateContactPreviews()
    {
        for (int i = 0; i < m_throwPreviewQuads.Length; i++)
        {
            m_contactPreviewGOs[i].SetActive(false);
        }
    }

    void DeactivateThrowPreviewQuads()
    {
        for (int i = 0; i < m_throwPreviewQuads.Length; i++)
        {
            m_throwPreviewQuads[i].SetActive(false);
        }
    }
    #endregion

    #region events

    void EventsHookUp()
    {
        GameManager.Instance.GameHandler.OnPhaseStart += OnPhaseStart;
        TofuGroupManager.Instance.TofuReadyToAttack += OnTofuReadyToAttack;
        PlayerController.Instance.AttackStart += OnAttackStart;
    }

    void OnPhaseStart(LoopPhaseType phasetype)
    {
        if (phasetype == LoopPhaseType.GameOver)
        {
            DeactivateThrowPreviewQuads();
            DeactivateContactPreviews();
        }
    }

    /// <summary>
    /// PlayerController.Instance returns null while quitting instead of creating a controller, so
    /// the checks avoid both a null access and a fresh controller during shutdown.
    /// </summary>
    void EventsHookOff()
    {
        if (GameManager.Instance != null)
            GameManager.Instance.GameHandler.OnPhaseStart -= OnPhaseStart;
        if (TofuGroupManager.Instance != null)
            TofuGroupManager.Instance.TofuReadyToAttack -= OnTofuReadyToAttack;
        if (PlayerController.Instance != null)
            PlayerController.Instance.AttackStart -= OnAttackStart;
    }
    #endregion

    #region ThrowPreview

    void Update()
    {
        // Reads the slot by m_index, which StartAttack rewrites as slots shift.
        if (!PlayerController.Instance.ReadyToAttack[m_index])
            return;
        if (!PhaseCondition())
            return;

        // All quads are hidden first so that segments unused this frame stay off;
        // UpdateThrowPreviewQuads re-enables the ones it places.
        DeactivateThrowPreviewQuads();
        ThrowPreview();
    }

    bool PhaseCondition()
    {
        return GameManager.Instance.GameHandler.PhaseHandler is GameplayPhaseHandler ||
                GameManager.Instance.GameHandler.PhaseHandler is TutorialPhaseHandler ||
                GameManager.Instance.GameHandler.PhaseHandler is CountDownPhaseHandler;
    }

    void ThrowPreview()
    {
        m_previewDuration += Time.deltaTime;

        //calculate the list of all contact positions
        GetThrowPreviewContactPoints();

        // This frame's marker count is only computed later, in UpdateThrowPreviewQuads, so the
        // comparison uses counts from earlier frames.
        if (m_previousContactPreviewGOsActiveCount > m_contactPreviewGOsActiveCount)
        {
            //remove any unused contact preview
            for (int i = m_contactPreviewGOsActiveCount; i <= m_contactPreviewGOs.Length - 1; i++)
                m_contactPreviewGOs[i].SetActive(false);
        }
        m_previousContactPreviewGOsActiveCount = m_contactPreviewGOsActiveCount;

        if (m_contactPoints.Count > 1)
            UpdateThrowPreviewQuads();
        // The list is rebuilt from scratch each frame, starting again with the throw origin.
        m_contactPoints.Clear();
    }

    /// <summary>
    /// Traces the path as a list of points, one per segment end. Each step first casts a tofu-sized
    /// circle toward mobs. Failing that, it tries a wall bounce, which flips x, then a ceiling
    /// bounce, which flips y. Otherwise the end point counts as reaching the floating zone, and the
    /// trace ends. The trace also stops after three segments, on a mob hit, or once the path heads
    /// down and reaches the floating height.
    /// </summary>
    void GetThrowPreviewContactPoints()
    {
        m_contactPoints.Add(PlayerController.Instance.ThrowStartPos[m_index]);
        Vector2 throwDirection = PlayerController.Instance.ThrowDirection[m_index];
        m_contactMobTouchedIndex = -1;
        m_contactCeilingTouchedIndex = -1;
        m_contactFloatingZoneTouchedIndex = -1;

        Vector2 newContactPos;

        int contactCount = 0;
        do
        {
            var mobRaycast = GetMobRaycast(m_contactPoints[contactCount], throwDirection);
            var mobTouched = mobRaycast.collider != null;
            if (mobTouched)
            {
                MobBehaviour mob = mobRaycast.transform.GetComponentInParent<MobBehaviour>();
                // The type is judged from the angle of the reversed throw direction. A true
                // IsHitContact gives Kill or Shield, depending on the mob's HitContactBehaviour;
                // otherwise the type is Hit.
                if (mob != null && mob.MobStateManager.MoveState.IsHitContact(null, (-throwDirection).Vector2ToAngle()))
                    m_contactMobType = mob.Definition.HitContactBehaviour == HitContactBehaviour.Kill ? ContactMobType.Kill : ContactMobType.Shield;
                else
                    m_contactMobType = ContactMobType.Hit;
                m_contactPoints.Add(mobRaycast.point);
                // The mob hit is recorded with the index of the segment it ends, and the trace
                // stops there without adding another point.
                m_contactMobTouchedIndex = contactCount;
                break;
            }
            else if (WallBounceCondition(m_contactPoints[contactCount], throwDirection, out newContactPos))
            {
                throwDirection.x *= -1;
            }
            else if (CeilingBounceCondition(m_contactPoints[contactCount], throwDirection, out newContactPos))
            {
                throwDirection.y *= -1;
                m_contactCeilingTouchedIndex = contactCount;
            }
            else
            {
                // Here newContactPos holds the end point written through CeilingBounceCondition's
                // out parameter, since both conditions must assign it.
                m_contactFloatingZoneTouchedIndex = contactCount;
            }
            m_contactPoints.Add(newContactPos);
            contactCount++;
            // A downward path at or below the floating height ends the trace, even before three
            // segments.
            if (throwDirection.y <= 0 && newContactPos.y <= CollisionHelper.TofuFloatingY)
                break;
        } while (contactCount < m_quadsPerFinger && m_contactFloatingZoneTouchedIndex == -1);
    }

    void UpdateThrowPreviewQuads()
    {
        // The allowed length grows over time. For example, with 0.5 s to reach the maximum, after
        // 0.25 s normalizedTime is 0.5; if the curve gives 0.8 there and the maximum is 10, the
        // preview reaches 8 units.
        float normalizedTime = Mathf.Clamp01(m_previewDuration / GlobalConstants.Instance.ThrowPreviewTimeToReachMaxDistance);
        float maxPreviewDistance = GlobalConstants.Instance.ThrowPreviewMaxDistance * GlobalConstants.Instance.ThrowPreviewDistanceOverTime.Evaluate(normalizedTime);

        float accumulatedDistance = 0;

        // At most one quad per segment, and never more than the three quads built.
        int contactPointsLength = Mathf.Min(m_contactPoints.Count - 1, m_throwPreviewQuads.Count());

        m_contactPreviewGOsActiveCount = 0;

        for (int a = 0; a < contactPointsLength; a++)
        {
            Vector2 endPoint = m_contactPoints[a + 1];
            Vector2 dirNorm = (endPoint - m_contactPoints[a]).normalized;

            // The first segment is pulled 0.5 units away from the throw origin along its
            // direction. This rewrites the stored point, which is discarded at the end of the
            // frame.
            if (a == 0)
                m_contactPoints[a] = m_contactPoints[a] + dirNorm * 0.5f;

            float distance = Vector2.Distance(m_contactPoints[a], endPoint);
            // Truncation example: with 6 units already drawn, a 4-unit segment and a limit of 8,
            // this segment is cut to 2 units. It becomes the last quad drawn and gets no contact
            // marker.
            bool lastPreviewQuad = (accumulatedDistance + distance > maxPreviewDistance);
            if (lastPreviewQuad)
            {
                distance = maxPreviewDistance - accumulatedDistance;
                endPoint = m_contactPoints[a] + dirNorm * distance;
            }
            
            float angle = dirNorm.Vector2ToAngle();

            m_throwPreviewQuads[a].SetActive(true);
            // The quad is centred between its ends, turned to the segment angle about Z and
            // stretched to the segment length on X. Texture tiling scales with length, so the
            // pattern density stays the same.
            m_throwPreviewQuads[a].transform.position = Vector3.Lerp(endPoint, m_contactPoints[a], 0.5f);
            m_throwPreviewQuads[a].transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            m_throwPreviewQuads[a].transform.localScale = m_throwPreviewQuads[a].transform.localScale.SetX( distance);
            m_meshRenderers[a].material.mainTextureScale = new Vector2(distance * 1.5f, 1);

            if (lastPreviewQuad)
                break;

            //sets all the contact preview
            if(m_contactFloatingZoneTouchedIndex == -1 || a < m_contactFloatingZoneTouchedIndex)
            {
                //as long as there is no floating sone before us, we can add this contact preview
                m_contactPreviewGOsActiveCount++;
                // These are counted in m_contactPreviewGOsActiveCount, which ThrowPreview uses on
                // later frames to switch off markers beyond it.
                m_contactPreviewGOs[a].SetActive(true);
                m_contactPreviewGOsPartSystem[a].startRotation = -90;
                // The bounce material is the default; mob hit and kill markers replace it below.
                m_contactPreviewGOsPartRenderer[a].material = GlobalConstants.Instance.ContactPreviewBounceMaterial;

                if (a == m_contactMobTouchedIndex)
                {
                    // Mob markers sit at the hit point. Hit and shield markers face against the
                    // segment angle, while kill markers stay unrotated.
                    m_contactPreviewGOs[a].transform.position = endPoint;
                    switch (m_contactMobType)
                    {
                        case ContactMobType.Hit:
                            UpdateParticlesRotation(a, -angle);
                            m_contactPreviewGOsPartRenderer[a].material = GlobalConstants.Instance.ContactPreviewHitMaterial;
                            break;
                        case ContactMobType.Shield:
                            UpdateParticlesRotation(a, -angle);
                            break;
                        case ContactMobType.Kill:
                            UpdateParticlesRotation(a, 0);
                            m_contactPreviewGOsPartRenderer[a].material = GlobalConstants.Instance.ContactPreviewKillMaterial;
                            break;
                    }
                }
                else
                {
                    // Wall and ceiling markers are snapped to a screen border in screen space,
                    // then converted back to world space. A ceiling contact takes precedence over
                    // the horizontal direction.
                    Vector3 point = Camera.main.WorldToScreenPoint(endPoint);
                    if (a == m_contactCeilingTouchedIndex)
                    {
                        point.y = GlobalConstants.Instance.TopBorder;
                        UpdateParticlesRotation(a, -90);
                    }
                    else if (dirNorm.x < 0)
                    {
                        point.x = GlobalConstants.Instance.LeftBorder;
                        UpdateParticlesRotation(a, 180);
                    }
                    else
                    {
                        point.x = GlobalConstants.Instance.RightBorder;
                        UpdateParticlesRotation(a, 0);
                    }
                    m_contactPreviewGOs[a].transform.position = Camera.main.ScreenToWorldPoint(point);
                }
            }
            accumulatedDistance += distance;
        }
    }

    /// <summary>
    /// startRotation is set in radians while live particles take degrees, matching Unity's units
    /// for each, so new and existing particles share one orientation.
    /// </summary>
    void UpdateParticlesRotation(int j, float angle)
    {
        //fetch all particles , update their rotation and re apply it
        m_contactPreviewGOsPartSystem[j].startRotation = Mathf.Deg2Rad * angle;
        int count = m_contactPreviewGOsPartSystem[j].GetParticles(m_particles);
        for (int i = 0; i < count; i++)
            m_particles[i].rotation = angle;
        m_contactPreviewGOsPartSystem[j].SetParticles(m_particles, count);
    }

    RaycastHit2D GetMobRaycast(Vector2 origin, Vector2 direction)
    {
        // Casts a circle of the tofu's radius up to 10 units against the Mob and BonusTofu layers,
        // so a bonus tofu also ends the trace as a mob contact.
        return Physics2D.CircleCast(origin, GlobalConstants.Instance.TofuDefinition.Radius, direction, 10, (1 << Layers.Mob) | (1 << Layers.BonusTofu));
    }

    //do we bounce left-right on a wall
    bool WallBounceCondition(Vector2 throwStartPos, Vector2 throwDirection, out Vector2 throwEndPos)
    {
        // A wall projection counts only below the ceiling and, when moving down, only above the
        // floating height; otherwise the ceiling or floating-zone case applies.
        return (CollisionHelper.GetWallProjection(throwStartPos, throwDirection, out throwEndPos, false) &&
                throwEndPos.y < CollisionHelper.CeilingY &&
                (throwDirection.y > 0 || throwEndPos.y > CollisionHelper.TofuFloatingY));
    }

    //do we bounce on the ceiling
    bool CeilingBounceCondition(Vector2 throwStartPos, Vector2 throwDirection, out Vector2 throwEndPos)
    {
        return CollisionHelper.GetCeilingProjection(throwStartPos, throwDirection, out throwEndPos);
    }
    #endregion

    #region events

    void OnTofuReadyToAttack(int fingerNum)
    {
        if (fingerNum != Index)
            return;
        InitThrowPreview();
    }

    void InitThrowPreview()
    {
        // Each time the slot becomes ready, the preview restarts from zero length.
        m_previewDuration = 0;
    }
    #endregion

    void OnAttackStart(int fingerNum, Vector2 throwDirection)
    {
        if (fingerNum != Index)
            return;
        // Only the view matching the attacking slot hides. AttackStart is raised before
        // StartAttack re-indexes the views, so Index still matches here.
        ExitThrowPreview();
    }
    
    void ExitThrowPreview()
    {
        DeactivateThrowPreviewQuads();
        DeactivateContactPreviews();
    }

    void OnDestroy()
    {
        // Unsubscribes so that the managers' events stop calling this destroyed view.
        EventsHookOff();
    }
}

/*
 * Controls one collectable dropped into the world. Jump sets its layer and amount label, hops it
 * out with two DOTween jumps and starts an auto-collect countdown. Collect runs on a tap or when
 * that countdown ends. It stops the jump, moves the object into the UI camera's space and starts
 * Fly. Fly steers the object toward FlyTargetTransform on a curved path, fades it near the end,
 * reports it to the reward manager and destroys it once its particles are gone. isAlreadyCollected
 * makes any later Collect call do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ViewLocationCollectable : MonoBehaviour, IPointerDownHandler
{
    private Transform m_FlyTargetTransform;

    [SerializeField]
    private int m_Amount;

    [SerializeField]
    private eCollectables m_CollectableType;

    [SerializeField]
    private TextMesh m_AmountText;

    [SerializeField]
    private Sprite m_Sprite;

    private Collider m_Collider;

    [SerializeField]
    private ParticleSystem m_Particles;

    private ViewShadow m_Shadow;

    /// <summary>
    /// Seconds after Jump before WaitingToCollect collects the item by itself.
    /// </summary>
    [SerializeField]
    private float m_TimeToAutocollect = 20;

    [SerializeField]
    private float m_JumpTime = 1f;

    /// <summary>
    /// Distance in world units that Fly moves toward the target on each physics tick.
    /// </summary>
    [SerializeField]
    private float m_FlySpeed = 0.3f;

    /// <summary>
    /// When true, Fly keeps the current z instead of snapping to the target's depth; OnEnable
    /// resets it to false.
    /// </summary>
    public bool fixateOZPosition = false;

    private bool m_OnFly;
    
    private bool isAlreadyCollected = false;
    /// <summary>
    /// Sorting order that OnEnable gives the amount text's mesh renderer.
    /// </summary>
    private int collectableOrderInLayer = 1000;

    private float m_FlyCurveHeight = 0.15f;

    public int Amount
    {
        get { return m_Amount; }
        set { m_Amount = value; }
    }

    public Transform FlyTargetTransform
    {
        get { return m_FlyTargetTransform; }
        set { m_FlyTargetTransform = value; }
    }

    public eCollectables CollectableType
    {
        get { return m_CollectableType; }
        set { m_CollectableType = value; }
    }

    /// <summary>
    /// Looks up the collider on first use if none was assigned.
    /// </summary>
    public Collider Collider
    {
        get
        {
            if (m_Collider == null)
            {
                m_Collider = gameObject.GetComponent<Collider>();
            }
            return m_Collider;
        }
        set { m_Collider = value; }
    }

    /// <summary>
    /// Builds the landing offset: randomY moves along forward, randomZ × randomX moves sideways,
    /// and jumpEndPointOffset moves up. In UI mode the sideways shift lands between -10 and -3 and
    /// the forward shift is -1. In the world, forward lands between -0.2625 and -0.075 and sideways
    /// between -0.6 and 0.6.
    /// </summary>
    private Vector3 GetJumpPosition(bool ui, float jumpEndPointOffset = 0)
    {
        float randomX, randomY, randomZ;
        if (ui)
        {
            randomX = 10f;
            randomY = -1f;
            randomZ = UnityEngine.Random.Range(-0.3f, -1f);
        }
        else
        {
            randomX = 0.6f;
            randomY = UnityEngine.Random.Range(-0.1f, -0.35f) * 0.75f;
            randomZ = UnityEngine.Random.Range(-1f, 1f);
        }

        var offset = Vector3.forward * randomY + Vector3.right * randomZ * randomX + Vector3.up * jumpEndPointOffset;


        return offset;
    }

    public void Jump(CollectableSpawnParameters spawnParameters)
    {
        if (spawnParameters.IsUIJump)
        {
            SetLayer(LayerMask.NameToLayer("UI"));
        }
        else
        {
            SetLayer(LayerMask.NameToLayer("Default"));
        }

        // Treats m_Amount as minutes. 125 becomes "2", the hour label, a space, then "5" and the
        // minute label; 60 becomes just "1" with the hour label; 0 leaves the text empty.
        if (m_AmountText != null)
        {
            m_AmountText.text = string.Empty;

            if (m_Amount / 60 > 0)
                m_AmountText.text += m_Amount / 60 + WrapperUILocalization.Instance.GetLabelTimerHour();

            // The space is added only when both an hour part and a minute part are shown.
            if (m_Amount / 60 > 0 && m_Amount % 60 > 0)
                m_AmountText.text += ' ';

            if (m_Amount % 60 > 0)
                m_AmountText.text += (m_Amount % 60) + WrapperUILocalization.Instance.GetLabelTimerMinute();
        }

        Vector3 offset = GetJumpPosition(spawnParameters.IsUIJump,  spawnParameters.EndPointHeightOffset);

        // The auto-collect countdown runs alongside the jump; the StopAllCoroutines call in
        // Collect cancels it.
        StartCoroutine(WaitingToCollect());
        float jumpPower = UnityEngine.Random.Range(0.4f, 0.6f);
        float jumpDuration = m_JumpTime;

        if (spawnParameters.IsUIJump)
        {
            jumpPower = 1;
        }

        SetShadow(!spawnParameters.IsUIJump);
        WrapperUISound.Instance.PlaySound_FlyOutCollectable();

        m_OnFly = true;

        m_Particles.Play();

        // The first jump covers the full offset, then a rebound covers 30% of the offset, power
        // and duration. Particles stop at the end only if Collect has not already cleared m_OnFly.
        transform.DOJump(transform.position + offset, jumpPower , 1, jumpDuration)
            .OnComplete(() =>
            {
                transform.DOJump(transform.position + offset * 0.3f, jumpPower * 0.3f, 1, jumpDuration * 0.3f)
                    .OnComplete(() =>
                    { 
                        if (m_OnFly)
                        {
                            m_OnFly = false;
                            m_Particles.Stop();
                        }
                    });
            });

        // Starting from unit scale, halving gives (0.5,0.5,0.5). Its magnitude, 0.866, doubled
        // makes the tween grow the object to a uniform 1.73 over half the jump time.
        transform.localScale = transform.localScale * 0.5f;
        transform.DOScale(transform.localScale.magnitude * 2f, jumpDuration/2f);
    }

    public void SetShadow(bool enable)
    {
        if (m_Shadow == null)
            m_Shadow = GetComponent<ViewShadow>();
        if (m_Shadow != null)
            m_Shadow.SetShadow(enable);
        else
            Debug.LogWarning("There is no ViewShadow attached!");
    }

    private IEnumerator WaitingToCollect()
    {
        yield return new WaitForSeconds(m_TimeToAutocollect);
        Collect();
    }

    void OnDisable()
    {
    }
    
    /// <summary>
    /// Pooled or fresh, each enable resets the scale and the z-lock and puts the amount text in
    /// front through its sorting order.
    /// </summary>
    void OnEnable()
    {
        transform.localScale = Vector3.one;
        fixateOZPosition = false; 
        if ( m_AmountText != null )
        {
            MeshRenderer meshRenderer = m_AmountText.gameObject.GetComponent<MeshRenderer>();
            meshRenderer.sortingOrder = collectableOrderInLayer;
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Return scale for Scene object according to screen Canvas UI
    /// </summary>
    private float CalcScreenScale(Camera camera)
    {
        Rect viewPort = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
        // Measures the depth along the camera's forward axis, so sideways position does not count.
        // A start 10 units deep and a target 20 units deep give frustum widths in the ratio 2,
        // which is the value returned.
        float distanceToStart = Vector3.Project(transform.position - camera.transform.position, camera.transform.forward).magnitude;
        float distanceToEnd = Vector3.Project(m_FlyTargetTransform.position - camera.transform.position, camera.transform.forward).magnitude;

        Vector3[] is_corners = new Vector3[4];
        Vector3[] should_corners = new Vector3[4];
        camera.CalculateFrustumCorners(viewPort, distanceToStart, Camera.MonoOrStereoscopicEye.Mono, is_corners);
        camera.CalculateFrustumCorners(viewPort, distanceToEnd, Camera.MonoOrStereoscopicEye.Mono, should_corners);

        float is_worldSpaceUIWidth = Vector3.Distance(is_corners[0], is_corners[1]);

        float should_worldSpaceUIWidth = Vector3.Distance(should_corners[0], should_corners[1]);

        float should_uiCanvasWidthRelativeInIS = should_worldSpaceUIWidth / is_worldSpaceUIWidth;

        return should_uiCanvasWidthRelativeInIS;
    }

    private void MoveToUISpace(Camera camera)
    {
        // Projects the scene position to the screen with the main camera, then back into the world
        // with the UI camera, so the object stays where it appears on screen.
        Vector3 targetScreenPoint = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 targetUIPoint = camera.ScreenToWorldPoint(targetScreenPoint);
        // Placing the object 10 units toward the UI camera from the target's depth keeps it drawn
        // in front of the target.
        targetUIPoint.z = m_FlyTargetTransform.position.z - 10;
        transform.position = targetUIPoint;

        float distanceToStart = Vector3.Project(transform.position - Camera.main.transform.position, Camera.main.transform.forward).magnitude;
        Vector3[] is_corners = new Vector3[4];
        Camera.main.CalculateFrustumCorners(new Rect(0.0f, 0.0f, 1.0f, 1.0f), distanceToStart, Camera.MonoOrStereoscopicEye.Mono, is_corners);

        float worldUnitsInScene = Vector3.Distance(is_corners[0], is_corners[1]);
        float worldUnitsInUI = Vector3.Distance(camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f)), camera.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, 0.0f)));
        // This keeps the on-screen size: if the main camera sees 8 units across at the object's
        // depth and the UI camera sees 2, the scale becomes 0.25 of what it was.
        float uiScale = worldUnitsInUI / worldUnitsInScene;

        transform.localScale = transform.localScale * uiScale;

        SetLayer(LayerMask.NameToLayer("UI"));
    }

    private void FlyToUITargetInUISpace()
    {
        Camera camera = GameManager.Instance.LocatioinManager.GetCanvas.worldCamera;

        // An object already parented to the canvas is in UI space and is not converted again.
        if (transform.parent != GameManager.Instance.LocatioinManager.GetCanvas.transform)
        {
            MoveToUISpace(camera);
        }

        SetShadow(false);
        
        // Moving every sprite to the GUI sorting layer draws the flying item above the world.
        var renderers = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingLayerName = "GUI";
        }

        StartCoroutine(Fly(m_FlySpeed));
    }

    private IEnumerator Fly(float speed)
    {
        Vector3 planePosition = this.transform.position;
        // The object is flattened onto the target's depth so that the straight-line steps below
        // run in the UI plane.
        if (!fixateOZPosition)
        {
            planePosition.z = FlyTargetTransform.position.z;
        }
        this.transform.position = planePosition;
        WrapperUISound.Instance.PlaySound_FlyAwayCollectable();
        m_Particles.Play();

        // Waiting a frame lets the position and scale changes take effect before distances are
        // measured.
        yield return new WaitForEndOfFrame();

        float distanceToEnd = Vector3.Distance(m_FlyTargetTransform.position, transform.position);
        float initialDistanceToEnd = distanceToEnd;
        float distanceToEndNormalized = 1f;
        
        Camera camera = GameManager.Instance.LocatioinManager.GetCanvas.worldCamera;
        // The cross product of the direction to the target and the direction to the camera points
        // sideways across the path, which bends the flight into a curve; resource types bend to
        // the opposite side.
        Vector3 perpendicularVector = Vector3.Cross(FlyTargetTransform.position - transform.position, camera.transform.position - transform.position);
        if (m_CollectableType == eCollectables.resource_1 ||
            m_CollectableType == eCollectables.resource_2 ||
            m_CollectableType == eCollectables.resource_3 ||
            m_CollectableType == eCollectables.resource_4 ||
            m_CollectableType == eCollectables.resource_5)
        {
            perpendicularVector *= -1;
        }

        SpriteRenderer[] renderers = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

        Color currentColor = renderers[0].color;

        // Each physics tick moves speed toward the target and then half of speed along the
        // sideways direction, weighted by the remaining fraction, so the bend fades as the item
        // nears the target. The loop ends within two steps of the target.
        while (distanceToEnd > speed * 2)
        {
            distanceToEnd = Vector3.Distance(m_FlyTargetTransform.position, transform.position);

            transform.position = Vector3.MoveTowards(transform.position, m_FlyTargetTransform.position, speed);
            transform.position = Vector3.MoveTowards(transform.position, transform.position + perpendicularVector.normalized * distanceToEndNormalized, speed * 0.5f);

            distanceToEndNormalized = distanceToEnd / initialDistanceToEnd;

            // Over the last quarter of the path, alpha equals the remaining fraction divided by
            // 0.25, so at 0.125 left the item is half transparent.
            if (distanceToEndNormalized < 0.25f)
            {
                currentColor = renderers[0].color;
                currentColor.a = Mathf.InverseLerp(0, 0.25f, distanceToEndNormalized);
                SetColorToRenderers(renderers, currentColor);

                if (m_AmountText != null)
                {
                    currentColor = m_AmountText.color;
                    currentColor.a = Mathf.InverseLerp(0, 0.25f, distanceToEndNormalized);
                    m_AmountText.color = currentColor;
                }
            }
            yield return new WaitForFixedUpdate();
        }

        m_Particles.Stop();

        // The alpha is forced to zero because the loop can end before the last fade step reaches
        // it.
        currentColor.a = 0;
        SetColorToRenderers(renderers, currentColor);
        
        PlayPickSound();

        // The reward manager is told about the pickup before the particle wait, so the reward
        // counts even while the trail is still fading.
        GameManager.Instance.LocatioinManager.RewardManager.CollectablePicked(this);

        // wait for particles to fade out
        yield return new WaitWhile(() => m_Particles.particleCount > 0);

        Deactivate();

        currentColor.a = 1;
        SetColorToRenderers(renderers, currentColor);
    }

    private static void SetColorToRenderers(SpriteRenderer[] renderers, Color currentColor)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].color = currentColor;
        }
    }

    /// <summary>
    /// Picks a pickup sound by type; types not listed play no sound.
    /// </summary>
    private void PlayPickSound()
    {
        switch (m_CollectableType)
        {
            case eCollectables.booster_Hummer:
            case eCollectables.booster_ChangeItem:
            case eCollectables.booster_Combo_S_M:
            case eCollectables.booster_Combo_XXL:
            case eCollectables.booster_Combo_L_XXL:
                WrapperUISound.Instance.PlaySound_AddBooster();
                break;

            case eCollectables.hard:
                WrapperUISound.Instance.PlaySound_AddHardCurrency();
                break;

            case eCollectables.soft:
                WrapperUISound.Instance.PlaySound_AddSoftCurrency();
                break;

            case eCollectables.resource_1:
            case eCollectables.resource_2:
            case eCollectables.resource_3:
            case eCollectables.resource_4:
            case eCollectables.resource_5:
                WrapperUISound.Instance.PlaySound_AddResources();
                break;

        }
    }

    private void Deactivate()
    {
        SetLayer(LayerMask.NameToLayer("Default"));
        // The layer is reset before destruction, matching the Default layer a world jump uses.
        Destroy(gameObject);
    }

    /// <summary>
    /// Stops particles and every coroutine, including the auto-collect countdown, and disables the
    /// collider so a second tap does nothing. It shows a floating "+amount" only for items that
    /// have no amount text of their own, kills the transform's tweens so Fly alone moves the
    /// object, and then starts the flight.
    /// </summary>
    public virtual void Collect(bool ShowRewardCountMessage =  true)
    {
        if (isAlreadyCollected)
            return;

        if (m_OnFly)
        {
            m_Particles.Stop();
            m_OnFly = false;
        }

        base.StopAllCoroutines();

        Collider.enabled = false;

        if (m_AmountText == null && ShowRewardCountMessage && m_Amount > 0)
        {
            ViewRewardCountMessage.Show(base.transform.position, "+" + m_Amount.ToString(), m_Sprite);
        }

        DOTween.Kill(this.transform, false);

        FlyToUITargetInUISpace();

        isAlreadyCollected = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Collect(true);
    }


    /// <summary>
    /// Only direct children are moved to the layer; grandchildren keep their own layer.
    /// </summary>
    private void SetLayer(LayerMask layer)
    {
        gameObject.layer = layer;
        foreach (Transform childTransform in transform)
            childTransform.gameObject.layer = layer;
    }
}

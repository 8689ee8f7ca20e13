/*
 * Manages the location's timed rewards and the collectables that fly from the scene into UI
 * counters. CheckRewardsInDB reads stored reward records and keeps at most one active reward on
 * screen as a pooled ViewDelayedReward. It also holds one waiting record in m_PendingReward;
 * ActivatePendingReward promotes it when the current reward is removed or when nothing is active.
 * CreateCollectable spawns collectables, tracks them in m_CurrentCollectables and picks their UI
 * target. They are credited to Profile either one by one through CollectablePicked or all together
 * by CollectAllImmediate when the location hides.
 */
using DG.Tweening;
using Model;
using UnityEngine;

public class LocationRewardManager : MonoBehaviour
{
    /// <summary>
    /// Hard currency granted when a stored pending reward is of the hard-currency type; that reward
    /// becomes a collectable instead of a timed chest.
    /// </summary>
    public static readonly int MATCH3_HARD_CURRENCY_REWARD = 5;

    /// <summary>
    /// Anchor where timed rewards and hard-currency gifts spawn, and the point ZoomToDelayedReward
    /// centers the camera on.
    /// </summary>
    [SerializeField] private Transform m_DelayedRewardOrigin = null;
    /// <summary>
    /// UI transforms that flying collectables head toward; CreateCollectable picks one by
    /// collectable type.
    /// </summary>
    [SerializeField] private Transform m_UISoftCurrencyTarget = null;
    [SerializeField] private Transform m_UIHardCurrencyTarget = null;
    [SerializeField] private Transform m_UIResourcesCurrencyTarget = null;
    [SerializeField] private Transform m_UIBusterCurrencyTarget = null;
    [SerializeField] private Transform m_UILifeCurrencyTarget = null;

    /// <summary>
    /// Pooled prefabs for timed rewards, chosen by GetRewardPrefab from the reward type.
    /// </summary>
    [SerializeField] private GameObject m_DelayedReward_S_Prefab;
    [SerializeField] private GameObject m_DelayedReward_M_Prefab;
    [SerializeField] private GameObject m_DelayedReward_L_Prefab;
    [SerializeField] private GameObject m_DelayedReward_XL_Prefab;
    [SerializeField] private GameObject m_DelayedReward_XXL_Prefab;
    [SerializeField] private GameObject m_RewardHardCurrency_Prefab;

    /// <summary>
    /// Prefabs instantiated by CreateCollectable, chosen by GetCollectablePrefab from the
    /// collectable type.
    /// </summary>
    [SerializeField] private GameObject m_CollectableResource_1;
    [SerializeField] private GameObject m_CollectableResource_2;
    [SerializeField] private GameObject m_CollectableResource_3;
    [SerializeField] private GameObject m_CollectableResource_4;
    [SerializeField] private GameObject m_CollectableResource_5;
    [SerializeField] private GameObject m_CollectableCurrencySoft;
    [SerializeField] private GameObject m_CollectableCurrencyHard;
    [SerializeField] private GameObject m_CollectableBoosterChange;
    [SerializeField] private GameObject m_CollectableBoosterHummer;
    [SerializeField] private GameObject m_CollectableBoosterCombo_S;
    [SerializeField] private GameObject m_CollectableBoosterCombo_M;
    [SerializeField] private GameObject m_CollectableBoosterCombo_L;
    [SerializeField] private GameObject m_CollectableLifeUnlimited;

    /// <summary>
    /// View of the single active timed reward, or null. CheckRewardsInDB compares its ModelReward
    /// with the active record to decide whether to rebuild it.
    /// </summary>
    public ViewDelayedReward m_CurrentReward = null;
    /// <summary>
    /// Stored record waiting to become the active reward; ActivatePendingReward consumes and clears
    /// it.
    /// </summary>
    private DataRewardWithTime m_PendingReward = null;

    /// <summary>
    /// Handle of the delayed camera-return coroutine, kept so OnLocationHide can stop it.
    /// </summary>
    private Coroutine afterRewardRemovedCoroutine;

    /// <summary>
    /// Collectables spawned but not yet credited. CollectablePicked removes entries, so
    /// CollectAllImmediate does not credit those a second time.
    /// </summary>
    private System.Collections.Generic.List<ViewLocationCollectable> m_CurrentCollectables = new System.Collections.Generic.List<ViewLocationCollectable>();

    public Transform UISoftCurrencyTarget
    {
        get { return m_UISoftCurrencyTarget; }
        set { m_UISoftCurrencyTarget = value; }
    }

    public Transform UIHardCurrencyTarget
    {
        get { return m_UIHardCurrencyTarget; }
        set { m_UIHardCurrencyTarget = value; }
    }

    public Transform UIResourcesCurrencyTarget
    {
        get { return m_UIResourcesCurrencyTarget; }
        set { m_UIResourcesCurrencyTarget = value; }
    }

    public Transform UIBusterCurrencyTarget
    {
        get { return m_UIBusterCurrencyTarget; }
        set { m_UIBusterCurrencyTarget = value; }
    }

    public Transform UILifeCurrencyTarget
    {
        get { return m_UILifeCurrencyTarget; }
        set { m_UILifeCurrencyTarget = value; }
    }

    public Transform DelayedRewardOrigin
    {
        get { return m_DelayedRewardOrigin; }
        set { m_DelayedRewardOrigin = value; }
    }

    /// <summary>
    /// Reconciles the scene with the stored records. The last record with status activate becomes
    /// the current one, and the last record with any other status becomes the pending one; earlier
    /// records of each kind are ignored. A null or empty result leaves everything as it is.
    /// </summary>
    public void CheckRewardsInDB()
    {
        var rewardModels = RewardRequest.LoadAllDataRewardWithTime();

        if (rewardModels != null && rewardModels.Count > 0)
        {
            DataRewardWithTime currentRewardModel = null;
            DataRewardWithTime pendingRewardModel = null;

            for (int i = 0; i < rewardModels.Count; i++)
            {
                if (rewardModels[i].modelRewardWithTime.StatusReward == eStatusRewardWithTime.activate)
                {
                    currentRewardModel = rewardModels[i];
                }
                else
                {
                    pendingRewardModel = rewardModels[i];
                }
            }

            if (pendingRewardModel != null)
            {
                // A pending hard-currency reward is paid out at once. A collectable worth
                // MATCH3_HARD_CURRENCY_REWARD spawns half a unit above DelayedRewardOrigin at half
                // scale, and the record is deleted. Because pendingRewardModel is then cleared,
                // the activation step below does not run for it.
                if (pendingRewardModel.modelRewardWithTime.DelayedRewardType == eRewardTypeWithTime.eReward_hard_currency)
                {
                    var spawnParameters = new CollectableSpawnParameters()
                    {
                        InitialOffset = Vector3.up * 0.5f,
                        EndPointHeightOffset = -0.28f,
                        IsUIJump = false,
                        ScaleFactor = 0.5f,
                        Origin = DelayedRewardOrigin,
                        CollectableType = eCollectables.hard,
                        Amount = MATCH3_HARD_CURRENCY_REWARD
                    };

                    CreateCollectable(spawnParameters);

                    RewardRequest.DeleteRewardWithTime(pendingRewardModel.modelRewardWithTime);
                    pendingRewardModel = null;

                    WrapperUISound.Instance.PlaySound_HardCurrencyGiftCreate();
                }
                else
                {
                    m_PendingReward = pendingRewardModel;
                }
            }

            // The view is rebuilt only when it is missing or shows a different record; otherwise
            // the existing view keeps its state. With no active record, an old view is returned to
            // the pool and nothing replaces it.
            if (m_CurrentReward == null)
            {
                if (currentRewardModel != null)
                {
                    CreateDelayedReward(currentRewardModel, ViewDelayedReward.eRewardAnimationState.Idle);
                }
            }
            else if (m_CurrentReward.ModelReward != currentRewardModel)
            {
                SimplePool.Despawn(m_CurrentReward.gameObject);
                m_CurrentReward = null;

                if (currentRewardModel != null)
                {
                    CreateDelayedReward(currentRewardModel, ViewDelayedReward.eRewardAnimationState.Idle);
                }
            }

            // The waiting record drops in only when nothing is active, either in storage or in the
            // scene.
            if (pendingRewardModel != null && currentRewardModel == null && m_CurrentReward == null)
            {
                ActivatePendingReward();
            }
        }
    }

    /// <summary>
    /// Coroutine entry for location setup; the check runs synchronously and the coroutine ends
    /// after one frame.
    /// </summary>
    public System.Collections.IEnumerator OnLocationInitialize()
    {
        CheckRewardsInDB();

        yield return null;
    }

    /// <summary>
    /// The reward view is notified first, then the pending camera return is stopped. Last, every
    /// remaining collectable is paid into the profile and destroyed, so nothing still in flight is
    /// lost.
    /// </summary>
    public void OnLocationHide()
    {
        if (m_CurrentReward != null)
        {
            m_CurrentReward.OnLocationHide();
        }

        if (afterRewardRemovedCoroutine != null)
        {
            StopCoroutine(afterRewardRemovedCoroutine);
            afterRewardRemovedCoroutine = null;
        }

        CollectAllImmediate();
    }

    /// <summary>
    /// Starts the visual collect on each tracked collectable; this loop neither removes entries nor
    /// credits the profile itself.
    /// </summary>
    public void CollectAllVisual()
    {
        for (int i = 0; i < m_CurrentCollectables.Count; i++)
        {
            if (m_CurrentCollectables[i] != null)
            {
                m_CurrentCollectables[i].Collect(true);
            }
        }
    }

    /// <summary>
    /// Credits and destroys every tracked collectable without animation, then empties the list.
    /// </summary>
    public void CollectAllImmediate()
    {
        for (int i = 0; i < m_CurrentCollectables.Count; i++)
        {
            AddCollectableToProfile(m_CurrentCollectables[i].CollectableType, m_CurrentCollectables[i].Amount);
            Destroy(m_CurrentCollectables[i].gameObject);
        }

        m_CurrentCollectables.Clear();
    }

    /// <summary>
    /// Credits chest contents straight into the profile without spawning any collectables.
    /// </summary>
    public void CollectAllRewardInChestImmediate(System.Collections.Generic.List<RewardInChest> rewardInChestList)
    {
        for (int i = 0; i < rewardInChestList.Count; i++)
        {
            AddCollectableToProfile(rewardInChestList[i].GetPrizeType(), rewardInChestList[i].GetPrizeCount());
        }
    }

    /// <summary>
    /// Takes camera control away from the player and narrows the field of view to 14 degrees. Over
    /// 0.5 seconds it slides the camera so the reward sits at the center of the view.
    /// </summary>
    public void ZoomToDelayedReward()
    {
        const float sec = 0.5f;

        MoveCamera.SetCameraStateControl(ControlMark.LocationReward, CameraStateMark.controlledByPlayer, false);

        GameObject camera = ObjectsManager.GetGameObjectFormLocation("MainCamera");

        Camera cam = camera.GetComponent<Camera>();
        cam.DOFieldOfView(14f, sec);

        Vector3 toRewardVector = DelayedRewardOrigin.position - cam.transform.position;

        // Only the parts of the camera-to-reward vector along the camera's right and up axes are
        // kept, so the camera moves in its own image plane and its distance along the view
        // direction is unchanged. Example: a reward 3 right, 1 up and 10 ahead moves the camera 3
        // right and 1 up.
        Vector3 projectionForward = Vector3.Project( toRewardVector, cam.transform.right);
        Vector3 projectionUp      = Vector3.Project( toRewardVector, cam.transform.up);

        Vector3 projection = projectionForward + projectionUp;

        // OnKill fires both when the tween completes and when it is killed, so player control is
        // restored in either case.
        cam.transform.DOMove(cam.transform.position + projection, sec)
            .OnKill(() => MoveCamera.SetCameraStateControl(ControlMark.LocationReward, CameraStateMark.controlledByPlayer, true));
    }

    public void CollectablePicked(ViewLocationCollectable collectable)
    {
        // Removing the entry first keeps this collectable out of a later CollectAllImmediate.
        m_CurrentCollectables.Remove(collectable);

        AddCollectableToProfile(collectable.CollectableType, collectable.Amount);
    }

    /// <summary>
    /// Adds the amount to the Profile counter that matches the collectable type; types with no case
    /// here are not credited.
    /// </summary>
    private static void AddCollectableToProfile(eCollectables collectableType, int amount)
    {
        switch (collectableType)
        {
            case eCollectables.soft:
                {
                    Profile.EditSoftCurrencyCount(amount, false);

                    break;
                }
            case eCollectables.hard:
                {
                    Profile.EditHeadCurrencyCount(amount);

                    break;
                }
            case eCollectables.resource_1:
                {
                    Profile.EditCountResource(eResource.resource_1, amount);
                    break;
                }
            case eCollectables.resource_2:
                {
                    Profile.EditCountResource(eResource.resource_2, amount);
                    break;
                }
            case eCollectables.resource_3:
                {
                    Profile.EditCountResource(eResource.resource_3, amount);
                    break;
                }
            case eCollectables.resource_4:
                {
                    Profile.EditCountResource(eResource.resource_4, amount);
                    break;
                }
            case eCollectables.resource_5:
                {
                    Profile.EditCountResource(eResource.resource_5, amount);
                    break;
                }
            case eCollectables.booster_ChangeItem:
                {
                    Profile.EditCountBooster(eBooster.booster_ChangeItem, amount);
                    break;
                }
            case eCollectables.booster_Combo_L_XXL:
                {
                    Profile.EditCountBooster(eBooster.booster_Combo_L_XXL, amount);
                    break;
                }
            case eCollectables.booster_Combo_S_M:
                {
                    Profile.EditCountBooster(eBooster.booster_Combo_S_M, amount);
                    break;
                }
            case eCollectables.booster_Combo_XXL:
                {
                    Profile.EditCountBooster(eBooster.booster_Combo_XXL, amount);
                    break;
                }
            case eCollectables.booster_Hummer:
                {
                    Profile.EditCountBooster(eBooster.booster_Hummer, amount);
                    break;
                }
        }
    }

    /// <summary>
    /// Spawns one collectable, points it at a UI target and starts its jump. Resource types, and
    /// any type not listed below, fly to UIResourcesCurrencyTarget. Soft and hard currency each
    /// have their own target, and the five booster types share UIBusterCurrencyTarget.
    /// </summary>
    public ViewLocationCollectable CreateCollectable(CollectableSpawnParameters spawnParameters)
    {
        var flyTargetTransform = UIResourcesCurrencyTarget;
        switch (spawnParameters.CollectableType)
        {
            case eCollectables.soft:
                flyTargetTransform = UISoftCurrencyTarget;
                break;
            case eCollectables.hard:
                flyTargetTransform = UIHardCurrencyTarget;
                break;
            case eCollectables.booster_Hummer:
            case eCollectables.booster_ChangeItem:
            case eCollectables.booster_Combo_S_M:
            case eCollectables.booster_Combo_XXL:
            case eCollectables.booster_Combo_L_XXL:
                flyTargetTransform = UIBusterCurrencyTarget;
                break;
        }

        // The collectable spawns at the origin plus InitialOffset as a child of the origin and is
        // reparented below. SetParent keeps the world position, so the offset survives the move.
        GameObject collectableObject =
            Instantiate(GetCollectablePrefab(spawnParameters.CollectableType),
                spawnParameters.Origin.position + spawnParameters.InitialOffset,
                spawnParameters.Origin.rotation, spawnParameters.Origin);

        var collectableScript = collectableObject.GetComponent<ViewLocationCollectable>();

        // UI jumps go to the UI layer, shift one unit toward negative z and live under the
        // location canvas. World jumps stay on the Default layer under the location manager and
        // face the same direction as the main camera.
        if (spawnParameters.IsUIJump)
        {
            SetLayer(collectableObject.transform, LayerMask.NameToLayer("UI"));
            collectableObject.transform.position += Vector3.forward * -1f;
            collectableObject.transform.SetParent(GameManager.Instance.LocatioinManager.GetCanvas.transform);
            collectableScript.fixateOZPosition = true;
        }
        else
        {
            SetLayer(collectableObject.transform, LayerMask.NameToLayer("Default"));
            collectableObject.transform.SetParent(GameManager.Instance.LocatioinManager.transform);

            // fixate on camera
            collectableObject.transform.forward = Camera.main.transform.forward;
        }

        // Scale is applied after reparenting, so ScaleFactor is relative to the new parent.
        collectableObject.transform.localScale = Vector3.one * spawnParameters.ScaleFactor;

        // The collectable is registered for crediting on hide before its jump starts, and its
        // collider is enabled only after the jump is set up.
        m_CurrentCollectables.Add(collectableScript);

        collectableScript.FlyTargetTransform = flyTargetTransform;
        collectableScript.Amount = spawnParameters.Amount;
        collectableScript.Jump(spawnParameters);
        collectableScript.Collider.enabled = true;

        return collectableScript;
    }

    /// <summary>
    /// Sets the layer on the object and its direct children only; deeper descendants keep their own
    /// layers.
    /// </summary>
    private void SetLayer(Transform obj, LayerMask layer)
    {
        obj.gameObject.layer = layer;
        foreach (Transform child in obj)
        {
            child.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Spawns the pooled view for a timed reward at DelayedRewardOrigin, under the location
    /// manager, and makes it the current reward. No earlier view is despawned here; the shown
    /// callers reach this only when m_CurrentReward is null or has just been cleared.
    /// </summary>
    public void CreateDelayedReward(DataRewardWithTime rewardModel, ViewDelayedReward.eRewardAnimationState rewardAnimationState)
    {
        eRewardTypeWithTime rewardType = rewardModel.modelRewardWithTime.DelayedRewardType;

        GameObject rewardObj = SimplePool.Spawn(GetRewardPrefab(rewardType), DelayedRewardOrigin.position, DelayedRewardOrigin.rotation, GameManager.Instance.LocatioinManager.transform);

        ViewDelayedReward rewardScript = rewardObj.GetComponent<ViewDelayedReward>();

        rewardScript.Initialize(rewardModel, rewardAnimationState);

        m_CurrentReward = rewardScript;
    }

    /// <summary>
    /// Coroutine that spawns each entry of the match-3 reward in list order, one per second. It
    /// reuses spawnParameters with only type and amount replaced. The callback runs after the last
    /// spawn and is skipped when reward is null; for example, three entries take about three
    /// seconds before the callback.
    /// </summary>
    public System.Collections.IEnumerator SpawnM3Reward(ModelRewardM3 reward, CollectableSpawnParameters spawnParameters, System.Action callback = null)
    {
        if (reward != null)
        {
            for (int i = 0; i < reward.m_Reward.Count; i++)
            {
                spawnParameters.CollectableType = reward.m_Reward[i].m_CollectableType;
                spawnParameters.Amount = reward.m_Reward[i].m_Amount;
                GameManager.Instance.LocatioinManager.RewardManager.CreateCollectable(spawnParameters);

                yield return new WaitForSeconds(1f);
            }

            reward = null;

            if (callback != null)
            {
                callback();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Deletes the finished record, starts the 3-second camera return, then drops in the pending
    /// reward if there is one.
    /// </summary>
    public void RemovedReward(DataRewardWithTime reward)
    {
        RewardRequest.DeleteRewardWithTime(reward.modelRewardWithTime);

        m_CurrentReward = null;

        afterRewardRemovedCoroutine = StartCoroutine(AfterRewardRemoved());

        ActivatePendingReward();
    }

    /// <summary>
    /// Same deletion, but with no camera return and no pending activation.
    /// </summary>
    public void RemovedRewardImmediate(DataRewardWithTime reward)
    {
        RewardRequest.DeleteRewardWithTime(reward.modelRewardWithTime);

        m_CurrentReward = null;
    }

    /// <summary>
    /// Waits 3 seconds, then moves the camera back to its start position over 1 second, but only if
    /// the camera is auto-controlled outside an action. Clears the handle when done.
    /// </summary>
    private System.Collections.IEnumerator AfterRewardRemoved()
    {
        yield return new WaitForSeconds(3f);

        if (MoveCamera.m_moveCamera != null && MoveCamera.IsAutoControlledOutsideTheAction)
        {
            MoveCamera.m_moveCamera.MoveCameraStartPosition(Camera.main, 1f, null);
        }

        afterRewardRemovedCoroutine = null;
    }

    /// <summary>
    /// Promotes the waiting record: marks it active, stamps its timer start with the current local
    /// time as text and saves it. It then spawns the record's view with the Drop animation.
    /// </summary>
    private void ActivatePendingReward()
    {
        if (m_PendingReward != null)
        {
            m_PendingReward.modelRewardWithTime.StatusReward = eStatusRewardWithTime.activate;
            m_PendingReward.modelRewardWithTime.StartDateTimer = System.DateTime.Now.ToString();

            RewardRequest.UpdateRewardWithTime(m_PendingReward.modelRewardWithTime);

            CreateDelayedReward(m_PendingReward, ViewDelayedReward.eRewardAnimationState.Drop);
            m_PendingReward = null;
        }
    }

    private void RejectPendingReward()
    {
        RewardRequest.DeleteRewardWithTime(m_PendingReward.modelRewardWithTime);

        m_PendingReward = null;
    }

    /// <summary>
    /// Hard-currency rewards share the XXL prefab; an unknown type logs an error and returns null.
    /// </summary>
    private GameObject GetRewardPrefab(eRewardTypeWithTime rewardType)
    {
        switch (rewardType)
        {
            case eRewardTypeWithTime.eReward_chest_s:
                {
                    return m_DelayedReward_S_Prefab;
                }
            case eRewardTypeWithTime.eReward_chest_m:
                {
                    return m_DelayedReward_M_Prefab;
                }
            case eRewardTypeWithTime.eReward_chest_l:
                {
                    return m_DelayedReward_L_Prefab;
                }
            case eRewardTypeWithTime.eReward_chest_xl:
                {
                    return m_DelayedReward_XL_Prefab;
                }
            case eRewardTypeWithTime.eReward_chest_xxl:
                {
                    return m_DelayedReward_XXL_Prefab;
                }
            case eRewardTypeWithTime.eReward_hard_currency:
                {
                    return m_DelayedReward_XXL_Prefab;
                }
            default:
                {
                    Debug.LogError("No such reward prefab: " + rewardType);
                    break;
                }
        }

        return null;
    }

    /// <summary>
    /// booster_Combo_XXL uses m_CollectableBoosterCombo_M; an unknown type logs an error and
    /// returns null.
    /// </summary>
    private GameObject GetCollectablePrefab(eCollectables collectableType)
    {
        switch (collectableType)
        {
            case eCollectables.booster_ChangeItem:
                {
                    return m_CollectableBoosterChange;
                }
            case eCollectables.booster_Combo_L_XXL:
                {
                    return m_CollectableBoosterCombo_L;
                }
            case eCollectables.booster_Combo_XXL:
                {
                    return m_CollectableBoosterCombo_M;
                }
            case eCollectables.booster_Combo_S_M:
                {
                    return m_CollectableBoosterCombo_S;
                }
            case eCollectables.booster_Hummer:
                {
                    return m_CollectableBoosterHummer;
                }
            case eCollectables.hard:
                {
                    return m_CollectableCurrencyHard;
                }
            case eCollectables.soft:
                {
                    return m_CollectableCurrencySoft;
                }
            case eCollectables.resource_1:
                {
                    return m_CollectableResource_1;
                }
            case eCollectables.resource_2:
                {
                    return m_CollectableResource_2;
                }
            case eCollectables.resource_3:
                {
                    return m_CollectableResource_3;
                }
            case eCollectables.resource_4:
                {
                    return m_CollectableResource_4;
                }
            case eCollectables.resource_5:
                {
                    return m_CollectableResource_5;
                }
            default:
                {
                    Debug.LogError("No such collectable: " + collectableType);
                    break;
                }
        }

        return null;
    }
}

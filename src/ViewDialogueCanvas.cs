/*
 * Shows speech bubbles above scene objects. The static ShowMessage finds or spawns a bubble under
 * the target and fills in the player name. It then starts either a modal show, which stays until
 * deactivated, or a temporary one, which fades itself out after ON_SCREEN_TIME. Both fades tween
 * one unfaded alpha value between 0 and 1. Each frame LateUpdate turns that value into the
 * bubble's scale, turns the bubble to face the camera and slides the text so it stays on screen.
 * Every instance joins the static listCG so all bubbles can be closed together, and a fade-out run
 * with callOnComplete calls the callback stored by the last show.
 */
using System.Collections;
using System.Collections.Generic;
using AI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewDialogueCanvas : MonoBehaviour
{
    private Text m_Text;
	/// <summary>
	/// Placeholder that ShowMessage replaces with the player name stored in prefs before any text
	/// is set.
	/// </summary>
	private const string playerNameCode = "$PLAYER_NAME$";
	
    /// <summary>
    /// Used as the duration of both the fade-in and the fade-out tween.
    /// </summary>
    public const float TIME_APPEAR = 0.2f;
    public const float ON_SCREEN_TIME = 5f;
    /// <summary>
    /// Equals fade-in plus hold plus fade-out, 0.2 + 5 + 0.2 = 5.4 seconds, which is the full span
    /// of a temporary message.
    /// </summary>
    public const float LIFE_TIME = 5.4f;

    /// <summary>
    /// Created by the first Awake and added to by every Awake; the two DeactivateAll methods walk
    /// it.
    /// </summary>
    public static List<ViewDialogueCanvas> listCG;

    [SerializeField]
    private RectTransform m_TextContainer;
    private CanvasGroup m_CanvasGroup;

    private Transform m_CameraTransform;
    private Camera m_CacheMainCamera;

    [SerializeField]
    private float m_LeftOffset, m_LeftLimit,
        m_RightOffset, m_RightLimit,
        m_MinDistaneToCamera;
    private static bool m_DistanceFadeable = false;

    /// <summary>
    /// Tweened visibility from 0 to 1. LateUpdate only runs its work while this is above 0, and it
    /// derives the bubble scale from this value.
    /// </summary>
    private float m_UnfadedAlphaValue = 0f;
    private Transform m_DialogPopUpTransform;

    private Tween tweenAppear;
    private Tween tweenDisappear;

    private TweenCallback callbackOnShowMessage;

    /// <summary>
    /// The target's x scale, captured when the bubble is spawned under it; the scale formulas
    /// divide by it to offset the parent's scale.
    /// </summary>
    private float m_KoefScalePrefabFish;


    /// <summary>
    /// Scale zero is the hidden state: Awake, the end of a fade-out and
    /// DeactivateMessageImmediately all set it.
    /// </summary>
    public bool IsShown { get { return m_DialogPopUpTransform.localScale != Vector3.zero; } }

    private void Awake()
    {
        if (listCG == null)
        {
            listCG = new List<ViewDialogueCanvas>();
        }

        m_DialogPopUpTransform = gameObject.transform;
        m_Text = gameObject.GetComponentInChildren<Text>();
        m_CanvasGroup = gameObject.GetComponentInChildren<CanvasGroup>();

        // Starts hidden, so nothing draws until a show tweens the alpha up and LateUpdate rescales
        // the bubble.
        m_DialogPopUpTransform.localScale = Vector3.zero;
        m_UnfadedAlphaValue = 0f;

        listCG.Add(this);

        // Camera.main is read once here, so rotation and border clamping use this camera for the
        // bubble's whole life.
        m_CacheMainCamera = Camera.main;
        m_CameraTransform = m_CacheMainCamera.transform;
	}

    /// <summary>
    /// Unlike the modal path, this kills neither running tween, and the new fade-in starts from
    /// whatever alpha is current.
    /// </summary>
    private void ShowMessageTemporary(string message, TweenCallback callback)
    {
        callbackOnShowMessage = callback;

        m_DistanceFadeable = false;

        TextEx.SetTextAndWrap(m_Text, message, false, Localization.IsIranStore());

        /* appearance */
        tweenAppear = DOTween.To(() => m_UnfadedAlphaValue, (float x) => m_UnfadedAlphaValue = x, 1f, TIME_APPEAR)
        .OnComplete(() =>
        {
            /* disappearance */
            tweenAppear = null;
            // Schedules a fade-out after a 5 second delay; callOnComplete is true, so the stored
            // callback runs when the bubble is gone.
            DeactivateMessage(ON_SCREEN_TIME, true);
        });

        CheckIranText(message);
        
    }

    /// <summary>
    /// Only on the CAFE_BAZAAR platform, the same text is set a second time 0.1 seconds later
    /// through a coroutine.
    /// </summary>
    private void CheckIranText(string message)
    {
        if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
        {
            StartCoroutine(SetIranTextCoroutine(message));
        }
    }

    private IEnumerator SetIranTextCoroutine(string message)
    {
        yield return new WaitForSeconds(0.1f);
        TextEx.SetTextAndWrap(m_Text, message, false, Localization.IsIranStore());
    }

    /// <summary>
    /// Kills both tweens first, so a pending fade-out from an earlier show cannot hide this
    /// message. The fade-in has no OnComplete, so the bubble stays until DeactivateMessage is
    /// called.
    /// </summary>
    private void ShowMessageModal(string message, TweenCallback callback)
    {
        callbackOnShowMessage = callback;

        if (tweenAppear != null)
        {
            tweenAppear.Kill();
            tweenAppear = null;
        }

        if (tweenDisappear != null)
        {
            tweenDisappear.Kill();
            tweenDisappear = null;
        }

        SetRotationToCamera();

        m_DistanceFadeable = false;

        TextEx.SetTextAndWrap(m_Text, message, false, Localization.IsIranStore());

        /* appearance */
        tweenAppear = DOTween.To(() => m_UnfadedAlphaValue, (float x) => m_UnfadedAlphaValue = x, 1f, TIME_APPEAR);
        CheckIranText(message);
    }

    /// <summary>
    /// Fades out only when the alpha is above 0.01. Otherwise, if a fade-out already exists and
    /// callOnComplete is set, Complete jumps it to the end so its OnComplete runs now. The close
    /// sound plays on every call.
    /// </summary>
    public void DeactivateMessage(float delay = 0f, bool callOnComplete = true)
    {
        if (m_UnfadedAlphaValue > 0.01f)
        {
            if (tweenAppear != null)
            {
                tweenAppear.Kill();
                tweenAppear = null;
            }

            // Kills the earlier fade-out, so only the newest fade-out's OnComplete can fire.
            if (tweenDisappear != null)
            {
                tweenDisappear.Kill();
            }

            tweenDisappear =
    DOTween.To(() => m_UnfadedAlphaValue, (float x) => m_UnfadedAlphaValue = x, 0f, TIME_APPEAR)
    .SetDelay(delay)
    .OnComplete(() =>
    {
        tweenDisappear = null;

        /* set scale to zero in the end of the animation */
        if (m_DialogPopUpTransform != null)
        {
            m_DialogPopUpTransform.localScale = Vector3.zero;
            m_DistanceFadeable = false;
            m_UnfadedAlphaValue = 0f;

            if ((callOnComplete == true) && (callbackOnShowMessage != null))
            {
                callbackOnShowMessage();
                // The callback is cleared after it runs, so one show triggers it at most once.
                callbackOnShowMessage = null;
            }
        }
    });
        }
        else
        {

            if ((tweenDisappear != null) && (callOnComplete))
            {
                //deactivate
                tweenDisappear.Complete();
            }
        }

        //sound
        SoundWrapperWorld.Instance.PlaySound_BubbleClose();
    }

    /// <summary>
    /// Kill(false) skips the tweens' OnComplete, so the stored callback is not invoked and remains
    /// stored.
    /// </summary>
    public void DeactivateMessageImmediately()
    {
        if (tweenAppear != null)
        {
            tweenAppear.Kill(false);
        }

        if (tweenDisappear != null)
        {
            tweenDisappear.Kill(false);
        }

        m_UnfadedAlphaValue = 0f;
        m_DistanceFadeable = false;
        if (m_DialogPopUpTransform != null)
        {
            m_DialogPopUpTransform.localScale = Vector3.zero;            
        }
    }

    public static void DeactivateAllMessage(bool callOnComplete = true)
    {
        if (listCG != null)
        {
            for (int i = 0; i < listCG.Count; i++)
            {
                listCG[i].DeactivateMessage(0f, callOnComplete);
            }
        }
    }

    public static void DeactivateAllMessageImmediately()
    {
       if (listCG != null)
        {
            for (int i = 0; i < listCG.Count; i++)
            {
                listCG[i].DeactivateMessageImmediately();
            }
        }
    }


    /// <summary>
    /// Replaces the stored callback before fading, so the callback passed here runs when the
    /// fade-out ends.
    /// </summary>
    public static void OnButtonDeactivateMessage(GameObject target, TweenCallback callback)
    {
        ViewDialogueCanvas dialogueCanvas = target.GetComponentInChildren<ViewDialogueCanvas>();
        dialogueCanvas.callbackOnShowMessage = callback;
        dialogueCanvas.DeactivateMessage(0f, true);
    }

    public static void ShowMessage(GameObject target, string message, TweenCallback callback, bool isModal = true)
    {
        ViewDialogueCanvas dialogueCanvas = target.GetComponentInChildren<ViewDialogueCanvas>();
        string playerName = PlayerPrefsRequest.GetString("Player_Name");
        // An empty stored name falls back to "Player" before the placeholder is replaced.
        if(playerName == string.Empty)
        {
            playerName = "Player";
        }
		message = message.Replace (playerNameCode, playerName);

        // Spawns a bubble under the target the first time a message is shown there; later calls
        // reuse it through GetComponentInChildren.
        if (dialogueCanvas == null)
        {
            GameObject dialogPopUp = Instantiate(GameManager.Instance.LocatioinManager.DialoguePopUpPrefab,
                                                 target.transform.position,
                                                 target.transform.rotation);

            dialogPopUp.transform.SetParent(target.transform);

            // Defaults to bounds built from the target's position and local scale. The first
            // non-trigger collider's world bounds replace them.
            Bounds bounds = new Bounds(target.transform.position, target.transform.localScale);
            Collider[] colliders = target.GetComponents<Collider>();
            for (int i = 0; i < colliders.Length; ++i)
            {
                if (!colliders[i].isTrigger)
                {
                    bounds = colliders[i].bounds;
                    break;
                }
            }
            // Places the bubble at the top centre of the bounds; for example, centre (0,1,0) with
            // y extent 0.5 gives (0,1.5,0).
            dialogPopUp.transform.position = bounds.center + Vector3.up * bounds.extents.y;
            dialogueCanvas = dialogPopUp.GetComponent<ViewDialogueCanvas>();

            dialogueCanvas.SetKoefScalePrefabFish(target.transform.localScale.x);

            CommonFishAI cFish = target.GetComponent<CommonFishAI>();
            if (cFish != null)
            {
                // Hands the new bubble to the target's CommonFishAI when the target has one.
                cFish.DialogueCanvas = dialogueCanvas;
            }
        }

        if (isModal == true)
        {
            dialogueCanvas.ShowMessageModal(message, callback);
        }
        else
        {
            dialogueCanvas.ShowMessageTemporary(message, callback);
        }

        SoundWrapperWorld.Instance.PlaySound_BubbleOpen();
    }

    /// <summary>
    /// Scale = alpha / (20 × target x scale); for example, alpha 1 on a target of scale 2 gives
    /// 1/40 = 0.025.
    /// </summary>
    const float SCALE_KOEFICIENT = 20f;
    private void SetKoefScalePrefabFish(float maxScale)
    {
        m_KoefScalePrefabFish = maxScale;
    }

    /// <summary>
    /// Lets outside code re-face the bubble to the camera apart from LateUpdate; it does nothing
    /// before Awake has cached the camera.
    /// </summary>
    public void UpdateAfterFishAI()
    {
        if (m_CameraTransform != null)
        {
            SetRotationToCamera();
        }
    }

    private void SetRotationToCamera()
    {
        transform.rotation = m_CameraTransform.rotation;
    }

    private void LateUpdate()
    {
        if (m_UnfadedAlphaValue > 0f && m_CameraTransform != null)
        {
            SetRotationToCamera();

            if (m_DistanceFadeable)
            {
                //with distance
                FadeWithCloseDistance();

            }
            else
            {
                // With alpha 0.5 and target scale 1, the scale is 0.5/20 = 0.025.
                float scale = (m_UnfadedAlphaValue / (SCALE_KOEFICIENT * m_KoefScalePrefabFish));
                m_DialogPopUpTransform.localScale = new Vector3(scale, scale, scale);
            }

            KeepInsideBorders();
        }
    }

    /// <summary>
    /// Inside m_MinDistaneToCamera, a distance factor ramps from 0 at 80% of that distance to 1 at
    /// the full distance; with a minimum of 10, distance 8 gives 0 and distance 9 gives 0.5. The
    /// smaller of that factor and the alpha sets the scale. Beyond the minimum, the scale is left
    /// unchanged this frame.
    /// </summary>
    private void FadeWithCloseDistance()
    {
        float realDistance = Vector3.Distance(transform.position, m_CameraTransform.position);

        if (realDistance < m_MinDistaneToCamera)
        {
            float distanceAlpha = Mathf.InverseLerp((m_MinDistaneToCamera - (m_MinDistaneToCamera / 5f)), m_MinDistaneToCamera, realDistance);
            float finalAlpha = (Mathf.Min(distanceAlpha, m_UnfadedAlphaValue) / (SCALE_KOEFICIENT * m_KoefScalePrefabFish));

            m_DialogPopUpTransform.localScale = new Vector3(finalAlpha, finalAlpha, finalAlpha);
        }
    }

    /// <summary>
    /// Maps the screen's bottom-left and top-right corners into the bubble's local space. The x
    /// values of those corners give the screen's left and right edges, which set the container's
    /// horizontal shift.
    /// </summary>
    private void KeepInsideBorders()
    {
        Vector2 localPoint;
        float left, right;

        float width = m_TextContainer.sizeDelta.x;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform,
                                                                Vector2.zero,
                                                                m_CacheMainCamera,
                                                                out localPoint);
        left = localPoint.x;


        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform,
                                                                new Vector2(Screen.width, Screen.height),
                                                                m_CacheMainCamera,
                                                                out localPoint);
        right = localPoint.x;

        Vector2 targetPosition = m_TextContainer.anchoredPosition;

        // True when the screen's left edge lies past the container's left side plus the offset. If
        // the right side also has room, the container is centred; otherwise it is pushed left from
        // the right edge, down to a bound set by m_RightLimit.
        if (left < (-width * 0.5f + m_LeftOffset))
        {
            if (right > (width * 0.5f - m_RightOffset))
            {
                targetPosition.x = 0f;
            }
            else if (right > m_RightLimit)
            {
                targetPosition.x = right - width * 0.5f + m_RightOffset;
            }
            else
            {
                targetPosition.x = -width * 0.5f + m_RightOffset + m_RightLimit;
            }
        }
        else if (left < -m_LeftLimit)
        {
            // Shifts the container right to follow the screen's left edge. With width 200, left
            // offset 10 and left limit 50, a left edge of -60 gives x = -60 + 100 - 10 = 30.
            targetPosition.x = left + width * 0.5f - m_LeftOffset;
        }
        else
        {
            // With the same numbers, this case gives x = 100 - 10 - 50 = 40.
            targetPosition.x = width * 0.5f - m_LeftOffset - m_LeftLimit;
        }

        m_TextContainer.anchoredPosition = targetPosition;
    }
}

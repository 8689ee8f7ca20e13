/*
 * Represents one clickable step of a three-step event. Init and ShowProgress compare this step's
 * id with the manager's static current step to choose INCOMPLETE, READY or COMPLETE, then take the
 * matching sprite from the manager. The pointer handlers track a press, and a release over a READY
 * step calls the manager's OnButtonStartLevel. Init must run before any pointer event or
 * ShowProgress, because it fetches the SpriteRenderer and stores the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameEventStep : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    [SerializeField] Transform m_TransformPointKitten;
    [SerializeField] ParticleSystem m_Particle;

    private SpriteRenderer m_SpriteRenderer;
    /// <summary>
    /// Set on press and cleared on exit or release, so a press that leaves the object and comes
    /// back does not start the level.
    /// </summary>
    private bool m_IsItemMouseDown;

    private int id;

    private GameEventThreeStepsState State { get; set; }
    private GameEventThreeStepsManager m_GameEventThreeStepsManager;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_IsItemMouseDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Only the READY step, whose id equals the current step, can start the level.
        if (m_IsItemMouseDown && IsButtonClickable())
        {
            m_GameEventThreeStepsManager.OnButtonStartLevel();
        }

        m_IsItemMouseDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        m_IsItemMouseDown = false;
    }

    public void Init(GameEventThreeStepsManager gameEventThreeStepsManager, int id)
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        m_GameEventThreeStepsManager = gameEventThreeStepsManager;
        this.id = id;
        // For example, with current step 1, id 0 becomes COMPLETE, id 1 READY and id 2 INCOMPLETE.
        if (id > GameEventThreeStepsManager.GameEventThreeStepsCurrentStep)
        {
            State = GameEventThreeStepsState.INCOMPLETE;
        }
        else if (id == GameEventThreeStepsManager.GameEventThreeStepsCurrentStep)
        {
            State = GameEventThreeStepsState.READY;
        }
        else
        {
            State = GameEventThreeStepsState.COMPLETE;
        }

        ChangeSprite();

        m_IsItemMouseDown = false;
    }

    private void ChangeSprite()
    {
        m_SpriteRenderer.sprite = m_GameEventThreeStepsManager.GetSpriteTable(State);
    }

    bool IsButtonClickable()
    {
        return State == GameEventThreeStepsState.READY;

    }

    public Vector3 GetPointKitten()
    {
        return m_TransformPointKitten.position;
    }

    public void ShowProgress()
    {
        if (id > GameEventThreeStepsManager.GameEventThreeStepsCurrentStep)
        {
            State = GameEventThreeStepsState.INCOMPLETE;
        }
        else if (id == GameEventThreeStepsManager.GameEventThreeStepsCurrentStep)
        {
            State = GameEventThreeStepsState.READY;
            // Only ShowProgress plays the particle, so a step that is already READY at Init shows
            // no effect.
            m_Particle.Play();
        }
        else
        {
            State = GameEventThreeStepsState.COMPLETE;
        }

        ChangeSprite();
    }
}

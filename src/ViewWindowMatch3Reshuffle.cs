/*
 * Shows the no-moves popup centred over the game board and drives a board reshuffle: once shown it
 * plays the shuffle sound, waits 0.7 s so the text can be read, then asks the board's SwapAI to
 * reshuffle; Close waits for the piece movement, resets the combination search, resumes Playing
 * and returns the window to the pool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowMatch3Reshuffle : WindowViewBase
{
    private readonly float TIME_SHOW_TEXT = 0.7f;
    [SerializeField] private Text m_TextNoMoves = null;

    public override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        OnShowWindowEvent += Reshuffle;

        if (Match3Manager.Instance.GameBoard)
        {
            RectTransform rectTransform = content.GetComponent<RectTransform>();
            // Horizontal offset is CENTER_GAMEBOARD_X scaled by PIXEL_PER_UNIT, aligning the popup
            // with the board's centre; y stays 0.
            rectTransform.localPosition = new Vector2(Match3Manager.CENTER_GAMEBOARD_X * Match3Manager.PIXEL_PER_UNIT, 0f);
        }
    }

    private void Reshuffle()
    {
        if (Match3Manager.Instance.GameBoard)
        {
            WrapperUISound.Instance.PlaySound_Shuffle();
            StartCoroutine(ReshuffleCoroutine());
        }
    }

    private IEnumerator ReshuffleCoroutine()
    {
        yield return new WaitForSeconds(TIME_SHOW_TEXT);
        Match3Manager.Instance.GameBoard.SwapAI.Reshuffle(false);
    }

    public override void Close()
    {
        StartCoroutine(EndShuffle());
    }

    private IEnumerator EndShuffle()
    {
        // Item.TIME_RESHUFFLE_MOVE lets moved pieces settle before the search for combinations
        // restarts and play resumes.
        yield return new WaitForSeconds(Item.TIME_RESHUFFLE_MOVE);
        Match3Manager.Instance.GameBoard.ResetFindPossibleCombination();
        Match3Manager.Instance.SetGameState(State.Playing);
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Reshuffle.ToString(), GetUnityPoolElement);
    }

    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextNoMoves, WrapperUILocalization.Instance.GetLabelM3NoMoves(), false, Localization.IsIranStore());
        m_TextNoMoves.font = Localization.GetCurrentFont;
    }
}

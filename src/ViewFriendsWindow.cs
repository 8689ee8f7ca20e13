/*
 * A friends window that holds FriendInfo entries (picture, name, score, rating). Start wires the
 * close button when one is assigned, and enable and close do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfo
{
    public Texture2D Userpic;
    public string Username;
    public int Score;
    public int Rating;
}
public class ViewFriendsWindow : WindowViewBase
{
    [SerializeField]
    FriendInfo[] m_Friends;

    public override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }
    }

    public override void OnEnable()
    {
    }

    public override void Close()
    {
    }

    /// <summary>
    /// Sealed, so subclasses cannot change it: going back to the pool only deactivates the object.
    /// </summary>
    public sealed override void OnPush()
    {
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
    }
}

/*
 * An inventory panel. On each enable it writes every resource row's count from the profile. Its
 * ask-friends button closes the task window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewInventory : BaseGrid
{
	[SerializeField]
	private Transform m_contentResources;
	[SerializeField]
	private Button _btnAskFriends;
	[SerializeField]
	private ViewTaskWindow m_ViewTaskWindow;


	public override void OnEnable()
	{
		foreach (Transform child in m_contentResources)
		{
			// Each row's second child holds the icon. The resource name is the sprite name with
			// its first 11 characters dropped and its new first character replaced by 'r'.
			string _name = child.GetChild(1).GetComponent<Image>().sprite.name;
			_name = _name.Substring(11);
			char[] _chars = _name.ToCharArray();
			_chars[0] = 'r';

			_name = string.Empty;
			for (int i = 0; i < _chars.Length; i++)
			{
				_name += _chars[i];
			}

			// The first child's text shows the count of the profile resource whose name matches.
			// Find gives null when no resource matches.
			child.GetChild(0).GetComponent<Text>().SetTextAndWrap(Profile.GetModelResources.Find(x => x.name == _name).count.ToString(), false, Localization.IsIranStore());
		}
	}

	void Start()
	{
		_btnAskFriends.onClick.AddListener(() =>
			{

				m_ViewTaskWindow.AddOnDeactivateWindowEvent(() => { });
				m_ViewTaskWindow.Close();
			}
		);
	}
}

/*
 * One entry in the level list: Init stores the owning window and the level number and shows the
 * number; a click passes that number to the window's OnSelectLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowSelectMatch3LevelCell : MonoBehaviour
{
	[SerializeField]
	private Text textLevelNumber;

	[SerializeField]
	private Button buttonOpen;

	private ViewWindowSelectMatch3Level viewWindowSelectMatch3Level;

	private int levelNumber;

	public void Start()
	{
		this.buttonOpen.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnButtonOpen));
	}

	public void Init(ViewWindowSelectMatch3Level mainScript, int LevelNumber)
	{
		this.viewWindowSelectMatch3Level = mainScript;
		this.levelNumber = LevelNumber;
		this.textLevelNumber.text = this.levelNumber.ToString();
	}

	private void OnButtonOpen()
	{
		// Depends on Init, which the list calls right after instantiating the cell.
		this.viewWindowSelectMatch3Level.OnSelectLevel(this.levelNumber);
	}
}

/*
 * Task list UI. ViewTaskGreed clones a hidden template cell for each TaskNode, fills it through
 * ViewCellTaskGreed.SetInfo, and adds a matching cell to the pooled task panel window. Both the
 * row's buy button and the panel's start action check coins first. On failure they open the
 * need-energy-or-resources window. On success they disable the task, destroy the row, make the
 * node the active task and run its action sequence. Coins are charged only when the task chain
 * finishes. Init must run before CreateViewCellTaskGreed.
 */
using NodeInspector.DialogueNodes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using World;

/// <summary>
/// Inspector pairing of a currency with the sprite shown in its requirement cell.
/// </summary>
[System.Serializable]
public class ImageCurrency
{
	public WorldConstance.Currency currency;
	public Sprite imageCurrency;
}

/// <summary>
/// One task row: a name, an icon, a buy button and one cloned requirement cell for each kept
/// currency.
/// </summary>
public class ViewCellTaskGreed : MonoBehaviour
{
	[SerializeField]
	private Text m_nameTask;
	[SerializeField]
	public Button buttonBuy;
	[SerializeField]
	private GameObject m_requiredCell;
	[SerializeField]
	public Image m_iconTask;

	[SerializeField]
	private List<ImageCurrency> m_listImageCurrency = new List<ImageCurrency>();
	/// <summary>
	/// Tracks the clones so ClearRequiredCellContainer can destroy them. The template itself is
	/// never in this list.
	/// </summary>
	private List<GameObject> _listRequiredCell = new List<GameObject>();

	public List<int> ListCountCurrency;
	public List<WorldConstance.Currency> ListCurrency;

	public string GetNameTask { get { return m_nameTask.text; } }
	public Sprite GetIconTask { get { return m_iconTask.sprite; } }

	public void Start()
	{
		// The template requirement cell stays hidden; only its clones are shown.
		m_requiredCell.SetActive(false);
	}

	public void SetInfo(string description, List<WorldConstance.Currency> currensy, List<int> countCurrency, string nameIconTask)
	{
		// Copies, so the removal below leaves the caller's lists unchanged. The two lists are
		// index-aligned.
		ListCountCurrency = new List<int>(countCurrency);
		ListCurrency = new List<WorldConstance.Currency>(currensy);
		// Keeps only coins and none entries and removes the count at the same index. The i--
		// rechecks the element that shifted into place. For example, [coins, X, none] with counts
		// [5, 3, 1] becomes [coins, none] with [5, 1].
		for (int i = 0; i < ListCurrency.Count; i++)
		{
			if (ListCurrency[i] != WorldConstance.Currency.coins && ListCurrency[i] != WorldConstance.Currency.none)
			{
				ListCurrency.RemoveAt(i);
				ListCountCurrency.RemoveAt(i);
				i--;
			}
		}

		for (int i = 0; i < ListCurrency.Count; i++)
		{

			// Each call adds clones to any made earlier. Only ClearRequiredCellContainer removes
			// them.
			GameObject _requiredCell = Object.Instantiate(m_requiredCell);
			_listRequiredCell.Add(_requiredCell);

			_requiredCell.transform.SetParent(m_requiredCell.transform.parent.transform, false);

			_requiredCell.transform.GetChild(0).GetComponent<Text>().SetTextAndWrap(string.Empty, false, Localization.IsIranStore());

			// A profile resource named after the currency puts its count in front. If 2 of 5 are
			// owned the cell reads "2/5"; with no such resource it reads just "5".
			Model.ModelResources _localResource = Profile.GetModelResources.Find(x => x.name == ListCurrency[i].ToString());

			string _textValue = string.Empty;
			if (_localResource != null)
			{
				_textValue = _localResource.count.ToString() + "/";
			}

			_textValue += ListCountCurrency[i].ToString();

			_requiredCell.transform.GetChild(0).GetComponent<Text>().SetTextAndWrap(_textValue, false, Localization.IsIranStore());

			// Green when the owned count meets the cost, red when it falls short. With no matching
			// resource the color is left as it is.
			if (_localResource != null && _localResource.count >= ListCountCurrency[i])
			{
				_requiredCell.transform.GetChild(0).GetComponent<Text>().color = Color.green;
			}
			else if (_localResource != null)
			{
				_requiredCell.transform.GetChild(0).GetComponent<Text>().color = Color.red;
			}

			// Coins are judged by the soft currency count instead, and this replaces any color set
			// above.
			if (ListCurrency[i] == WorldConstance.Currency.coins)
			{
				if (Profile.GetProfileModel.soft_currency_count >= ListCountCurrency[i])
				{
					_requiredCell.transform.GetChild(0).GetComponent<Text>().color = Color.green;
				}
				else
				{
					_requiredCell.transform.GetChild(0).GetComponent<Text>().color = Color.red;
				}
			}

			// The none currency gets no sprite. Other currencies use the first matching
			// ImageCurrency entry.
			if (ListCurrency[i] != WorldConstance.Currency.none)
			{
				_requiredCell.GetComponent<Image>().sprite = m_listImageCurrency.Find(x => x.currency == ListCurrency[i]).imageCurrency;
			}
			else
			{
				_requiredCell.GetComponent<Image>().sprite = null;
			}

			_requiredCell.SetActive(true);
		}

		m_nameTask.text = description;

		// An empty icon name keeps the current sprite.
		if (nameIconTask != string.Empty)
		{
			UnloadIconTaskSprite();
			m_iconTask.sprite = ObjectsManager.LoadSpriteWithAplicationDataPath(nameIconTask.ToString(), ObjectsManager.TypeOfDownloadSprite.autoUnload);
		}
	}

	public void UnloadIconTaskSprite()
	{
	}

	/// <summary>
	/// Destroys every cloned requirement cell and empties the list. The template is left as it is.
	/// </summary>
	public void ClearRequiredCellContainer()
	{
		if (_listRequiredCell != null)
		{
			for (int i = 0; i < _listRequiredCell.Count; i++)
			{
				Destroy(_listRequiredCell[i].gameObject);
			}
		}
		_listRequiredCell.Clear();
	}

}

public class ViewTaskGreed : BaseGrid
{
	[SerializeField]
	private ViewCellTaskGreed m_cacheViewCellTaskGreed;

	/// <summary>
	/// Parent of the template cell, set by Init. New cells are placed under it.
	/// </summary>
	private Transform m_content;

	[SerializeField]
	private ViewTaskWindow m_ViewTaskWindow;

	[SerializeField]
	private Scrollbar scrollbarProgress;
	[SerializeField]
	private Text labelProgress;

	/// <summary>
	/// The rows currently listed. A row is removed here when its task is started.
	/// </summary>
	private List<ViewCellTaskGreed> allViewCellTaskGreed = new List<ViewCellTaskGreed>();

	public void Init()
	{
		m_cacheViewCellTaskGreed.gameObject.SetActive(false);
		m_content = m_cacheViewCellTaskGreed.transform.parent;
	}

	/// <summary>
	/// Only the first coins entry is checked, and its result is returned. It calls
	/// EditSoftCurrencyCount with the negated cost and true. Lists without coins pass.
	/// </summary>
	private bool CheckValueCurrency(List<int> countCurrency, List<WorldConstance.Currency> currency)
	{
		for (int i = 0; i < currency.Count; i++)
		{
			if (currency[i].ToString() == WorldConstance.Currency.coins.ToString())
			{
				return Profile.EditSoftCurrencyCount(-countCurrency[i], true);
			}
		}

		return true;
	}

	/// <summary>
	/// Returns true for every input.
	/// </summary>
	private bool CheckValueResources(List<int> countCurrency, List<WorldConstance.Currency> currency)
	{
		return true;
	}

	private void onButtonBuy(ViewCellTaskGreed viewCellTaskGreed, TaskNode taskNode)
	{

		// Fills the row from the node, then fetches the task panel view from the pooled
		// WindowTaskPanel window.
		viewCellTaskGreed.SetInfo(taskNode.NameTask, taskNode.currency, taskNode.countCurrency, taskNode.NameImageForTask.ToString());

		ViewWindowTaskPanel _vwtp = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskPanel).GetViewWindow<ViewWindowTaskPanel>();
		// Buy button. If the coin check fails, it closes the task window and pops the need window
		// initialised with true.
		viewCellTaskGreed.buttonBuy.onClick.AddListener(() =>
		{

			if (!CheckValueCurrency(taskNode.countCurrency, taskNode.currency))
			{
				m_ViewTaskWindow.Close();

				ViewWindowNeedEnergyOrResources _vwnir = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources).GetViewWindow<ViewWindowNeedEnergyOrResources>();
				_vwnir.InitWindow(true);
				UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources.ToString());

				return;
			}

			if (!CheckValueResources(taskNode.countCurrency, taskNode.currency))
			{
				m_ViewTaskWindow.Close();

				ViewWindowNeedEnergyOrResources _vwnir = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources).GetViewWindow() as ViewWindowNeedEnergyOrResources;
				_vwnir.InitWindow(false);
				UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources.ToString());

				return;
			}

			// On success the task is disabled and the row is dropped from the list and destroyed.
			// The node becomes the active task and its panel cell is destroyed. ComplateTask runs
			// only when the task window deactivates, and the panel cell destroy is repeated at
			// that point.
			m_ViewTaskWindow.Close();
			taskNode.DisableTask();

			ViewCellTaskGreed _vctg = viewCellTaskGreed.GetComponent<ViewCellTaskGreed>();
			allViewCellTaskGreed.Remove(_vctg);
			_vctg.UnloadIconTaskSprite();
			Destroy(_vctg.gameObject);

			TaskManager.Instance.GetActiveTaskNode = taskNode;
			_vwtp.DestroyCell(taskNode.NameTask);
			m_ViewTaskWindow.AddOnDeactivateWindowEvent(() => { ComplateTask(taskNode); _vwtp.DestroyCell(taskNode.NameTask); });
		});

		// The panel cell gets a predicate that reruns both checks each time it is evaluated.
		_vwtp.SetNewCell(taskNode.NameImageForTask, taskNode.NameTask, () => CheckValueCurrency(taskNode.countCurrency, taskNode.currency) && CheckValueResources(taskNode.countCurrency, taskNode.currency), viewCellTaskGreed.GetComponent<ViewCellTaskGreed>());
		// The panel's start action runs the same checks and cleanup as the buy button. It does not
		// close the task window, and it runs ComplateTask at once.
		System.Action action = () =>
		{
			if (!CheckValueCurrency(taskNode.countCurrency, taskNode.currency))
			{
				ViewWindowNeedEnergyOrResources _vwnir = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources).GetViewWindow() as ViewWindowNeedEnergyOrResources;
				_vwnir.InitWindow(true);
				UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources.ToString());
				return;
			}

			if (!CheckValueResources(taskNode.countCurrency, taskNode.currency))
			{
				ViewWindowNeedEnergyOrResources _vwnir = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources).GetViewWindow() as ViewWindowNeedEnergyOrResources;
				_vwnir.InitWindow(false);
				UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources.ToString());
				return;
			}

			taskNode.DisableTask();

			ViewCellTaskGreed _vctg = viewCellTaskGreed.GetComponent<ViewCellTaskGreed>();
			allViewCellTaskGreed.Remove(_vctg);
			_vctg.UnloadIconTaskSprite();
			Destroy(_vctg.gameObject);

			TaskManager.Instance.GetActiveTaskNode = taskNode;
			_vwtp.DestroyCell(taskNode.NameTask);

			ComplateTask(taskNode);
		};
		_vwtp.OnButtonStartTask(taskNode.NameTask, taskNode.NameImageForTask.ToString(), action);
	}


	public void CreateViewCellTaskGreed(TaskNode taskNode)
	{
		// Clones the inactive template, so Init must already have set m_content.
		GameObject cell = Object.Instantiate(m_cacheViewCellTaskGreed.gameObject);
		cell.transform.SetParent(m_content, false);
		cell.SetActive(true);
		ViewCellTaskGreed viewCellTaskGreed = cell.GetComponent<ViewCellTaskGreed>();

		allViewCellTaskGreed.Add(viewCellTaskGreed);
		onButtonBuy(viewCellTaskGreed, taskNode);
	}

	/// <summary>
	/// Picks the action sequence by task subtype. The checks are separate ifs, so a node matching
	/// several types keeps the last match. A null sequence is logged and still passed to
	/// ActionManager.
	/// </summary>
	private void ComplateTask(TaskNode taskNode)
	{
		DialogueSequence sequenceTask = null;

		if (taskNode is NodeInspector.DialogueNodes.TaskUpgradeObject)
		{
			sequenceTask = (taskNode as TaskUpgradeObject).ActionUpgrade;
		}
		if (taskNode is NodeInspector.DialogueNodes.TaskBuyObject)
		{
			sequenceTask = (taskNode as TaskBuyObject).ActionCreate;
		}
		if (taskNode is NodeInspector.DialogueNodes.TaskDeleteObjectFromLocation)
		{
			sequenceTask = (taskNode as TaskDeleteObjectFromLocation).ActionDelete;
		}
		if (taskNode is NodeInspector.DialogueNodes.TaskStandard)
		{
			sequenceTask = (taskNode as NodeInspector.DialogueNodes.TaskStandard).Action;
		}
		if (sequenceTask == null)
		{
			Debug.LogError("[ViewTaskGreed:ComplateTask]: Action is NULL.");
		}

		ActionManager.Instance.LoadAction(sequenceTask);
		ActionManager.Instance.StartAction();

		// The coins are charged only when the task chain finishes, through a handler added to the
		// static event on each call.
		NodeInspector.DialogueNodes.EventAllComplate.onFinishTaskChain += delegate
		{
			BuyTask(taskNode.countCurrency, taskNode.currency);
		};

	}

	/// <summary>
	/// Calls EditSoftCurrencyCount with false for every coins entry's negated count. Other
	/// currencies are skipped.
	/// </summary>
	private void BuyTask(List<int> countCurrency, List<WorldConstance.Currency> currency)
	{
		for (int i = 0; i < currency.Count; i++)
		{
			if (currency[i].ToString() == WorldConstance.Currency.coins.ToString())
			{
				Profile.EditSoftCurrencyCount(-countCurrency[i], false);
			}
		}
	}
}

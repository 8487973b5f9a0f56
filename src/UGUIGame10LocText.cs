/*
 * Shows a localized string on the attached UI Text. It looks the string up through the LocManager
 * singleton by locID when that is positive, otherwise by the locType field. The text refreshes on
 * Start, on OnEnable and after each setter, with "<br>" turned into newlines and a null or empty
 * result clearing the text.
 */
using UnityEngine;

public class UGUIGame10LocText : MonoBehaviour
{
	public int locID;

	public LocType locType;

	public void SetLocId(int id)
	{
		locID = id;
		UpdateText();
	}

	private void OnEnable()
	{
		UpdateText();
	}

	public void RefreshText()
	{
		string text = string.Empty;
		if (locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocType)locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (text != null && text.Length > 0)
		{
			GetComponent<UnityEngine.UI.Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<UnityEngine.UI.Text>().text = string.Empty;
		}
	}

	public void SetLocType(LocType type)
	{
		// This stores the type in locID rather than locType, so for any positive value it takes
		// precedence over locType afterwards.
		locID = (int)type;
		UpdateText();
	}

	public void UpdateText()
	{
		string text = string.Empty;
		// Zero or a negative locID falls back to locType.
		if (locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocType)locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (text != null && text.Length > 0)
		{
			GetComponent<UnityEngine.UI.Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<UnityEngine.UI.Text>().text = string.Empty;
		}
	}

	public void SetId(int id)
	{
		locID = id;
		UpdateText();
	}

	public void SetType(LocType type)
	{
		locID = (int)type;
		UpdateText();
	}

	private void Start()
	{
		UpdateText();
	}
}

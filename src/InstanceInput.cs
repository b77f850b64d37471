using UnityEngine;

/// <summary>
/// One shared text input: the caller resets it, sets its limit and submit handler, then selects it.
/// View: Resources/Popup/InstanceInput.prefab (child Input with UIInput).
/// </summary>
public class InstanceInput : MonoBehaviour
{
	private static InstanceInput _instance = null;

	public static InstanceInput Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject prefab = Resources.Load<GameObject>("Popup/InstanceInput");
				GameObject obj = Object.Instantiate(prefab);
				obj.name = "InstanceInput";
				_instance = obj.GetComponent<InstanceInput>();
				_instance._input = obj.transform.Find("Input").GetComponent<UIInput>();
			}
			return _instance;
		}
	}

	private UIInput _input;

	public UIInput GetInput()
	{
		return _input;
	}

	public void Reset()
	{
		_input.value = "";
		_input.characterLimit = 0;
		_input.onSubmit.Clear();
	}

	public void SetOnSubmit(EventDelegate del)
	{
		_input.onSubmit.Clear();
		_input.onSubmit.Add(del);
	}

	/// <summary>
	/// Opens the keyboard on the input.
	/// </summary>
	public void Select()
	{
		_input.isSelected = true;
	}

	public string GetString()
	{
		return _input.value;
	}
}

// Stand-in for NGUI's UIInput (NGUI not included): no keyboard; Type(text) is how the host and tests enter text.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : UIWidgetContainer
{
	public static UIInput current;
	public static UIInput selection;

	public UILabel mLabel;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private string mValue = "";
	private string mDefaultText;

	// The label showing the text: set, or the first UILabel under the input.
	public UILabel label
	{
		get
		{
			if (mLabel == null)
				mLabel = GetComponentInChildren<UILabel>(true);
			return mLabel;
		}
		set { mLabel = value; }
	}

	public string defaultText
	{
		get
		{
			if (mDefaultText == null && label != null)
				mDefaultText = label.text;
			return mDefaultText ?? "";
		}
		set
		{
			mDefaultText = value;
			UpdateLabel();
		}
	}

	// Setting a different value updates the label and runs onChange.
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null)
				value = "";
			if (mValue == value)
				return;
			if (mDefaultText == null && label != null)
				mDefaultText = label.text;
			mValue = value;
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value)
				UICamera.selectedObject = gameObject;
			else if (isSelected)
				UICamera.selectedObject = null;
		}
	}

	public void UpdateLabel()
	{
		UILabel l = label;
		if (l != null)
			l.text = string.IsNullOrEmpty(mValue) ? (mDefaultText ?? l.text) : mValue;
	}

	protected void ExecuteOnChange()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}

	// Runs onSubmit with UIInput.current set to this input.
	public void Submit()
	{
		if (current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onSubmit);
			}
			finally
			{
				current = null;
			}
		}
	}

	// The person types text into this input and presses return: it is selected, the text (kept to
	// characterLimit) becomes the value, onChange runs if it changed, then onSubmit.
	public void Type(string text)
	{
		isSelected = true;
		value = Validate(text ?? "");
		Submit();
	}

	private string Validate(string text)
	{
		string result = text;
		if (characterLimit > 0 && result.Length > characterLimit)
			result = result.Substring(0, characterLimit);
		return result;
	}

	internal static void OnSelected(GameObject go)
	{
		selection = go != null ? go.GetComponent<UIInput>() : null;
	}

	internal static void ResetState()
	{
		current = null;
		selection = null;
	}
}

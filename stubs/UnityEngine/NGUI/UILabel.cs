// Stand-in for NGUI's UILabel (NGUI not included): the text it shows.

public class UILabel : UIWidget
{
	private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

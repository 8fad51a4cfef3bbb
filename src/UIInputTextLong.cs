using UnityEngine;

/// <summary>
/// Input field for a long text (the admin message of pnl_Admin_Msg): an NGUI input that takes up
/// to maxLength characters (1000 unless the scene sets another value), where the other inputs are
/// held to short names and passwords.
/// </summary>
public class UIInputTextLong : UIInput
{
	public int maxLength = 1000;

	void Awake()
	{
		maxChars = maxLength;
	}
}

/// <summary>
/// Type of a battle chat line; the value is the tab of pnl_Battle_Chat that shows it.
/// </summary>
public class EN_Log_Type {

	/// <summary>
	/// Battle log tab (pnl_Battle_Chat TYPE_BATTLE).
	/// </summary>
	public const int EN_LOG_TYPE_BATTLE = 2;
}

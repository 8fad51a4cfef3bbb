/// <summary>
/// Event codes the server pushes (PhotonServer.OnEvent); ACTIVITY and SET_MARK are also sent as
/// operations, so the range stays clear of ClientServerOprCode and of the raw codes.
/// </summary>
public enum ClientEvenOprCode : byte
{
	ACTIVITY = 130,
	END_BATTLE = 131,
	CHAT_MSG = 132,
	SET_MARK = 133,
	STOP_MOVE_EVENT = 134,
	END_BAHLE = 135,
	DROP = 136,
	DROP_OUT = 137,
	MEDICAL = 138,
	CHAR_WEAPON_CHANGE = 139,
	START_MOVE_TIMER = 140,
	UPDATE_TURN_TIME = 141
}

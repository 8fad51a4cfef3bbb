// Stand-in for Holoville.HOTween (HOTween tweening library). src/ only names the namespace
// (pnl_Battle_Menu_Main_Button's using line) and starts no tween, so the class has no members.
namespace Holoville.HOTween
{
	public static class HOTween
	{
	}
}

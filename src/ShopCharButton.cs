using UnityEngine;

public class ShopCharButton : MonoBehaviour
{
	private UISprite s_bg;
	private UILabel l_txt;
	
	void Start()
	{
		s_bg = this.transform.FindChild("Background").GetComponent<UISprite>();
		l_txt = this.transform.FindChild("Label").GetComponent<UILabel>();
	}
	
	// метод вызывается когда кнопка нажата, соответственно надпись модифицируется в на темную тему и шрифт меняется
	public void Check()
	{
		s_bg.spriteName = "shop_beg_y_p";
		l_txt.font = pnl_Battle_Menu_Main_Button.pbmmb.helios_18b;
		
		l_txt.MakePixelPerfect();
		
		if(l_txt.GetComponent<FontResizer>())
		{
			l_txt.GetComponent<FontResizer>().Resize();
		}
		
		// The pressed state uses a darker brown text than the unpressed state.
		l_txt.color = new Color32(94, 61, 0, 255);
	}
	// метод вызывается когда кнопка НЕНажата, соответственно надпись модифицируется в на светлую тему и шрифт меняется
	public void NoCheck()
	{
		s_bg.spriteName = "shop_beg_y_n";
		l_txt.font = pnl_Battle_Menu_Main_Button.pbmmb.helios_16;
		
		l_txt.MakePixelPerfect();
		
		if(l_txt.GetComponent<FontResizer>())
		{
			l_txt.GetComponent<FontResizer>().Resize();
		}
		
		l_txt.color = new Color32(69, 47, 7, 255);
	}
}

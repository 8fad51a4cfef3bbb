/*
 * Runs the settings window: Start fills the resolution and quality lists from the screen and
 * quality settings and loads the controls from SettingManager's current values. Show moves the
 * panel into view and takes a SettingManager snapshot. Apply saves the controls, warns about
 * graphics changes in the game menu and snapshots again, while Revert asks SettingManager to reset
 * and reloads the controls. Every button hides the panel by moving it far off screen and clearing
 * SettingManager.show_settings. LateUpdate keeps each volume checkbox and its slider in agreement.
 */
using UnityEngine;
using Manager;
using DRADELOR.Events;

public class pnl_Settings : MonoBehaviour
{

	private BasicControl b_close;
	private BasicControl b_revert;
	private BasicControl b_apply;

	private UIPopupList p_quality;
	private UIPopupList p_resolution;
	private UIPopupList p_antialiasing;

	private UICheckbox c_fullscreen;
	private UISlider s_brightness;

	private UICheckbox c_music;
	private UICheckbox c_sound;

	private UISlider s_music;
	private UISlider s_sound;

	private UIPopupList p_language;

	private UICheckbox c_batle_chat;

	/// <summary>
	/// Resolution popup entries are built in this array's order, so the index that Apply sends
	/// matches a position here.
	/// </summary>
	private Resolution[] resolutions;

	void Start()
	{
		resolutions= Screen.resolutions;

		b_close = transform.FindChild("B_Close").GetComponent<BasicControl>();
		b_close.addEventListener("button_click", ButtonClickHandler);

		b_revert = transform.FindChild("B_Revert").GetComponent<BasicControl>();
		b_revert.addEventListener("button_click", ButtonClickHandler);

		b_apply = transform.FindChild("B_Apply").GetComponent<BasicControl>();
		b_apply.addEventListener("button_click", ButtonClickHandler);

		p_quality = transform.FindChild("Popup_Graphics").GetComponent<UIPopupList>();
		p_resolution = transform.FindChild("Popup_Resolution").GetComponent<UIPopupList>();
		p_antialiasing = transform.FindChild("Popup_Allising").GetComponent<UIPopupList>();
		p_language = transform.FindChild("Popup_Lang").GetComponent<UIPopupList>();

		s_brightness= transform.FindChild("Light_Slider").GetComponent<UISlider>();
		s_music= transform.FindChild("Musik_Slider").GetComponent<UISlider>();
		s_sound= transform.FindChild("Sound_Slider").GetComponent<UISlider>();

		c_fullscreen= transform.FindChild("win_Checkbox").GetComponent<UICheckbox>();
		c_music= transform.FindChild("musik_Checkbox").GetComponent<UICheckbox>();
		c_sound= transform.FindChild("sound_Checkbox").GetComponent<UICheckbox>();
		c_batle_chat= transform.FindChild("chat_Checkbox").GetComponent<UICheckbox>();

		p_resolution.items= new System.Collections.Generic.List<string>();
		foreach(Resolution res in resolutions)
		{
			p_resolution.items.Add(res.width+"x"+res.height);
		}

		p_quality.items= new System.Collections.Generic.List<string>();
		foreach(string name in QualitySettings.names)
		{
			p_quality.items.Add(name);
		}

		// Curent_Quality is used as a list index and must lie within the range of
		// QualitySettings.names, or the indexer throws.
		p_quality.selection= p_quality.items[SettingManager.Curent_Quality];

		// A stored value of 1 leaves the fullscreen box unchecked; any other value checks it.
		if(SettingManager.Curent_Full_Screen == 1)
		{
			c_fullscreen.isChecked= false;
		}
		else
		{
			c_fullscreen.isChecked= true;
		}

		s_music.sliderValue= SettingManager.Curent_Music_Voll;
		s_sound.sliderValue= SettingManager.Curent_Sound_Voll;
		s_brightness.sliderValue = SettingManager.Curent_Brightness;

		// A volume at or below 0.001 counts as muted.
		if(s_music.sliderValue <= 0.001f)
		{
			c_music.isChecked= false;
		}
		else
		{
			c_music.isChecked= true;
		}

		if(s_sound.sliderValue <= 0.001f)
		{
			c_sound.isChecked= false;
		}
		else
		{
			c_sound.isChecked= true;
		}

		
		if(SettingManager.Curent_Batle_Chat == 1)
		{
			c_batle_chat.isChecked = true;
		}
		else
		{
			c_batle_chat.isChecked = false;
		}


	}

	void ButtonClickHandler(object target, System.EventArgs args)
	{
		if(target == b_close)
		{
			// The panel is parked at x -10000 rather than disabled, and Show brings it back to the
			// origin.
			transform.localPosition= new Vector3(-10000,0,-400);
			SettingManager.show_settings = false;
		}
		else if(target == b_apply)
		{

			// IndexOf returns -1 when a popup's selection text is not among its items.
			SettingManager.SaveSettings(
				p_quality.items.IndexOf(p_quality.selection),
				p_resolution.items.IndexOf(p_resolution.selection),
				c_fullscreen.isChecked,
				s_music.sliderValue,
				s_sound.sliderValue,
				c_batle_chat.isChecked,
				s_brightness.sliderValue
				);
			
			// The alert check runs after SaveSettings and before SaveTemp, which Show also calls
			// when the panel opens.
			if(Application.loadedLevelName == "game_menu" && GetGraphicChang())
			{
				InterfaseManager.ShowServerMsg(Utilit.Localizer.GetText("global.setting_alert"));
			}
			SettingManager.SaveTemp();
			transform.localPosition= new Vector3(-10000,0,-400);
			SettingManager.show_settings = false;

		}
		else if(target == b_revert)
		{
			ResetSetting ();
			transform.localPosition= new Vector3(-10000,0,-400);
			SettingManager.show_settings = false;
		}
	}

	void LateUpdate() {

		// While a slider's isCheng is false, its checkbox drives it: unchecked forces 0, and
		// checked lifts a muted slider to 0.5.
		if (!s_sound.isCheng)
		{
			if(!c_sound.isChecked)
			{
				if(s_sound.sliderValue > 0.001f)
				{
					s_sound.sliderValue = 0f;
				}
			}
			else if(s_sound.sliderValue <= 0.001f)
			{
				s_sound.sliderValue = 0.5f;
			}
		}

		if(!s_music.isCheng)
		{
			if(!c_music.isChecked)
			{
				if(s_music.sliderValue > 0.001f)
				{
					s_music.sliderValue = 0f;
				}
			}
			else if(s_music.sliderValue <= 0.001f)
			{
				s_music.sliderValue = 0.5f;
			}
		}


		// The slider then sets the checkbox, so this pass must follow the one above. With isCheng
		// false, unchecking music at slider 0.7 first drops the slider to 0, and the box stays
		// unchecked. Without the first pass, the 0.7 would recheck the box.
		if(s_music.sliderValue <= 0.001f)
		{
			c_music.isChecked= false;
		}
		else if (s_music.sliderValue > 0.001f && !c_music.isChecked)
		{
			c_music.isChecked= true;
		}

		if(s_sound.sliderValue <= 0.001f)
		{
			c_sound.isChecked= false;
		}
		else if (s_sound.sliderValue > 0.001f && !c_sound.isChecked)
		{
			c_sound.isChecked= true;
		}

	}

	public void Show()
	{
		SettingManager.show_settings = true;
		transform.localPosition = new Vector3(0, 0, -400);
		SettingManager.SaveTemp ();
	}

	void ResetSetting()
	{
		// Only fullscreen, the two volumes and battle chat are reloaded from the reset values
		// here.
		SettingManager.Reset();

		if(SettingManager.Curent_Full_Screen == 1)
		{
			c_fullscreen.isChecked= false;
		}
		else
		{
			c_fullscreen.isChecked= true;
		}
		
		s_music.sliderValue= SettingManager.Curent_Music_Voll;
		s_sound.sliderValue= SettingManager.Curent_Sound_Voll;
		
		if(s_music.sliderValue <= 0.001f)
		{
			c_music.isChecked= false;
		}
		else
		{
			c_music.isChecked= true;
		}
		
		if(s_sound.sliderValue <= 0.001f)
		{
			c_sound.isChecked= false;
		}
		else
		{
			c_sound.isChecked= true;
		}


		if(SettingManager.Curent_Batle_Chat == 1)
		{
			c_batle_chat.isChecked = true;
		}
		else
		{
			c_batle_chat.isChecked = false;
		}
	}

	public bool GetGraphicChang()
	{
		// Against the snapshot that Show took on open.
		return SettingManager.temp_quality != SettingManager.Curent_Quality || SettingManager.temp_resolution != SettingManager.Curent_Resolution;
	}


}

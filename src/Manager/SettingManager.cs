/*
 * Persists graphics, audio and chat options in PlayerPrefs through static properties and applies
 * them at startup. FirstCheck fills in missing keys with defaults and applies full screen,
 * resolution and quality. FirstCheckAndroid fills in only brightness, volumes and chat.
 * SaveSettings writes a whole set of values and raises setSaveEvent. SaveTemp and Reset copy the
 * stored values into the temp fields and write them back, so SaveTemp has to run before any edits
 * that Reset should undo.
 */
using UnityEngine;
using Models;
using Utilit;

namespace Manager
{
    public class SettingManager : MonoBehaviour {
        public static bool show_settings = false;

        /// <summary>
        /// Each property reads and writes its PlayerPrefs key directly, with no caching. A missing
        /// key reads as 0, which is why FirstCheck seeds the keys before anything else reads them.
        /// </summary>
        public static int Curent_Quality {
            get {
                return PlayerPrefs.GetInt("Curent_Quality");
            }
            set {
                PlayerPrefs.SetInt("Curent_Quality", value);
            }
        }

        public static int Curent_Resolution {
            get {
                return PlayerPrefs.GetInt("Curent_Resolution");
            }
            set {
                PlayerPrefs.SetInt("Curent_Resolution", value);
            }
        }

        public static int Curent_Antialiasing {
            get {
                return PlayerPrefs.GetInt("Curent_Antialiasing");
            }
            set {
                PlayerPrefs.SetInt("Curent_Antialiasing", value);
            }
        }

        public static float Curent_Brightness {
            get {
                return PlayerPrefs.GetFloat("Curent_Brightness");
            }
            set {
                PlayerPrefs.SetFloat("Curent_Brightness", value);
            }
        }

        public static float Curent_Music_Voll {
            get {
                return PlayerPrefs.GetFloat("Curent_Music_Voll");
            }
            set {
                PlayerPrefs.SetFloat("Curent_Music_Voll", value);
            }
        }

        public static float Curent_Sound_Voll {
            get {
                return PlayerPrefs.GetFloat("Curent_Sound_Voll");
            }
            set {
                PlayerPrefs.SetFloat("Curent_Sound_Voll", value);
            }
        }

        public static int Curent_Batle_Chat {
            get {
                return PlayerPrefs.GetInt("Curent_Batle_Chat");
            }
            set {
                PlayerPrefs.SetInt("Curent_Batle_Chat", value);
            }
        }

        public static int Curent_Full_Screen
        {
            get
            {
                return PlayerPrefs.GetInt("Curent_Full_Screen");
            }
            set
            {
                PlayerPrefs.SetInt("Curent_Full_Screen", value);
            }
        }

        public static void FirstCheck() {            
            // On the first launch, with no full-screen key stored, the game is forced to full
            // screen and the flag is stored as 1. Otherwise the stored flag decides: 1 means full
            // screen and any other value means windowed.
            if (!PlayerPrefs.HasKey("Curent_Full_Screen"))
            {
                Screen.fullScreen = true;

                PlayerPrefs.SetInt("Curent_Full_Screen", 1);
            }
            else
            {
                if (Curent_Full_Screen == 1)
                {
                    Screen.fullScreen = true;
                }
                else
                {
                    Screen.fullScreen = false;
                }
               
            }

            if (!PlayerPrefs.HasKey("Curent_Brightness")) {
                PlayerPrefs.SetFloat("Curent_Brightness",0.5f);
            }
			
			if (!PlayerPrefs.HasKey("Curent_Music_Voll")) {
				PlayerPrefs.SetFloat("Curent_Music_Voll",1f);
			}
			
			if (!PlayerPrefs.HasKey("Curent_Sound_Voll")) {
				PlayerPrefs.SetFloat("Curent_Sound_Voll",1f);
			}
			
			if (!PlayerPrefs.HasKey("Curent_Batle_Chat")) {
				PlayerPrefs.SetInt("Curent_Batle_Chat",1);
			}

            // With no stored resolution, the desktop resolution is applied in full screen and its
            // position in Screen.resolutions is stored. If no entry matches exactly, the key stays
            // unset and later reads as 0.
            if (!PlayerPrefs.HasKey("Curent_Resolution"))
            {
                int cur_dem_x = Screen.currentResolution.width;
                int cur_dem_y = Screen.currentResolution.height;

                Screen.SetResolution(cur_dem_x, cur_dem_y, true);

                Resolution[] all_rez = (Resolution[])Screen.resolutions;

                for (int i = 0; i < all_rez.Length; i++)
                {
                    Resolution tm = all_rez[i];

                    if (cur_dem_x == tm.width && cur_dem_y == tm.height)
                    {
                        PlayerPrefs.SetInt("Curent_Resolution", i);
                        break;
                    }
                }

                Debug.Log(Curent_Resolution + " - " + Curent_Full_Screen);
            }
            else {
                // A stored index of -1 selects a fixed 1024x768 mode instead of an entry from the
                // resolution list.
                if (Curent_Resolution == -1)
                {
                    Screen.SetResolution(1024, 768, !Screen.fullScreen);
                }
                else
                {
                    bool FullScreen = false;

                    if (Curent_Full_Screen == 0)
                    {
                        FullScreen = false;
                    }
                    else {
                        FullScreen = true;
                    }

                    Resolution[] Res_list = (Resolution[])Screen.resolutions;

                    // An index outside the current list falls back to the desktop size. An entry
                    // smaller than 800x600 in either dimension is raised to 800x600, so a stored
                    // 640x480 entry is applied as 800x600.
                    if (Curent_Resolution < 0 || Curent_Resolution >= Res_list.Length)
                    {
                        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, FullScreen);
                    }
                    else if (Res_list[Curent_Resolution].width < 800 || Res_list[Curent_Resolution].height < 600)
                    {

                        Screen.SetResolution(800, 600, FullScreen);
                    }
                    else
                    {
                        Screen.SetResolution(Res_list[Curent_Resolution].width, Res_list[Curent_Resolution].height, FullScreen);

                    }
                }
            }

            // Quality defaults to the last level in QualitySettings.names; for example, six names
            // give level 5. The value is stored first and then read back through Curent_Quality to
            // apply it.
            if (!PlayerPrefs.HasKey("Curent_Quality"))
            {
                PlayerPrefs.SetInt("Curent_Quality", ((string[])QualitySettings.names).Length-1);
                QualitySettings.SetQualityLevel(Curent_Quality);
            }
            else
            {
                QualitySettings.SetQualityLevel(Curent_Quality);
            }
        }

		/// <summary>
		/// Seeds the same keys as FirstCheck except the display ones, but sets both volumes to 0.5
		/// instead of 1, and applies nothing to the screen.
		/// </summary>
		public static void FirstCheckAndroid() {
			if (!PlayerPrefs.HasKey("Curent_Brightness")) {
				PlayerPrefs.SetFloat("Curent_Brightness",0.5f);
			}
			
			if (!PlayerPrefs.HasKey("Curent_Music_Voll")) {
				PlayerPrefs.SetFloat("Curent_Music_Voll",0.5f);
			}
			
			if (!PlayerPrefs.HasKey("Curent_Sound_Voll")) {
				PlayerPrefs.SetFloat("Curent_Sound_Voll",0.5f);
			}
			
			if (!PlayerPrefs.HasKey("Curent_Batle_Chat")) {
				PlayerPrefs.SetInt("Curent_Batle_Chat",1);
			}
		}

        public static event System.Action<int> setSaveEvent;

        /// <summary>
        /// q, r and bw are stored unchanged, and chat becomes 1 or 0. The method only writes
        /// PlayerPrefs and does not apply resolution or quality itself. It leaves antialiasing
        /// untouched and finally raises setSaveEvent with 1 for listeners.
        /// </summary>
        public static void SaveSettings(int q, int r, bool fs, float mw, float sw, bool chat, float bw) {

            Curent_Quality  = q;
            Curent_Resolution = r;

            Curent_Full_Screen = fs == true ? 0 : 1;

            Curent_Music_Voll = mw;
            Curent_Sound_Voll = sw;

            Curent_Batle_Chat = chat == true ? 1 : 0;

            Curent_Brightness = bw;

            Debug.Log("Save Setting Ok");

            if(setSaveEvent != null) setSaveEvent(1);
        }
		
		//TEMP
		public static int temp_quality;
		public static int temp_resolution;
		public static int temp_antialising;
		
		public static float temp_brightness;
		public static float temp_m_vol;
		public static float temp_s_vol;
		
		public static int temp_b_chat;
        public static int temp_fs;

		/// <summary>
		/// The snapshot includes antialiasing, which SaveSettings never writes, so Reset writes it
		/// back as well.
		/// </summary>
		public static void SaveTemp() {
			temp_quality = Curent_Quality;
			temp_resolution = Curent_Resolution;
			temp_antialising = Curent_Antialiasing;
			
			temp_brightness = Curent_Brightness;
			temp_m_vol = Curent_Music_Voll;
			temp_s_vol = Curent_Sound_Voll;
			
			temp_b_chat = Curent_Batle_Chat;

            temp_fs = Curent_Full_Screen;
		}
		
		/// <summary>
		/// Writes every temp field back to PlayerPrefs. If SaveTemp was never called, the static
		/// fields still hold their default of 0, so every setting is stored as 0.
		/// </summary>
		public static void Reset() {
			Curent_Quality = temp_quality;
			Curent_Resolution = temp_resolution;
			Curent_Antialiasing = temp_antialising;
			
			Curent_Brightness = temp_brightness;
			Curent_Music_Voll = temp_m_vol;
			Curent_Sound_Voll = temp_s_vol;
			
			Curent_Batle_Chat = temp_b_chat;

            Curent_Full_Screen = temp_fs;
		}
    }
}

/*
 * Keeps a health bar above a tracked player in screen space and shows a detail panel with that
 * character's stats. Init must run before the first Update, since Update reads pm and its
 * character data. Two independent switches drive visibility: isShow gates the bar, and the panel's
 * position (x = -5000 means hidden, origin means shown) gates the details. UpdateInfo fills the
 * panel for one of two indicator types and raises ChengInfoColorEvent with a team colour, which
 * SetColor also raises before toggling the panel.
 */
using Models;
using UnityEngine;
/// <summary>
/// Класс отвечающий за индикаторы хп и информацию о войне в тестовом бою
/// </summary>
public class TestIndicator : MonoBehaviour
{
    /// <summary>
    /// Raised with the Color boxed as the sender and null event args, so subscribers must cast
    /// sender back to Color.
    /// </summary>
    public event System.EventHandler ChengInfoColorEvent;
    GameObject go;
    playerMove pm;
    bool isShow;
    UISlider lifeSlide;
    UILabel info;
    UILabel dmg;
    UILabel acur;
    UILabel dist;
    UILabel life;
    UISprite s_1;
    UISprite s_2;
    UISprite s_3;
    /// <summary>
    /// Parent of the detail labels and sprites; moving it is the only way the panel is shown or
    /// hidden.
    /// </summary>
    Transform t_info;

    void Awake()
    {
        // Each lookup assumes the named child exists under this object; a missing child makes
        // Awake throw.
        lifeSlide = (UISlider)transform.FindChild("Progress Bar").gameObject.GetComponent("UISlider");
        info = (UILabel)transform.FindChild("info").FindChild("p_info").gameObject.GetComponent("UILabel");
        dmg = (UILabel)transform.FindChild("info").FindChild("p_dmg").gameObject.GetComponent("UILabel");
        acur = (UILabel)transform.FindChild("info").FindChild("p_acur").gameObject.GetComponent("UILabel");
        dist = (UILabel)transform.FindChild("info").FindChild("p_dist").gameObject.GetComponent("UILabel");
        life = (UILabel)transform.FindChild("info").FindChild("p_life").gameObject.GetComponent("UILabel");
        s_1 = (UISprite)transform.FindChild("info").FindChild("dmgIco").gameObject.GetComponent("UISprite");
        s_2 = (UISprite)transform.FindChild("info").FindChild("acur").gameObject.GetComponent("UISprite");
        s_3 = (UISprite)transform.FindChild("info").FindChild("lvlico").gameObject.GetComponent("UISprite");
        t_info = transform.FindChild("info");
        // The panel starts hidden by being parked far off-screen rather than deactivated.
        t_info.localPosition = new Vector3(-5000, 0, 0f);
    }

    void Start()
    {
    }

    /// <summary>
    /// инициализация,задаётся привязка к игроку g,t скрыт информер или показан
    /// </summary>
    /// <param name="g">G.</param>
    /// <param name="t">T.</param>
    public void Init(GameObject g, int t)
    {
        go = g;
        pm = go.GetComponent<playerMove>();
        // Registers this indicator on the player's component so playerMove can reach it back.
        pm.ti = this;

        // Any value other than 1 leaves the bar hidden until IsShow is called.
        if (t == 1)
            IsShow();
    }

    /// <summary>
    /// Besides placement, fills the bar with current life over max life, where max is base life
    /// plus the add value for the bought life skill level; for example 50 / (80 + 20) gives 0.5.
    /// </summary>
    void Update()
    {
        if (pm.chr.curentLife > 0 && isShow)
        {
            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(go.transform.position);//позиция яигрка на экране
            float dist = Vector3.Distance(Camera.mainCamera.transform.position, go.transform.position);//расстояние до камеры
            //позиция индикатора, смещение
            screenPos.x = screenPos.x - Screen.width * 0.5f;
            screenPos.y = screenPos.y - Screen.height * 0.5f;
            screenPos.x -= 35;
            // Screen coordinates are shifted so the screen centre is the origin, then nudged up
            // less as the player gets farther away; for example, on 1024x768 with the player at
            // (612, 484) and 20 units from the camera, x goes 100, 65, then 68.25, and y goes 100,
            // 230, then about 243.8.
            float fact = 768f / Screen.height;
            screenPos.y += (180 - (dist * (2.5f * fact)));
            screenPos.x = screenPos.x + screenPos.x * 0.05f;
            screenPos.y = screenPos.y + screenPos.y * 0.06f;
            transform.localPosition = screenPos;
            transform.localScale = new Vector3(1, 1, 1);
            //заполнение индикатора хп
            lifeSlide.sliderValue = pm.chr.curentLife / ((float)pm.chr.ch_sk_life + (float)Utilit.SkillsConfigParser._skillsList["life"][pm.chr.ch_skill_buy.skill_life_lvl].add);
        }
        else
        {
            // A dead player or a hidden indicator keeps the bar off-screen every frame.
            transform.localPosition = new Vector3(-5000, 0, 0f);
        }
    }

    /// <summary>
    /// обновить информер
    /// </summary>
    /// <param name="mti">Mti.</param>
    public void UpdateInfo(mdl_Test_Indicator mti)
    {
        // The panel is revealed only when the global info flag is set; otherwise its position is
        // left as it was.
        if (MainInterfase.isInfoShow)
        {
            t_info.localPosition = new Vector3(0, 0, 0);
        }

        info.text = mti.ply_name + "\n" + mti.ch_name + "(" + mti.ch_lvl + ")\n";
        Color col = Color.white;

        // Type 1 shows life and two damage ranges with armour in the own-team colour.
        if (mti.ind_type == 1)
        {
            s_1.spriteName = "demage";
            s_2.spriteName = "armor";
            s_3.spriteName = "dalnost";
            life.text = mti.cur_life + "/" + mti.max_life;
            dmg.text = mti.current_dmg[0] + "-" + mti.current_dmg[1] + "\n" + mti.current_dmg[2] + "-" + mti.current_dmg[3];
            acur.text = mti.arrmor + "";
            dist.text = mti.max_dist + "";
            col = ControlManager.mapManager.myTeamColor;
        }
        else if (mti.ind_type == 2)
        {
            // Type 2 shows one damage range with accuracy and shooting distance in the other-team
            // colour; for any other type only the name line changes and the colour sent is white.
            s_1.spriteName = "demage";
            s_2.spriteName = "tochnost";
            s_3.spriteName = "dalnost";
            life.text = "";
            dmg.text = mti.dmg[0] + "-" + mti.dmg[1];
            acur.text = mti.acur + "%";
            dist.text = mti.shoot_dist + "";
            col = ControlManager.mapManager.OtheTeamColor;
        }

        if (ChengInfoColorEvent != null)
        {
            ChengInfoColorEvent(col, null);
        }
    }

    /// <summary>
    /// скрыть информер
    /// </summary>
    public void InfoHide()
    {
        t_info.localPosition = new Vector3(-5000, 0, 0);
    }

    public void Show()
    {
        t_info.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// сделать индикатор видимым
    /// </summary>
    public void IsShow()
    {
        isShow = true;
    }

    /// <summary>
    /// скрыть индикатор
    /// </summary>
    public void IsHide()
    {
        isShow = false;
    }

    /// <summary>
    /// установить цвет информера
    /// </summary>
    public void SetColor(Color clr)
    {
        if (ChengInfoColorEvent != null)
        {
            ChengInfoColorEvent(clr, null);
        }

        // Toggles the panel: a hidden panel is shown, and a shown one is hidden unless the global
        // info flag keeps it open.
        if (t_info.localPosition == new Vector3(-5000, 0, 0))
        {
            Show();
        }
        else if (t_info.localPosition == new Vector3(0, 0, 0) && !MainInterfase.isInfoShow)
        {
            InfoHide();
        }
    }

}

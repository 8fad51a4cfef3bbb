using UnityEngine;
using Models;

/// <summary>
/// Start needs children "Label" and "Background". If either is missing, FindChild returns null and
/// the call throws.
/// </summary>
public class pnl_User : Pnl_Basic
{
    public int ID = -1;

    public string name = string.Empty;

    public int status = 0;

    private UILabel nameTxt;
    UISprite statusSpr;

    // Use this for initialization
    void Start() {

        nameTxt = transform.FindChild("Label").GetComponent<UILabel>();
        statusSpr = transform.FindChild("Background").GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}

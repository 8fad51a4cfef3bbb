/*
 * Drives a four-slot character selection panel. Start wires four child buttons to one click
 * handler and resets the shared static slot state. AddCharToButton fills the slots in order with
 * character IDs, and ReUpdate or BReUpdate recolour and hide the buttons based on those IDs. A
 * click either asks the server to switch to the slot's character or, if that character is already
 * the controlled player, starts a move or shoot action according to the button's status. A second
 * click on the same slot within half a second points the camera at the player. All state is
 * static, so Start must run before any of the static methods are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRADELOR.Events;
using System;



public class pnl_Char_Panel : MonoBehaviour {

    private static BasicControl b_b1;
    private static BasicControl b_b2;
    private static BasicControl b_b3;
    private static BasicControl b_b4;
    /// <summary>
    /// Character ID per slot in button order; -1 marks an empty slot, and index i matches btnObj[i]
    /// and the button b_b(i+1).
    /// </summary>
    private static List<int> btn;
    public static List<GameObject> btnObj;
    /// <summary>
    /// Maps each cId passed to AddCharToButton to the button object that shows that character.
    /// </summary>
    public static Dictionary<int, GameObject> btnDic;

    public static int b1_ID = -1;
    public static int b2_ID = -1;
    public static int b3_ID = -1;
    public static int b4_ID = -1;
    /*
     *-1 - не запущен
     * 1 - b_1
     * 2 - b_2
     * 3 - b_3
     * 4 - b_4
     */
    public static int nowButtonClick = -1;
    /// <summary>
    /// Index of the next slot AddCharToButton will fill; Start resets it so the panel fills again
    /// from slot 0.
    /// </summary>
    private static int counter = 0;

    void Start() {
        // Static fields outlive this component, so they are reset here before the lists are
        // rebuilt.
        counter = 0;
        b1_ID = -1;
        b2_ID = -1;
        b3_ID = -1;
        b4_ID = -1;
        // All four buttons share ButtonClickHandler, which tells them apart by comparing the event
        // target with these fields.
        b_b1 = transform.FindChild("b_t1").GetComponent("BasicControl") as BasicControl;
        b_b1.addEventListener("button_click", ButtonClickHandler);
        b_b2 = transform.FindChild("b_t2").GetComponent("BasicControl") as BasicControl;
        b_b2.addEventListener("button_click", ButtonClickHandler);
        b_b3 = transform.FindChild("b_t3").GetComponent("BasicControl") as BasicControl;
        b_b3.addEventListener("button_click", ButtonClickHandler);
        b_b4 = transform.FindChild("b_t4").GetComponent("BasicControl") as BasicControl;
        b_b4.addEventListener("button_click", ButtonClickHandler);

        btn = new List<int>();
        btnObj = new List<GameObject>();
        btnDic = new Dictionary<int,GameObject>();

        // Seeds all four slots with -1, since the values were just reset, so every slot reads as
        // empty until AddCharToButton fills it.
        btn.Add(b1_ID);
        btn.Add(b2_ID);
        btn.Add(b2_ID);
        btn.Add(b2_ID);

        btnObj.Add(b_b1.gameObject);
        btnObj.Add(b_b2.gameObject);
        btnObj.Add(b_b3.gameObject);
        btnObj.Add(b_b4.gameObject);


    }

    /// <summary>
    /// Does nothing unless the map allows walking, and a button is only handled while allEndWalk is
    /// true. Example: clicking slot 2 whose character is not the current player clears the path and
    /// cells and calls SetChar(btn[1]). If it is the current player, status 1 calls MOVE_TO, status
    /// 2 calls SHOOT_TO, and any other status does nothing.
    /// </summary>
    void ButtonClickHandler(System.Object target, EventArgs args) {
        if (ControlManager.mapManager.canWalk) {
            if (target == b_b1 && ControlManager.mapManager.allEndWalk) {
                // The current player's path and cell highlights are cleared before the server is
                // asked to switch to this slot's character.
                if (ControlManager.player.GetComponent<playerMove>().ID != b_b1.GetComponent<ButtonWork2>().ply.ID) {
                    ControlManager.player.GetComponent<playerMove>().HidePatch();
                    ControlManager.HideCell();
                    ServerInit.photonServer.SetChar(btn[0]);
                } else {
                    if (b_b1.GetComponent<ButtonWork2>().status == 1) {
                        ControlManager.MOVE_TO();
                    } else if (b_b1.GetComponent<ButtonWork2>().status == 2) {
                        ControlManager.SHOOT_TO();
                    }
                }
                // A first click records slot 1 and starts the 0.5 s window. A repeat click on slot
                // 1 inside it focuses the camera on the player, while a click on another slot in
                // the window leaves nowButtonClick unchanged.
                if (nowButtonClick == -1) {
                    nowButtonClick = 1;
                    StartCoroutine(WaitDoobleClick());
                } else if (nowButtonClick == 1) {
                    cameraTouchMove.traget = ControlManager.player;
                }
            } else if (target == b_b2 && ControlManager.mapManager.allEndWalk) {
                if (ControlManager.player.GetComponent<playerMove>().ID != b_b2.GetComponent<ButtonWork2>().ply.ID) {
                    ControlManager.player.GetComponent<playerMove>().HidePatch();
                    ControlManager.HideCell();
                    ServerInit.photonServer.SetChar(btn[1]);
                } else {
                    if (b_b2.GetComponent<ButtonWork2>().status == 1) {
                        ControlManager.MOVE_TO();
                    } else if (b_b2.GetComponent<ButtonWork2>().status == 2) {
                        ControlManager.SHOOT_TO();
                    }
                }
                if (nowButtonClick == -1) {
                    nowButtonClick = 2;
                    StartCoroutine(WaitDoobleClick());
                } else if (nowButtonClick == 2) {
                    cameraTouchMove.traget = ControlManager.player;
                }
            } else if (target == b_b3 && ControlManager.mapManager.allEndWalk) {
                if (ControlManager.player.GetComponent<playerMove>().ID != b_b3.GetComponent<ButtonWork2>().ply.ID) {
                    ControlManager.player.GetComponent<playerMove>().HidePatch();
                    ControlManager.HideCell();
                    ServerInit.photonServer.SetChar(btn[2]);
                } else {
                    if (b_b3.GetComponent<ButtonWork2>().status == 1) {
                        ControlManager.MOVE_TO();
                    } else if (b_b3.GetComponent<ButtonWork2>().status == 2) {
                        ControlManager.SHOOT_TO();
                    }
                }
                if (nowButtonClick == -1) {
                    nowButtonClick = 3;
                    StartCoroutine(WaitDoobleClick());
                } else if (nowButtonClick == 3) {
                    cameraTouchMove.traget = ControlManager.player;
                }
            } else if (target == b_b4 && ControlManager.mapManager.allEndWalk) {
                if (ControlManager.player.GetComponent<playerMove>().ID != b_b4.GetComponent<ButtonWork2>().ply.ID) {
                    ControlManager.player.GetComponent<playerMove>().HidePatch();
                    ControlManager.HideCell();
                    ServerInit.photonServer.SetChar(btn[3]);
                } else {
                    if (b_b4.GetComponent<ButtonWork2>().status == 1) {
                        ControlManager.MOVE_TO();
                    } else if (b_b4.GetComponent<ButtonWork2>().status == 2) {
                        ControlManager.SHOOT_TO();
                    }
                }
                if (nowButtonClick == -1) {
                    nowButtonClick = 4;
                    StartCoroutine(WaitDoobleClick());
                } else if (nowButtonClick == 4) {
                    cameraTouchMove.traget = ControlManager.player;
                }
            }
        } 
    }

    /// <summary>
    /// Fills the next free slot: stores ID in btn, passes name, cId and ID to the button's SetName,
    /// and registers the button under cId. Only four slots exist, so a fifth call since Start
    /// indexes past the lists and throws, and a repeated cId makes btnDic.Add throw.
    /// </summary>
    public static void AddCharToButton(int ID, string name, int cId) {
        btn[counter] = ID;
        btnObj[counter].GetComponent<ButtonWork2>().SetName(name, cId, ID);
        btnDic.Add(cId, btnObj[counter]);
        counter++;
    }

    //Green
    public static void ReUpdate() {
        // Turns filled slots green. Slots 2 to 4 are hidden when empty, while slot 1 is never
        // hidden here.
        if (btn[0] != -1) {
            b_b1.GetComponent<ButtonWork2>().Green();
        }
        if (btn[1] != -1) {
            b_b2.GetComponent<ButtonWork2>().Green();
        }
        if (btn[2] != -1) {
            b_b3.GetComponent<ButtonWork2>().Green();
        }
        if (btn[3] != -1) {
            b_b4.GetComponent<ButtonWork2>().Green();
        }
        if (btn[1] == -1) {
            b_b2.GetComponent<ButtonWork2>().Hide();
        }
        if (btn[2] == -1) {
            b_b3.GetComponent<ButtonWork2>().Hide();
        }
        if (btn[3] == -1) {
            b_b4.GetComponent<ButtonWork2>().Hide();
        }
    }

    //Green & Red
    public static void BReUpdate() {
        // The slot holding the controlled player's ID turns red and every other slot, empty ones
        // included, turns green, before empty slots 2 to 4 are hidden.
        if (ControlManager.player.GetComponent<playerMove>().ID == btn[0]) {
            b_b1.GetComponent<ButtonWork2>().Red();
        } else {
            b_b1.GetComponent<ButtonWork2>().Green();
        }
        if (ControlManager.player.GetComponent<playerMove>().ID == btn[1]) {
            b_b2.GetComponent<ButtonWork2>().Red();
        } else {
            b_b2.GetComponent<ButtonWork2>().Green();
        }
        if (ControlManager.player.GetComponent<playerMove>().ID == btn[2]) {
            b_b3.GetComponent<ButtonWork2>().Red();
        } else {
            b_b3.GetComponent<ButtonWork2>().Green();
        }
        if (ControlManager.player.GetComponent<playerMove>().ID == btn[3]) {
            b_b4.GetComponent<ButtonWork2>().Red();
        } else {
            b_b4.GetComponent<ButtonWork2>().Green();
        }
        if (btn[1] == -1) {
            b_b2.GetComponent<ButtonWork2>().Hide();
        }
        if (btn[2] == -1) {
            b_b3.GetComponent<ButtonWork2>().Hide();
        }
        if (btn[3] == -1) {
            b_b4.GetComponent<ButtonWork2>().Hide();
        }
    }

    /// <summary>
    /// Closes the double-click window: after 0.5 s any slot click counts as a first click again.
    /// </summary>
    public IEnumerator WaitDoobleClick() 
    {
        yield return new WaitForSeconds(0.5f);
        nowButtonClick = -1;
    }
}

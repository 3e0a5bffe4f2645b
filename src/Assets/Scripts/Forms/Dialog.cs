/*
 * Shows a guide dialog whose text appears one character at a time behind a "|" cursor. It can also
 * mark a spot on screen with a hand, a click area, a cut-out texture or a tool icon. ShowDialog
 * resets the shared state, shows the panel for the DialogType and acts on the first CarveInfo
 * entry. It then schedules ShowLabel every 0.07 seconds. ShowLabel uses pos, isDouble and
 * isShowColor across ticks to alternate between adding a character with a cursor and removing that
 * cursor, and it copies NGUI colour tags whole. A press arrives as M_OnPressDown: the first one
 * finishes the text, and a later one, if the dialog has a method, hides the dialog and sends
 * OnClickDialogReturn with the ID to the object that opened it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dialog : MonoBehaviour
{
    public UILabel ToolsName;
    public UISprite ToolsSprite;
    public HandsToPos handsto;
    public HandsClick handsClick;
    public UISprite HideSp;

    /// <summary>
    /// DialogItem, label, collider2D, background and texture are parallel arrays indexed by
    /// (int)DialogType - 1. label and collider2D are read at every index of DialogItem, so they
    /// must be at least as long, though their entries may be null.
    /// </summary>
    public GameObject[] DialogItem;
    public UILabel[] label;
    public BoxCollider2D[] collider2D;
    public UITexture[] background;
    public UITexture[] texture;
    public Texture2D texture2DTemp;
    public Texture2D texture2DTemp2;

    /// <summary>
    /// When true, the next cut-out is built from texture2DTemp2 instead of texture2DTemp;
    /// ShowDialog sets it back to false after building the material.
    /// </summary>
    [HideInInspector]
    public bool isTexture2;
    GameObject messageObj;
    byte ID;
    /// <summary>
    /// Number of visible characters: the text length minus 11 for each pair of '[' characters,
    /// which is an 8-character colour tag plus a 3-character [-] close tag.
    /// </summary>
    int labelLength;
    DialogType position;
    CarveFigureType carveType;
    /// <summary>
    /// Number of '[' characters in the current text.
    /// </summary>
    int count;
    bool m_isHaveMethord;
    /// <summary>
    /// Set when the tool icon gets the TV animation, so that the closing press can switch the
    /// animation off.
    /// </summary>
    bool isTvGuide;
    bool isThrowMoney;
    /// <summary>
    /// Index into content of the next character that ShowLabel will add.
    /// </summary>
    int pos;
    string content = string.Empty;
    /// <summary>
    /// True while the label ends with a cursor that the next tick must remove.
    /// </summary>
    bool isDouble;
    /// <summary>
    /// True once all of content is on the label; a press then closes the dialog instead of
    /// finishing the text.
    /// </summary>
    bool isShowOver;
    /// <summary>
    /// True between an opening colour tag and its [-] close tag. In that span each character is
    /// followed by "[-]|", so removing the cursor takes four characters.
    /// </summary>
    bool isShowColor;

    // Methods

    public void ShowDialog(GameObject obj, string str, byte id, DialogType type, bool isHaveBackground, bool isHaveMethord, List<CarveInfo> list)
    {
        // Stops any typing left from a previous dialog so two repeating invokes never write to the
        // labels at the same time.
        CancelInvoke("ShowLabel");

        Global.NewbinGuideMgr.isOpenGuideDialog = true;

        HideSp.gameObject.SetActive(false);
        ID = id;
        messageObj = obj;
        m_isHaveMethord = isHaveMethord;
        count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i].ToString() == "[")
            {
                count++;
            }
        }
        // Example: "[FF0000]AB[-]C" has length 14 and count 2, giving 14 - 1 * 11 = 3 visible
        // characters. An odd count rounds down in the integer division.
        labelLength = str.Length - count / 2 * 11;
        content = str;
        position = type;
        // Every panel is hidden and its label emptied. Each collider only takes presses when the
        // dialog has a method to return to.
        for (int i = 0; i < DialogItem.Length; i++)
        {
            DialogItem[i].SetActive(false);
            if (label[i] != null)
            {
                label[i].text = string.Empty;
            }
            if (collider2D[i] != null)
            {
                collider2D[i].enabled = isHaveMethord;
            }
        }
        // Only the panel for this type is shown; type value 1 maps to index 0.
        DialogItem[(int)type - 1].SetActive(true);
        // Without a carve list the plain background follows isHaveBackground and no cut-out
        // texture is shown.
        if (list == null)
        {
            background[(int)type - 1].gameObject.SetActive(isHaveBackground);
            texture[(int)type - 1].gameObject.SetActive(false);
        }
        else
        {
            // Only list[0] picks the marker, so a non-null list must hold at least one entry.
            if (list[0].id > 6)  //镂空类型不能隐藏
            {
                background[(int)type - 1].gameObject.SetActive(isHaveBackground);
                texture[(int)type - 1].gameObject.SetActive(false);
            }
            #region 这里进行添加npc的标记
            // Ids 1 to 6 and 22 place a marker or click area and later get the cut-out texture.
            // Ids 7 to 20 only fill in the tool name and sprite size. Any other id changes nothing
            // in this switch.
            switch (list[0].id)
            {
                case 1:
                    HideSp.gameObject.SetActive(true);
                    // The world point, shifted 0.4 to the right, goes to main-camera viewport
                    // coordinates and then to UI-camera world space.
                    Vector3 position1 = Camera.main.WorldToViewportPoint(new Vector3(list[0].position.x + 0.4f, list[0].position.y, 0));
                    HideSp.transform.position = UICamera.currentCamera.ViewportToWorldPoint(position1);
                    break;
                case 2:
                    // The point goes from world to screen through the main camera, then from
                    // screen to world through the UI camera. Collider slot 7 is used whatever the
                    // type.
                    Vector3 position2 = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(list[0].position));
                    // The radius is doubled into a square, so a widthOrRadius of 33 gives a 66 by
                    // 66 collider.
                    collider2D[7].size = new Vector2(list[0].widthOrRadius * 2, list[0].widthOrRadius * 2);
                    collider2D[7].transform.position = new Vector3(position2.x, position2.y, -0.3f);
                    handsClick.transform.position = position2;
                    handsClick.transform.localPosition = new Vector3(handsClick.transform.localPosition.x, handsClick.transform.localPosition.y, handsClick.transform.localPosition.z);
                    handsClick.Init(true);
                    break;
                case 3: //这里会出现一个小手指指
                    handsto.Init();
                    break;
                case 4: //这里是单纯的标注
                    // NGUI positions are used as given; other positions go through the same
                    // viewport conversion as case 1.
                    if (list[0].isNGUI)
                    {
                        handsClick.transform.position = list[0].position;
                    }
                    else
                    {
                        handsClick.transform.position = UICamera.currentCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(new Vector3(list[0].position.x, list[0].position.y, 0)));
                    }
                    handsClick.Init(true);
                    break;
                case 5:
                    // widthOrRadius and height act as half-sizes, so the collider is twice each.
                    // The position is used without conversion, and only z keeps the collider's
                    // current depth.
                    collider2D[(int)type - 1].size = new Vector2(list[0].widthOrRadius * 2, list[0].height * 2);
                    collider2D[(int)type - 1].transform.position = new Vector3(list[0].position.x, list[0].position.y, collider2D[(int)type - 1].transform.position.z);
                    handsClick.transform.position = list[0].position;
                    handsClick.Init(true);
                    break;
                case 6: //正方形的镂空 也就是圈起来的区域
                    // Handled exactly as case 5.
                    collider2D[(int)type - 1].size = new Vector2(list[0].widthOrRadius * 2, list[0].height * 2);
                    collider2D[(int)type - 1].transform.position = new Vector3(list[0].position.x, list[0].position.y, collider2D[(int)type - 1].transform.position.z);
                    handsClick.transform.position = list[0].position;
                    handsClick.Init(true);
                    break;
                case 7:
                    ToolsName.text = "大头针";
                    ToolsSprite.spriteName = "item2";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    break;
                case 8:
                    ToolsName.text = "毒针";
                    ToolsSprite.spriteName = "item8";
                    ToolsSprite.height = 50;
                    ToolsSprite.width = 70;
                    break;
                case 9:
                    ToolsName.text = "鲜花";
                    ToolsSprite.spriteName = "item5";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    break;
                case 10:
                    ToolsName.text = "化妆箱";
                    ToolsSprite.spriteName = "item7";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    break;
                case 11:
                    ToolsName.text = "隐身药水";
                    ToolsSprite.spriteName = "item3";
                    ToolsSprite.height = 60;
                    ToolsSprite.width = 70;
                    break;
                case 12:
                    ToolsName.text = "狗";
                    ToolsSprite.spriteName = "npc5";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    break;
                case 13:
                    ToolsName.text = "狗骨头";
                    ToolsSprite.spriteName = "item1";
                    ToolsSprite.height = 50;
                    ToolsSprite.width = 70;
                    break;
                case 14:
                    ToolsName.text = "摄像头";
                    ToolsSprite.spriteName = "npc6";
                    ToolsSprite.height = 50;
                    ToolsSprite.width = 70;
                    break;
                case 15:
                    ToolsName.text = "钥匙";
                    ToolsSprite.spriteName = "key";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    break;
                case 16:
                    ToolsName.text = "电视机";
                    ToolsSprite.spriteName = "001";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    // The animation component is added once and reused on later calls. It runs at
                    // 15 frames per second over sprites whose names start with "0".
                    if (ToolsSprite.GetComponent<UISpriteAnimation>() == null)
                        ToolsSprite.gameObject.AddComponent<UISpriteAnimation>();
                    UISpriteAnimation uisa = ToolsSprite.GetComponent<UISpriteAnimation>();
                    if (uisa != null)
                    {
                        uisa.enabled = true;
                        uisa.framesPerSecond = 15;
                        uisa.namePrefix = "0";
                    }
                    // Tells M_OnPressDown to switch this animation off when the dialog closes.
                    isTvGuide = true;
                    break;
                case 17:
                    ToolsName.text = "女人";
                    ToolsSprite.spriteName = "npc4";
                    ToolsSprite.height = 75;
                    ToolsSprite.width = 70;
                    break;
                case 18:
                    ToolsName.text = "侦察兵";
                    ToolsSprite.spriteName = "npc2";
                    ToolsSprite.height = 75;
                    ToolsSprite.width = 50;
                    break;
                case 19:
                    ToolsName.text = "机器人";
                    ToolsSprite.spriteName = "npc3";
                    ToolsSprite.height = 75;
                    ToolsSprite.width = 60;
                    break;
                case 20: //这里是个箱子
                    ToolsName.text = "箱子";
                    ToolsSprite.spriteName = "box";
                    ToolsSprite.height = 70;
                    ToolsSprite.width = 70;
                    break;
                case 22:
                    // Only the tween target is moved, and Init gets false where the other markers
                    // pass true.
                    handsClick.tweenPos.transform.position = list[0].position;
                    handsClick.Init(false);
                    break;
            }
            // Id 22 also passed the id > 6 check above, so its background is first shown and then
            // hidden here; the cut-out texture is what remains.
            if (list[0].id <= 6 || list[0].id == 22)
            {
                background[(int)type - 1].gameObject.SetActive(false);
                // The cut-out material is built from the whole list, not just its first entry.
                texture[(int)type - 1].material = Global.NewbinGuideMgr.ChangeAlphaByPixel(isTexture2 ? texture2DTemp2 : texture2DTemp, list);
                isTexture2 = false;
                texture[(int)type - 1].gameObject.SetActive(true);
                texture[(int)type - 1].MakePixelPerfect();
            }
            #endregion
        }
        pos = 0;
        isDouble = false;
        isShowColor = false;
        // These types show no typed text: the label stays empty and a press acts at once.
        if (type == DialogType.None || type == DialogType.MaimForm)
        {
            isOver = true;
            isShowOver = true;
            return;
        }
        else
        {
            isOver = false;
            isShowOver = false;
        }
        // With no visible characters nothing is scheduled, so isOver stays false and M_OnPressDown
        // returns early.
        if (labelLength == 0)
        {
            return;
        }
        // Starts at once and repeats every 0.07 seconds. Each character takes two ticks, one to
        // add it with a cursor and one to remove the cursor.
        InvokeRepeating("ShowLabel", 0f, 0.07f);
    }

    #region 逐个字显示

    private void ShowLabel()
    {
        if (isShowOver)//按下鼠标的时候显示完所有的字
        {
            return;
        }
        // This is the second tick of a character: it strips the cursor added on the previous tick.
        if (isDouble)
        {
            // Removes the four characters "[-]|", leaving the colour tag open for the next
            // character.
            if (isShowColor)
            {
                label[((int)position) - 1].text = label[((int)position) - 1].text.Remove(label[((int)position) - 1].text.Length - 1);
                label[((int)position) - 1].text = label[((int)position) - 1].text.Remove(label[((int)position) - 1].text.Length - 1);
                label[((int)position) - 1].text = label[((int)position) - 1].text.Remove(label[((int)position) - 1].text.Length - 1);
                label[((int)position) - 1].text = label[((int)position) - 1].text.Remove(label[((int)position) - 1].text.Length - 1);
            }
            else
            {
                label[((int)position) - 1].text = label[((int)position) - 1].text.Remove(label[((int)position) - 1].text.Length - 1);
            }
            // Removing the first cursor is what lets presses through.
            isOver = true;
            isDouble = false;
            // When the '[' count is even this target is the full text length, for example 14 for
            // the text in ShowDialog's example.
            if (pos == labelLength + count / 2 * 11)//是否显示完
            {
                isShowOver = true;
                CancelInvoke("ShowLabel");
            }
            return;
        }
        if (pos == labelLength + count / 2 * 11)
        {
            isShowOver = true;
            CancelInvoke("ShowLabel");
            return;
        }
        // A '[' with ']' two places later is copied as the 3-character close tag [-], and any
        // other '[' as an 8-character colour tag. Copying tags whole means markup never shows
        // half-written. Every '[' needs at least two characters after it.
        if (content[pos].ToString() == "[")
        {
            if (content[pos + 2].ToString() != "]")
            {
                isShowColor = true;
                for (int i = 0; i < 8; i++)
                {//八个字符长度的颜色标记 例如：[FF22E4]
                    label[((int)position) - 1].text += content[pos];
                    pos++;
                }
                ShowLabel();//显示后面的一个字（也就是颜色字符结束后在“|”之前显示一个字）
                return;
            }
            else
            {
                isShowColor = false;
                for (int i = 0; i < 3; i++) //关闭tag类似[-]
                {
                    label[((int)position) - 1].text += content[pos];
                    pos++;
                }
                // After a close tag the next visible character is shown in this same tick.
                ShowLabel();
                return;
            }
        }
        else
        {
            if (isShowColor)
            {
                // The [-] before the cursor closes the colour, so the cursor is drawn outside it.
                label[(((int)position) - 1)].text += content[pos] + "[-]|";
            }
            else
            {
                label[(((int)position) - 1)].text += content[pos] + "|";
            }
        }
        pos++;
        isDouble = true;
    }
    #endregion
    /// <summary>
    /// False while a typed dialog waits for its first cursor removal; presses are ignored until
    /// then.
    /// </summary>
    bool isOver = false;

    /// <summary>
    /// DialogMessager.OnPress reaches this method through SendMessage.
    /// </summary>
    private void M_OnPressDown()
    {
        if (!isOver)
        {
            return;
        }
        // The first press while text is still typing shows the whole text and stops. When
        // isThrowMoney is set, this step is skipped.
        if (!isShowOver && !isThrowMoney)
        {
            isShowOver = true;
            CancelInvoke("ShowLabel");
            label[((int)position) - 1].text = content;
            return;
        }

        // A dialog without a method stays open; the press only served to finish the text.
        if (!m_isHaveMethord)
        {
            return;
        }
        Global.NewbinGuideMgr.isOpenGuideDialog = false;
        if (isTvGuide)
        {
            UISpriteAnimation uisa = ToolsSprite.GetComponent<UISpriteAnimation>();
            if (uisa != null)
            {
                uisa.enabled = false;
            }
        }
        for (int i = 0; i < DialogItem.Length; i++)
        {
            DialogItem[i].SetActive(false);
        }
        // messageObj needs an OnClickDialogReturn method that takes the ID, such as
        // MainFormGoods.OnClickDialogReturn(byte). By default Unity's SendMessage reports an error
        // when no receiver exists.
        messageObj.SendMessage("OnClickDialogReturn", ID);
    }

    /// <summary>
    /// Hides every panel and lowers the guide flag without sending OnClickDialogReturn.
    /// </summary>
    public void CloseDialogForm()
    {
        Global.NewbinGuideMgr.isOpenGuideDialog = false;
        for (int i = 0; i < DialogItem.Length; i++)
        {
            DialogItem[i].SetActive(false);
        }
    }
}

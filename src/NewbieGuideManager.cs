/*
 * Loads the guide form and dialog prefabs through ResourceMgr. Their call arguments are saved in
 * fields until the load callback runs. Later calls go straight to the loaded objects. The class
 * also builds a dark overlay material with clear holes from CarveInfo shapes, and it tracks which
 * guide steps have been shown in a PlayerPrefs string.
 */
using UnityEngine;
using System.Collections.Generic;

public enum CarveFigureType
{
    Circle,
    Rectangle
}

/// <summary>
/// widthOrRadius is the radius for a circle or the full width for a rectangle, and height matters
/// only for rectangles. isNGUI chooses the UI camera over Camera.main when position is projected.
/// </summary>
public class CarveInfo
{
    public int widthOrRadius;
    public int height;
    public byte id;
    public CarveFigureType carveType = CarveFigureType.Circle;
    public Vector3 position = Vector3.zero;
    public bool isNGUI = true;
}

public class NewbieGuideManager
{
    public bool isGuidingForScale = false;
    public bool isCanScale = false;
    public GuideForm01 guideForm01;
    public Dialog dialog;
    public TreasureGuide TreauresGuide;
    public int GuideId = 0;

    //对话框 显示信息
    private int ID;
    private GameObject GuideObj;
    private GameObject DialogObj;
    private string DialogStr = string.Empty;
    private byte DialogID = 0;
    private bool DialogIsHaveBg;
    private bool DialogIsHaveMe;
    private DialogType dialogType = DialogType.LeftUp;
    private List<CarveInfo> DialogList;
    public bool isOpenGuideDialog = false;

    /// <summary>
    /// ID is read later in GuideFormCallBack. A second call made before the load finishes starts
    /// another load and replaces ID.
    /// </summary>
    public void OpenNewbinGuideById(int id)
    {
        if (guideForm01 == null)
        {
            ID = id;
            Global.ResourceMgr.LoadResource(false, "NewbieGuide/", "Guide1", GuideFormCallBack, false);
        }
    }

    /// <summary>
    /// If the main form does not exist yet, the loaded object is saved and a retry is scheduled 0.1
    /// s later, which comes back with obj null. Ids above 5 are attached but never given Init.
    /// </summary>
    public void GuideFormCallBack( GameObject obj = null)
    {
        if (Global.MainFormMgr.mainform == null)
        {
            Camera.main.GetComponent<Main>().mono.Invoke("GuideFormCallBackLater", 0.1f);
            if (obj != null)
            {
                GuideObj = obj;
            }
            return;
        }
        if (obj == null)
        {
            obj = GuideObj;
        }
        obj.transform.parent = Global.MainFormMgr.mainform.transform;
        obj.SetActive(true);
        obj.transform.localPosition = new Vector3(0, 0, -0.1f);
        obj.transform.localScale = new Vector3(1, 1, 1);
        guideForm01 = obj.GetComponent<GuideForm01>();
        if (ID <= 5)
        {
            guideForm01.Init(ID);
        }
    }

    /// <summary>
    /// The first call saves every argument and loads the Dialog prefab. Calls made before the load
    /// finishes overwrite those fields, so only the most recent request is shown.
    /// </summary>
    public void ShowDialog(GameObject obj, string str, byte id, DialogType type, bool isHaveBackground=true, bool isHaveMethord=true, List<CarveInfo> list=null)
    {
        if (dialog == null)
        {
            DialogObj = obj;
            DialogStr = str;
            DialogID = id;
            dialogType = type;
            DialogIsHaveBg = isHaveBackground;
            DialogIsHaveMe = isHaveMethord;
            DialogList = list;
            DownLoadCallback callBack = DialogCallBack;
            Global.ResourceMgr.LoadResource(false, "NewbieGuide/", "Dialog", callBack, false);
        }
        else
        {
            dialog.ShowDialog(obj, str, id, type, isHaveBackground, isHaveMethord, list);
        }
    }

    void DialogCallBack(GameObject obj)
    {
        // Attaches the dialog under the scene object named "UI Root".
        obj.transform.parent = GameObject.Find("UI Root").transform;
        obj.SetActive(true);
        obj.transform.localPosition = new Vector3(0, 0, -0.1f);
        obj.transform.localScale = new Vector3(1, 1, 1);
        dialog = obj.GetComponent<Dialog>();
        dialog.ShowDialog(DialogObj, DialogStr, DialogID, dialogType, DialogIsHaveBg, DialogIsHaveMe, DialogList);
    }

    public void CloseDialog()
    {
        if (dialog != null)
        {
            dialog.CloseDialogForm();
        }
    }

    /// <summary>
    /// Ids below 3 go to the form's RemoveGuide. Larger ids are ignored.
    /// </summary>
    public void RemoveGuide(int id)
    {
        if (id < 3)
        {
            guideForm01.RemoveGuide(id);
        }
    }

    /// <summary>
    /// Works in a space 480 units high whose width follows the screen's aspect; for example,
    /// 1280x720 gives a width of 853. Each CarveInfo position in the list is replaced with its
    /// converted value, so the caller's list is changed. The texture is filled with the colour of
    /// source pixel (1,1), and every pixel inside any shape is set to transparent black.
    /// </summary>
    public Material ChangeAlphaByPixel(Texture2D textureTemp, List<CarveInfo> list)
    {
        bool widthForm = false;
        int width = (int)(Screen.width / (Screen.height / 480f));
        // True for screens narrower than 5:3. For example, 1024x768 gives a width of 640 and takes
        // the padded branch further down.
        if ((float)Screen.width / (float)Screen.height < (800f / 480f))
        {
            widthForm = true;
        }

        for (int i = 0; i < list.Count; i++)
        {
            Vector3 vec = Vector3.zero;
            if (list[i].isNGUI)
            {
                vec = UICamera.currentCamera.WorldToViewportPoint(list[i].position);
            }else
            {
                vec = Camera.main.WorldToViewportPoint(list[i].position);
            }
            list[i].position = new Vector3(vec.x * width, vec.y * 480, 0);
        }

        int[] posX = new int[list.Count];
        int[] posY = new int[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            posX[i] = (int)list[i].position.x;
            posY[i] = (int)list[i].position.y;
        }

        int x_Scale = width;
        int y_Scale = 480;
        Color colorTemp = textureTemp.GetPixel(1, 1);
        if (!widthForm)
        {
            Texture2D temp = new Texture2D(x_Scale, y_Scale);
            for (int i = 0; i < x_Scale; i++)
            {
                for (int j = 0; j < y_Scale; j++)
                {
                    temp.SetPixel(i, j, colorTemp);
                    for (int n = 0; n < list.Count; n++)
                    {
                        if (list[n].carveType == CarveFigureType.Circle)
                        {
                            // Includes pixels exactly on the circle's edge.
                            if ((i - posX[n]) * (i - posX[n]) +
                                (j - posY[n]) * (j - posY[n]) <=
                                (list[n].widthOrRadius * list[n].widthOrRadius))
                            {
                                Color color = new Color(0, 0, 0);
                                color.a = 0;
                                temp.SetPixel(i, j, color);
                            }
                        }else if (list[n].carveType == CarveFigureType.Rectangle)
                        {
                            // Uses strict bounds. A width of 120 clears columns posX-59 to
                            // posX+59.
                            if (i > posX[n] - list[n].widthOrRadius / 2  && i < posX[n] + list[n].widthOrRadius / 2 &&
                                 j > posY[n] - list[n].height / 2 && j < posY[n] + list[n].height / 2)
                            {
                                Color color = new Color(0, 0, 0);
                                color.a = 0;
                                temp.SetPixel(i, j, color);
                            }
                        }
                    }
                }
            }

            temp.Apply();

            return new Material(Shader.Find("Particles/Alpha Blended")) { mainTexture = temp };
        }

        // Adds 40 units of border on the left and right and 30 above and below. The i-40 and j-30
        // offsets keep the holes lined up with the unpadded coordinates.
        Texture2D temp2 = new Texture2D(x_Scale + 80, y_Scale + 60);
        for (int i = 0; i < x_Scale + 80; i++)
        {
            for (int j = 0; j < y_Scale + 60; j++)
            {
                temp2.SetPixel(i, j, colorTemp);
                for (int n = 0; n < list.Count; n++)
                {
                    if (list[n].carveType == CarveFigureType.Circle)
                    {
                        if ((i - 40 - posX[n]) * (i - 40 - posX[n]) +
                            (j - 30 - posY[n]) * (j - 30 - posY[n]) <=
                            (list[n].widthOrRadius * list[n].widthOrRadius))
                        {
                            Color color = new Color(0, 0, 0);
                            color.a = 0;
                            temp2.SetPixel(i, j, color);
                        }
                    }else if (list[n].carveType == CarveFigureType.Rectangle)
                    {
                        if ( i - 40 > posX[n] - list[n].widthOrRadius / 2  && i - 40 < posX[n] + list[n].widthOrRadius / 2 &&
                                 j - 30 > posY[n] - list[n].height / 2 && j - 30 < posY[n] + list[n].height / 2)
                        {
                            Color color = new Color(0, 0, 0);
                            color.a = 0;
                            temp2.SetPixel(i, j, color);
                        }
                    }
                }
            }
        }

        temp2.Apply();

        return new Material(Shader.Find("Particles/Alpha Blended")) { mainTexture = temp2 };
    }
    /// <summary>
    /// 检测新手引导是否开启
    /// 0代表出现
    /// 1代表不出现
    /// </summary>
    /// <param name="id">第几步骤.比如0代表初次出现页面,3代表进入地图</param>
    /// <returns></returns>
    public bool CheckGuide(int id, string pass = "")
    {
        // pass must contain "-" before the level number. A level below MaxLevelPass returns false
        // right away.
        if (pass != string.Empty)
        {
            int index = pass.IndexOf("-");
            int tempPassName = int.Parse(pass.Substring(0, index));
            if (tempPassName < Global.CRole.MaxLevelPass)
            {
                return false;
            }
        }
       
        // Each step uses three characters, and the character at id*3-1 is its shown flag. For id 2
        // that is index 5. A missing key gives the default "false", and id 0 always returns false.
        string str = PlayerPrefs.GetString("Guide", "false");
        if (str == "false" || id == 0)
        {
            return false;
        }

        if (str[id * 3 - 1].ToString() == "1")
        {
            return false;
        }

        string temp = string.Empty;
        bool isHave = false;
        // Copies the string but writes "1" at the index just after id*3-2, which is id*3-1. So the
        // same id returns true once and false from then on.
        for (int i = 0; i < str.Length; i++)
        {
            if (i == id * 3 - 2)
            {
                temp += str[i].ToString();
                isHave = true;
            }
            else if (isHave)
            {
                isHave = false;
                temp += "1";
            }else
            {
                temp += str[i].ToString();
            }
        }
        PlayerPrefs.SetString("Guide", temp);
        return true;
    }
}

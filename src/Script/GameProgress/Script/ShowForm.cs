/*
 * Builds the progress panel. Each box gets a level-number label, then every Show child is asked to
 * tint itself. OnClose plays the close sound and swaps this panel for the start form.
 */
using UnityEngine;

public class ShowForm : MonoBehaviour
{
    public GameObject clickPosition;
    public Transform[] boxArray;
    public void Init()
    {
        foreach (Transform t in boxArray)
        {
            string name = t.name;
            // Takes the digits after the first three characters of the box name. For example,
            // "box7" gives "7" and "box12" gives "12". These are parsed and then formatted into
            // Show_LevelName.
            if (name.Length == 4)
            {
                name = name.Substring(3, 1);
            }
            else if (name.Length == 5)
            {
                name = name.Substring(3, 2);
            }

            UILabel label = t.FindChild("level").GetComponent<UILabel>();
            label.text = string.Format(CConstString.Show_LevelName, int.Parse(name));
        }
        Show[] shows = gameObject.GetComponentsInChildren<Show>();
        foreach (Show show in shows)
        {
            show.Init();
        }
    }
    void OnClickDialogReturn(byte id)
    {
    }
    void OnClose()
    {
        Global.audioMgr.PlayAudio("Close", true, false);
        Global.ShowFormMgr.CloseForm();
        Global.StartFormMgr.OpenForm();
    }
}

/*
 * Turns clicks on this object into a single-click or double-click message, sent to target by
 * method name with idx as the argument. A second click within 0.4 seconds of the first sends
 * DoubleClickName at once; otherwise Update sends clickName when the window runs out.
 */
using UnityEngine;

public class IndexMessager : MonoBehaviour {

    public GameObject target;
    public string clickName;
    public string DoubleClickName;
    public byte idx;

    void OnClick()
    {
        if(m_State == (byte)E_State.UnClick)
        {
            m_State = (byte)E_State.CanClick;
        }
        else if(m_State == (byte)E_State.CanClick)
        {
            m_State = (byte)E_State.DoubleClick;
            target.SendMessage(DoubleClickName, idx);
            m_State = (byte)E_State.UnClick;
            ClickCountTime = 0.0f;
        }
    }
    void Start()
    {
    }
    void Update()
    {
        if (m_State == (byte)E_State.CanClick)
        {
            ClickCountTime += Time.deltaTime;         //双击时间，目前设置将近为0.4秒
            if (ClickCountTime >= 0.4f)
            {
                target.SendMessage(clickName, idx);
                m_State = (byte)E_State.UnClick;
                ClickCountTime = 0.0f;
            }
        }
    }
    private float ClickCountTime = 0.0f;
    byte m_State = 0;   
}

/*
 * Relays a view collider's 2D trigger enter and exit events to NPCControl when modelIsReally is
 * true, and otherwise to NPCRunUp. Stay events go only to NPCControl. The public methods pass
 * calls straight through to NPCControl.
 */
using UnityEngine;


public class NpcViewTrigger : MonoBehaviour
{
	public NPCControl npcCon;
	public NPCRunUp npcRun;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(npcCon.modelIsReally)
        {
		    npcCon.SendMessage("ViewOnTriggerEnter2D", other);
        }
		else
        {
			npcRun.SendMessage("ViewOnTriggerEnter2D", other);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (npcCon.modelIsReally)
        {
            npcCon.SendMessage("ViewOnTriggerExit2D", other);
        }
        else
        {
            npcRun.SendMessage("ViewOnTriggerExit2D", other);
        }
    }

    /// <summary>
    /// Nothing is forwarded on stay when modelIsReally is false.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (npcCon.modelIsReally)
        {
            npcCon.SendMessage("ViewOnTriggerStay2D", other);
        }
    }

    public void PassWord()
    {
		npcCon.FaintOver();
    }
    public void HideObj()
    {
        npcCon.HideThis();
    }

    public void PlayDoubtAnim(bool isPlay)
    {
        npcCon.SendMessage("PlayDoubtAnim", isPlay);
    }
}

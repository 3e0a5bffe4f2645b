/*
 * Dart fired by a robot NPC toward the player. Init fixes the aim and rotation, then reapplies the
 * velocity every 0.05 s. Each Update sets depth from the map and destroys the dart once it has
 * traveled past ROBOT_DART_FLY_DISTANCE. Hits are handled by tag: role or roleWall opens the
 * failure form, Untagged destroys the dart, and a qualifying enemy other than the shooter is
 * deactivated. Destruction plays the explosion, then one second later hands the object to
 * NpcMgr.DestroyShadow.
 */
using UnityEngine;

public class RobotDart : MonoBehaviour {
	
	public GameObject sprite;
	/// <summary>
	/// 爆炸渲染图
	/// </summary>
	public GameObject spriteRender;
	/// <summary>
	/// 发射飞镖的机器人
	/// </summary>
	public GameObject ThisNpc;
	private Vector2 firstPosition = Vector2.zero;
	private Vector2 aim = Vector2.zero;
	private bool isDestroied = false;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// While paused, the depth update and the distance check are skipped.
		if(Pause.isStop) {
            return;
        }
        gameObject.transform.localPosition = new Vector3(
            gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, Global.SceneMgr.getMapZ(
            gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 0.55f));

        if (Vector2.Distance(firstPosition, new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y)) > ConstPreference.ROBOT_DART_FLY_DISTANCE)
        {
            //超过了距离，和地面碰撞一致
            DestroyThisObj();
        }
	}	
	public void Init()
	{
		firstPosition = new Vector2(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y);
		float roleX = Global.RoleMgr.RoleModel.transform.localPosition.x - gameObject.transform.localPosition.x;
		// Aims 0.35 below the role's position.
		float roleY = Global.RoleMgr.RoleModel.transform.localPosition.y - 0.35f - gameObject.transform.localPosition.y;
		float hudu = 0.0f;
		// Vector3.Angle is unsigned, from 0 to 180, so the left side uses 360 minus it, giving a
		// clockwise angle from up. For example, a target to the right gives 90 and aim (1.5, about
		// 0); a target to the left gives 270 and aim (-1.5, about 0).
		if( roleX > 0 ) {
			hudu = Vector3.Angle(Vector3.up, new Vector3(roleX,roleY,0.0f)) ;
		}
		else {
			hudu = 360 - Vector3.Angle(Vector3.up, new Vector3(roleX,roleY,0.0f)) ;
		}
		aim.x = 1.5f * Mathf.Sin(hudu*3.14f/180.0f)  ;
		aim.y = 1.5f * Mathf.Cos(hudu*3.14f/180.0f)  ;
		sprite.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f, hudu));
		InvokeRepeating("Fly",0.0f,0.05f);
	}
	
	void Fly() {
		// The aim vector has length 1.5, so the speed works out to 4.5 units per second.
		rigidbody2D.velocity = new Vector2(aim.x * 3,aim.y*3);
	}
	void DestroyThisObj() {
		// Guards against several hits in a row restarting the explosion.
		if(isDestroied ) return;
		isDestroied = true;
		rigidbody2D.velocity = Vector2.zero;
		CancelInvoke("Fly");
		spriteRender.SetActive(true);
        spriteRender.GetComponent<Animator>().Play(0);
		sprite.SetActive(false);
		Invoke("Miss",1.0f);
	}
	void Miss() {
        Global.NpcMgr.DestroyShadow(gameObject);
	}
    void OnTriggerEnter2D(Collider2D  collider)
    {
        // Hitting the role or roleWall opens the failure form without destroying the dart.
        if (collider.CompareTag("Role") || collider.CompareTag("roleWall"))
        {
            Global.FailedTipsMgr.OpenForm();
        }
        else if (collider.tag == "Untagged")
        {
            DestroyThisObj();
        }
        else if (collider.tag == "Enemy" && collider.gameObject != ThisNpc)
        {
            NPCControl control = collider.GetComponent<NPCControl>();
            // Together with the next check, the dart goes on only for an NPC whose real model is
            // active and which is running up.
            if (control.modelIsReally && !control.m_isRunningUp)
            {
                return;
            }
            if (!control.modelIsReally)
            {
                return;
            }
            collider.gameObject.SetActive(false);
            DestroyThisObj();
        }
    }
}

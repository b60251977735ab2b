/*
 * A pickup that starts flying toward the hero once the hero comes within pickrange, and keeps
 * flying. When it touches a Hero-tagged collider, it applies an effect chosen by typeid: score for
 * one of three colors, a bullet level raise, or an extra skill. Both collection and leaving the
 * screen end in Dead, which returns the object to the "Hero" pool, either directly or through a
 * parent Diffuse. Begin resets bAutoFly for each spawn.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {

    
    /// <summary>
    /// 1 to 3 add blue, green or purple score; 4 raises the bullet level; 5 adds a skill. Any other
    /// value applies nothing, but the item is still recycled.
    /// </summary>
    public int typeid = 1;
    public int autopick = 1;
    public float pickrange = 2.4f;
    public bool isrotation = false;
    private DropItemInfo dropInfo;
    
    public void Begin()
    {
        bAutoFly = false;
		// Types 1 to 3 are snapped to their parent's origin, so they move with the parent.
		if(typeid<4)
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
 		if(isrotation)
		{
	  		iTween.RotateAdd(this.gameObject, iTween.Hash("z", 360, "time", 1, "LoopType", "loop","EaseType", "linear" ));
		}
    }
    
    private bool bAutoFly = false;

    private bool bStop = false;
    public bool Stop
    {
        get { return bStop; }
        set { bStop = value; }
    }

    private void Update()
    {
        UpdateMove();
		//飞出屏幕回收
		if(!VisibleUtil.IsInScreen(transform.position, new Vector2(-1f,-0.2f)))
		{
			// Leaving the screen recycles the item as a pickup does.
			Dead();
		}
    }

    private void UpdateMove()
    {
        if (bStop) return;
        if (autopick == 1 && InAutoPickRange())
        {
            AutoFlyToHero();
        }
    }

    /// <summary>
    /// 自动飞向英雄位置
    /// </summary>
    private void AutoFlyToHero()
    {
        if (Hero.Instance == null) return;
        Vector3 dir = VisibleUtil.getDir2D(gameObject.transform.position, Hero.Instance.transform.position);
        // The second argument makes Translate read the step in the hero transform's local axes.
        gameObject.transform.Translate(dir.normalized * Global.autoflySpeed * Time.deltaTime * Global.gameFrameRate, Hero.Instance.transform);
    }
    /// <summary>
    /// 是否进入拾取范围
    /// </summary>
    private bool InAutoPickRange()
    {
        // Once in range, the item keeps homing even if the hero moves away, because bAutoFly stays
        // true until Begin runs.
        if (bAutoFly) return true;

        if (Hero.Instance == null) return false;

        // No homing starts while life is 0 or less, but homing that has already started continues
        // through the bAutoFly check above.
        if (GameDataManager.gameInfo.life <= 0) return false;

        float dis = VisibleUtil.getDistance2D(Hero.Instance.transform.position, gameObject.transform.position);

        if (dis < pickrange)
        {
            bAutoFly = true;
            return true;
        }

        return false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other && other.gameObject.tag.Equals("Hero"))
        {
            switch (typeid)
            {
                case 1:
						AddblueHandle();

                    break;
                case 2:
						AddgreenHandle();
                    break;
                case 3:
						AddpurpleHandle();
                    break;
                case 4:
						PowerUpHandle();
                    break;
                case 5:
                        SkillUp();
				
                        break;
            }
          
			Dead();
        }
    }
    /// <summary>
    ///添加蓝色金蛋分数 
    /// </summary>
	private void AddblueHandle()
	{
		Global.Score+=Global.BlueAddScore;
		Global.BlueGlod++;
		MusicManager.Instance.PlaySound(2);
	}
    /// <summary>
    /// 添加绿色金蛋分数
    /// </summary>
	private void AddgreenHandle()
	{
		Global.Score+=Global.GreenAddScore;
		Global.GreenGlod++;
		MusicManager.Instance.PlaySound(2);
	}
    /// <summary>
    /// 添加紫色金蛋分数
    /// </summary>
	private void AddpurpleHandle()
	{
		Global.Score+=Global.PurpleAddScore;
		Global.PurpleGlod++;
		MusicManager.Instance.PlaySound(2);
	}
    /// <summary>
    /// 添加加强飞机火力
    /// </summary>
	private void PowerUpHandle()
	{
		if(Hero.Instance!=null)
		{
				GameDataManager.gameInfo.changeBulletLev(1);
				Global.PlaneLevel +=1;
				// PlaneLevel is capped at 3, while changeBulletLev(1) is called regardless of that
				// cap.
				if(Global.PlaneLevel>3)
				{
					Global.PlaneLevel=3;
				}
				MusicManager.Instance.PlaySound(3);
		}
	}
    /// <summary>
    /// 添加技能
    /// </summary>
	private void SkillUp()
	{
		Global.Skill+=1;
		// Needs an object named "UI Root" carrying FightUI, so the skill label and button can
		// refresh.
		GameObject GO=GameObject.Find("UI Root");
		FightUI FU=GO.GetComponent<FightUI>();
        FU.SetSkill();
		MusicManager.Instance.PlaySound(3);
      

	}
    /// <summary>
    /// 回收
    /// </summary>
	public void Dead()
	{
		// Requires a parent. An item directly under a Diffuse despawns that whole group instead of
		// only itself.
		if(transform.parent.GetComponent<Diffuse>()==null)
		{
			PoolManager.Pools["Hero"].Despawn(transform);
		}else{
				transform.parent.GetComponent<Diffuse>().Despawn();
		}
	}
}

/*
 * Runtime state of one enemy: its life, score and item drop are set up from a monster table entry,
 * bullet hits wear life down, and on death it pays out score, drops an item and may advance the
 * stage. Init caches the MoveBase and clears the on-screen flag, and InitAttrib must run before
 * the first hit, because it sets the life, score and drop id. FixedUpdate times the 0.2 s hit tint
 * and tracks whether the enemy has entered the screen. Hits count only after that entry. Once it
 * is in, leaving the screen destroys the enemy. HitByHeroBullet calls MonsterDead once, when life
 * first drops to zero or below.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;
public class Enemy :ElementBase {
    private int enemyType;
    private int maxlife;
	public int EnemyLeve=1;
	public float life = 10f;
	private int score = 100;
	private float lifeTimeMark = 0f;
	private MoveBase moveBase;
	private float scorecoeff=1; 
	private bool bInScene = false;
	private int dropId = 1;
    private float hitTimeMark = 0.2f;
	private List<UnityEngine.Object> bullets = new List<UnityEngine.Object>();
	/// <summary>
	/// Penetrating slow bullets currently lodged in this enemy; MonsterDead gives them back their
	/// normal speed.
	/// </summary>
	private List<GameObject> A6MBullets = new List<GameObject>();
	public void A6MAdd(GameObject bullet)
	{
         A6MBullets.Add(bullet);
	}

	protected override void Init()
	{
		lifeTimeMark = 0f;
		bInScene = false;
		moveBase = gameObject.GetComponent<MoveBase>();
	}

	public void InitAttrib(MosterinfoData enemyTypedata, int tdropid,int movepost)
	{
        HeroTypeData heroTypeData = HeroTypeData.GetData(Global.Heroindex+1);
		if(movepost==1)
		{
            // A spinning enemy does one full turn around y every 0.25 s and keeps looping.
            iTween.RotateAdd(gameObject, iTween.Hash("y", 360, "time", 0.25f, "LoopType", "loop", "EaseType", "linear"));
		}
        int iId = (int)enemyTypedata.MonsterTypeID;
        // The thousands digit of the id picks the category: 1 and 2 are small, 3 medium, 4 elite
        // and 5 the boss, which is what isBoss checks. For example, 4005 gives 4.
        enemyType = iId/1000;//怪物种类
        if (enemyType == 5)
        {
            MusicManager.Instance.PlayBgm(3);//BOSS来了，换音乐
        }
        // SetHp reads enemyType, so it has to run after the line above.
        SetHp(iId);
        
        dropId = tdropid;
        // ScoreCoefficent is indexed by ChallengeType, so that value must stay inside the table.
        scorecoeff=Global.ScoreCoefficent[Global.ChallengeType];
        // The product is truncated to an int, so a BaseScore of 100 with a coefficient of 1.5
        // gives 150.
        score= (int)(enemyTypedata.BaseScore * scorecoeff);
	}

	private void DestoryAllBullets()
	{
		foreach (UnityEngine.Object bullet in bullets) {
			if (bullet) {
				Destroy(bullet);
			}
		}
		bullets.Clear();
	}

	public void AddBullet(UnityEngine.Object bullet)
	{
		bullets.Add(bullet);
	}

    public bool HitByHeroBullet(float damage)
    {
        // Hits are ignored until the enemy is on screen and while the game is paused. The life
        // check stops MonsterDead from running twice.
        if (!bInScene || GameDataManager.gameInfo.isGamePause)
        {
            return false;
        }

        if (life <= 0)
        {
            return false;
        }

        life -= damage;
        hitTimeMark = 0.2f;
        StartWudiColor();

        if (life <= 0)
        {
            MonsterDead();
        }
        return true;
    }

	public void MonsterDead()
	{
		// Stopping the path keeps the dying object from moving during the frame it has left.
		if (moveBase != null) {
			moveBase.Stop = true;
		}
        MusicManager.Instance.PlaySound(4);//怪物死亡声音
        DropItemManager.Instance.DropItem(dropId, transform.position);//掉落

		// These bullets were slowed to 0.01 while inside the enemy. Setting 0.2 lets them fly on
		// once it is gone.
		foreach (GameObject bullet in A6MBullets) {
			if (bullet) {
				bullet.GetComponent<HeroBulletBase>().moveSpeed=0.2f;
			}
		}
		A6MBullets.Clear();
        // The death effect comes from the "Hero" pool, and its RemoveEffect hands it back to the
        // pool later.
        Transform tran = PoolManager.Pools["Hero"].Spawn(Enemygenerate.Instance.MonsterDeads, gameObject.transform.position, Quaternion.identity);
        RemoveEffect eff = tran.GetComponent<RemoveEffect>();
        eff.Despawn();

        Global.Score += score;
        // Unity carries out Destroy at the end of the frame, so the boss check below still reads
        // this object's fields.
        Destroy(gameObject);

        if (isBoss())
        {
            GameObject go = GameObject.Find("GameControll");
            GameControll cl = go.GetComponent<GameControll>();
            // Killing the boss tells GameControll to move the game on through PassMove.
            cl.PassMove();
        }
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other) {
			// Touching the hero does no harm during invincibility or when Global.Bullets is false.
			// Otherwise the plane loses one level, with 0 as the floor, and the hero is injured.
			// The enemy itself stays.
			if (other.gameObject.tag.Equals("Hero")) {
                if (Hero.Instance.bWudiState || !Global.Bullets)
                {
                    return;
                }
                Global.PlaneLevel--;
                if (Global.PlaneLevel<0)
                {
                    Global.PlaneLevel = 0;
                }
                Hero.Instance.Injured();
			}
		}
	}

	void FixedUpdate()
	{
        // hitTimeMark starts at 0.2, so StopWudiColor also runs once, 0.2 s after spawn, even
        // without a hit.
        if (hitTimeMark > 0f)
        {
            hitTimeMark -= Time.fixedDeltaTime;

            if (hitTimeMark <= 0)
            {
                hitTimeMark = 0f;
                StopWudiColor();
            }
        }
		// Entering the screen and leaving it are tested with different margin vectors. An enemy
		// that spawns off screen is therefore kept until it has first been seen.
		if (bInScene) {
            if (!VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(-2f, -2f)))
            {
				Destroy(gameObject);
			}
		} else {
            if (VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(0.1f, 0.1f)))
            {
				bInScene = true;
			}
		}

		lifeTimeMark += Time.fixedDeltaTime;		
	}

	public bool IsDead()
	{
		if (life <= 0) {
			return true;
		}
		return false;
	}
    //是否是BOSS
    public bool isBoss()
    {
        if (enemyType == 5)
        {
            return true;
        }
        return false;
    }
	/// <summary>
	/// Same tests as HitByHeroBullet except for pause: the enemy must be on screen and still alive.
	/// </summary>
	public bool CanHit()
	{
		if (!bInScene) {
			return false;
		}
		
		if (life <= 0) {
			return false;
		}
		
		return true;
	}
    /// <summary>
    /// All the arithmetic is integer, and the last three digits of the id add to the life. Example
    /// for small enemy 1012 with Class 10 and ChallengeType 3: iChallenge is 1, and life = 1 *
    /// (12/3 + 2 + 1) = 7. Elite 4005 with Class 0 and ChallengeType 0: iChallenge is clamped to 0,
    /// and life = 4 * (4*(5+1) + 18) = 168. Boss 5001 with Class 5 and ChallengeType 2: 600 +
    /// (5+2+2)*40 = 960.
    /// </summary>
    void SetHp(int iId)
    {
        if (enemyType == 1 || enemyType == 2)
        {
            int iChallenge = Global.ChallengeType - 2;
            if (iChallenge < 0)
            {
                iChallenge = 0;
            }
            life = iId / 1000 * (iId % 1000 / 3 + Global.Class / 5 + iChallenge);//小怪
        }
        else if (enemyType == 3)
        {
            life = iId / 1000 * (iId % 1000 + (Global.Class / 5 + 1) + Global.ChallengeType+4);//中怪
        }
        else if (enemyType == 4)
        {
            int iChallenge = Global.ChallengeType - 1;
            if (iChallenge<0)
            {
                iChallenge = 0;
            }
            life = iId / 1000 * (4 * (iId % 1000 + (Global.Class / 5 + 1) + iChallenge)+18);//精英怪
        }
        else if (enemyType == 5)
        {
            life = 600 + (iId / 1000 + (Global.Class / 5 + 1) + Global.ChallengeType) * 40;
        }
        // Other categories keep their current life. Every result is raised to at least 1, so a
        // fresh enemy never starts dead.
        if (life<1)
       {
            life = 1;
        }
    }
}

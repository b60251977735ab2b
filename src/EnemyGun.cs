/*
 * Fires an enemy's bullet prefab on a fixed-step schedule. Each bulletTimes entry is the wait
 * since the previous shot, and once the list is used up the schedule restarts after loopInterval.
 * Start removes the gun when the class value falls outside minlevel..maxlevel, and caches the
 * parent Enemy and MoveBase. FixedUpdate only advances while CanBullet passes, and CanBullet also
 * counts down the startTime delay. Each shot gets this gun's damage and is handed to the enemy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGun : MonoBehaviour
{
    public GameObject bullet;

    public List<float> bulletTimes = new List<float>();

	public int damage = 1;

	public int minlevel = 1;

	public int maxlevel = 100;

	public float startTime;

	public int loop = 1;

	public float loopInterval;

    private float bulletTimeMark;

    private Enemy enemy;

    private MoveBase moveBase;

    private float startTimeMark;

    private int bulletIndex;

    private int loopIndex;

    private float loopTimeMark;

    /// <summary>
    /// Is 1 while firing is allowed, and 0 once the loop count is used up, which makes CanBullet
    /// fail from then on.
    /// </summary>
    private int state;

    private void Start()
	{
		// For example, class 3 with challenge type 1 gives 11, and both bounds are inclusive.
		int checkClass = Global.Class + Global.ChallengeType*8;
		if(checkClass < minlevel  || checkClass > maxlevel)
		{
			// Unity destroys the object after this frame, so the rest of Start still runs.
			Destroy(gameObject);
		}
        enemy = GetComponentInParent<Enemy>();
		startTimeMark = 0f;
        this.bulletIndex = 0;
		this.bulletTimeMark = 0f;
        this.loopTimeMark = 0f;
        this.state = 1;
		this.moveBase = GetComponentInParent<MoveBase>();
        if (this.loop > 0)
        {
            // With loop ≤ 0, loopIndex stays 0 and is never read.
            this.loopIndex = this.loop;
        }
	}

	private void FixedUpdate()
	{
		if (!this.CanBullet())
		{
			return;
		}
		// This timer also grows during the loop pause below, so the first gap after a pause is
		// measured from the last shot, pause included.
		this.bulletTimeMark += Time.fixedDeltaTime;
        if (this.loopTimeMark > 0f)
        {
            this.loopTimeMark -= Time.fixedDeltaTime;
            return;
        }
        // At most one shot fires per fixed step.
        if (this.bulletIndex < this.bulletTimes.Count && this.bulletTimeMark >= this.bulletTimes[this.bulletIndex])
        {
            Bulleting();
            this.bulletTimeMark = 0f;
            this.bulletIndex++;
        }
        if (this.bulletIndex >= this.bulletTimes.Count)
        {
            // With loop = 2 the pattern runs three times: loopIndex goes 2→1→0 over two restarts,
            // and the third finish sets state to 0. Any loop ≤ 0 repeats forever.
            if (this.loop > 0)
            {
                if (this.loopIndex > 0)
                {
                    this.loopIndex--;
                    this.bulletIndex = 0;
                    this.loopTimeMark = this.loopInterval;
                }
                else
                {
                    this.state = 0;
                }
            }
            else
            {
                this.bulletIndex = 0;
                this.loopTimeMark = this.loopInterval;
            }
        }
	}

	private bool CanBullet()
	{

        if(enemy.IsDead())
        {
            return false;
        }

        if(!GameDataManager.gameInfo.isEnemyCanButtle)
        {
            return false;
        }

        if (this.state == 0)
		{
			return false;
		}
		if (this.enemy == null)
		{
			return false;
		}
				if (this.bullet == null)
		{
			return false;
		}
		if (this.moveBase == null)
		{
			return false;
		}
		if (!this.moveBase.CanBullet())
		{
			return false;
		}
        if (GameDataManager.gameInfo.isGamePause)
        {
			return false;
        }
        if (Time.timeScale == 0)
        {
			return false;
        }
		// The delay only advances on steps where every earlier check passed, so pauses and blocked
		// movement lengthen it.
		if (this.startTimeMark < this.startTime)
		{
			this.startTimeMark += Time.fixedDeltaTime;
			return false;
		}
		return true;
	}

	public void Bulleting()
	{
        GameObject go = (GameObject)Instantiate(this.bullet, this.gameObject.transform.position, default(Quaternion));

        // Damage is set on every BulletBase in the spawned hierarchy, nested ones included.
        BulletBase[] bbs = go.GetComponentsInChildren<BulletBase>();
        foreach (BulletBase bb in bbs)
        {
			bb.damage = this.damage;
        }
		this.enemy.AddBullet(go);
	}
}

/*
 * Player bullet that damages enemies on trigger contact. It shows a pooled hit effect and then
 * either destroys itself or passes through. A penetrating slow bullet parks inside the enemy at
 * 0.01 speed. It deals damage every second through PersistHurt and checks every 0.5 s, through
 * EnemyDead, whether the enemy still exists. When it leaves the trigger or the enemy dies, it goes
 * back to speed 0.2.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class HeroBulletBase : BulletBase
{
    public GameObject Monster;
    public Enemy enemy;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other)
        {
            if (other.gameObject.tag.Equals("Enemy"))
            {
                enemy = other.gameObject.GetComponent<Enemy>();
                // HitByHeroBullet returns false before the enemy has entered the screen, while the
                // game is paused and after it has died. In that case no effect is spawned and the
                // bullet keeps flying.
                bool bHited = enemy.HitByHeroBullet(damage);
                if (!bHited)
                {
                    return;
                }

                if (Enemygenerate.Instance.hitFx)
                {
                    Vector3 pos = transform.position;
                    // The effect is lifted by the enemy's SizeY above the point where the bullet
                    // hit.
                    pos.y += enemy.SizeY;
                    Transform fx = PoolManager.Pools["Hero"].Spawn(Enemygenerate.Instance.hitFx, pos, Quaternion.identity);
                    fx.GetComponent<RemoveEffect>().Despawn();
                }

                if (!Penetrate)
                {
                    Destroy(gameObject);
                }
                else
                {
                    if (SlowDown)
                    {
                        moveSpeed = 0.01f;
                        // Registering the bullet lets MonsterDead restore its speed when the enemy
                        // dies.
                        enemy.A6MAdd(gameObject);
                        Monster = other.gameObject;

                        InvokeRepeating("EnemyDead", 0f, 0.5f);//识别目标死亡
                        // Cancelling first keeps a bullet that enters again from stacking a second
                        // damage timer.
                        CancelInvoke("PersistHurt");
                        InvokeRepeating("PersistHurt", 0f, 1f);//持续伤害
                    }
                    else
                    {
                        // A penetrating bullet that does not slow down passes through with its
                        // moveType set to 0.
                        moveType = 0;
                    }
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (SlowDown)
        {
            moveSpeed = 0.2f;
            CancelInvoke("PersistHurt");
        }
    }

    //跟踪目标死亡
    void EnemyDead()
    {
        // A destroyed GameObject compares equal to null in Unity, so this branch runs only after
        // the target is gone.
        if (Monster)
        {
            return;
        }
        else
        {
            CancelInvoke("PersistHurt");
            moveSpeed = 0.2f;
        }
    }

    //持续伤害
    void PersistHurt()
    {
        if (!enemy)
        {
            return;
        }
        // The 0f start delay makes the first tick land at once, so the hit from OnTriggerEnter2D
        // and this tick both happen on entry.
        enemy.HitByHeroBullet(damage);
    }

}

/*
 * Enemy bullet that hits the hero on contact, unless Global.Bullets is off. It is removed only
 * when the hero reports the hit as counted.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class EnemyBulletBase : BulletBase
{

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other) {
			if (other.gameObject.tag.Equals("Hero")) {
                if (!Global.Bullets)
                {
                    return;
                }
				bool bHited = Hero.Instance.HitByEnemyBullet();
				if (bHited) {
					Destroy(gameObject);
			    }
			}
		}
	}
}

/*
 * Lets a skill object clear enemy bullets: each "EnemyBullet" it touches is destroyed and replaced
 * by a pooled hit effect. FixedUpdate marks the object as in the scene once VisibleUtil reports it
 * on screen. After that, it destroys the object once it is no longer on screen.
 */
using UnityEngine;
using GAME;

public class Skill : MonoBehaviour {
    private bool bInScene;

    void FixedUpdate()
   {
       
       if (bInScene)
       {
           // The object starts off screen, so the out-of-screen test applies only after bInScene
           // is set. The on and off checks use different margins: 0.1 to enter and -2.0 to leave.
           if (!VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(-2.0f, -2.0f)))
           {
               Destroy(gameObject);
           }
       }
       else
       {
           if (VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(0.1f, 0.1f)))
           {
               bInScene = true;
           }
       }
   }

    //和敌人机的碰撞
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.CompareTo("EnemyBullet") == 0)
        {
            Vector3 hitpos = other.gameObject.transform.position;
            // The effect comes from the "Hero" pool at the bullet's position, using
            // Enemygenerate.Instance.hitFx, and RemoveEffect handles its despawn.
            Transform effect = PoolManager.Pools["Hero"].Spawn(Enemygenerate.Instance.hitFx, hitpos, Quaternion.identity);
            effect.GetComponent<RemoveEffect>().Despawn();
            Destroy(other.gameObject);
        }

    }
}

/*
 * Bullet that splits: after a delay it stops, fires Num child bullets spaced Chanetime apart, then
 * removes itself. Text starts the sequence and Burst schedules the shots. Each Shoot steps the
 * angle and speed before it spawns, so the first child flies at Startangle + Chaneangle.
 */
using UnityEngine;

public class TextBulle : MonoBehaviour {
    public float TextTime;
	public int Chaneangle=20;
	public float Startspeed=0.02f;
	public int Startangle=0;
	public float IntervalTime=20;
	public GameObject bullet;
	public int Num;
	public float Chanespeed;
	public float Starttime;
	public float Chanetime;
	public void  Text()
	{ 
       Invoke("Burst", TextTime);
	}
	public void  Shoot()
	{
	     // The fields are changed in place, so each later shot and any second burst continue from
	     // the values reached so far.
	     Startangle+= Chaneangle ;
		Startspeed+=Chanespeed ;
	     GameObject shot = (GameObject)Instantiate(bullet, gameObject.transform.position, Quaternion.Euler(new Vector3(0,0,Startangle)));
		 shot.GetComponent<EnemyBulletBase>().moveSpeed=Startspeed;
	}
	private void  Burst()
   {
	     // The carrier bullet stops where it is, so all its children leave from one point.
	     gameObject.GetComponent<EnemyBulletBase>().moveSpeed=0f;
		for(int i=0;i<Num;i++)
		{
		     // Example: Num 3, Starttime 0, Chanetime 0.1 puts the shots at 0, 0.1 and 0.2 s.
		     // Destroying the object earlier would cancel the Invoke calls still waiting.
		     Invoke("Shoot", Starttime);
			 Starttime+=Chanetime;
		}
		// The emitter is removed 0.01 s after Starttime, now one Chanetime past the last shot.
		StartCoroutine(GeneralUtil.DelayToInvokeDo(() => {
						Destroy(gameObject);
					}, 0.01f + Starttime));
	}
}

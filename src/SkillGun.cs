/*
 * Fires the bullet prefab from this object's position on an InvokeRepeating timer that starts
 * after StartTime seconds and repeats every Frequency seconds. Each tick does nothing while the
 * game is paused or Time.timeScale is 0.
 */
using UnityEngine;

public class SkillGun : MonoBehaviour {

	public GameObject bullet;//子弹
	public float StartTime;
	public float Frequency;

	// Use this for initialization
	void Start () {
		
		InvokeRepeating("Bulleting",StartTime,Frequency);
	}
    //判断是否可以发射子弹
    bool CanBullet()
    {
        // Both pause signals are checked: the game's own pause flag and a zero time scale.
        if (GameDataManager.gameInfo.isGamePause)
        {
            return false;
        }
        if (Time.timeScale == 0) 
        {
            return false;
        }
        return true;
    }
    public void Bulleting()
	{
        if (!CanBullet())
        {
            return;
        }
		Object.Instantiate(bullet,gameObject.transform.position,new Quaternion());
	}
}

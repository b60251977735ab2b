/*
 * Holds dropped items. In boom mode it bursts in a random direction and then drifts down;
 * otherwise it drifts down at once. It destroys itself when no children remain.
 */
using UnityEngine;

public class Diffuse: MonoBehaviour
{

	private bool ismove = false;
	private float Angle;
	public bool isBoom = false;
	public void Begin()
	{
		ismove = false;
		if(isBoom)
		{
			Angle = UnityEngine.Random.Range(1, 360); 
			transform.rotation = Quaternion.Euler(0, 0, Angle);
	        // On completion, iTween calls move, which starts the downward drift in Update.
	        iTween.MoveAdd(this.gameObject, iTween.Hash("y", 1.2f, "time", 0.4, "EaseType", "easeOutExpo","oncomplete","move"));
		}else{
			ismove = true;
		}
		
	}
	void Update () {
        if (ismove)
        {
			transform.rotation = Quaternion.Euler(0, 0,0);
            gameObject.transform.Translate(new Vector3(0f, -0.08f, 0f) * Time.deltaTime * Global.gameFrameRate);

        }
        if (transform.childCount <= 0)
        {
            Destroy(gameObject);
        }
    }
	void move()
	{
		ismove = true;
	}

	public void Despawn()
	{
		PoolManager.Pools["Hero"].Despawn(transform);
	}
}

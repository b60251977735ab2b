/*
 * Moves a projectile each frame according to moveType: straight along moveDir, homing on the hero
 * or on an enemy depending on bulletOwner, straight then homing after a delay, or a one-off upward
 * tween. Every step is scaled by Time.deltaTime and Global.gameFrameRate, so moveSpeed acts as a
 * per-frame distance at that frame rate. The bullet destroys itself once it is off screen. Homing
 * aims are taken once: initTargetPosition and initEnemyPosition latch after the first aim, and
 * from then on the bullet keeps its heading.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour {
    public int Quantity = 1;//发射数量     
    public float damage;
    public float moveSpeed = 0.9f;

    /// <summary>
    /// Values in use: 0 straight; 1 homing; 2 straight, then homing after ChaneTime seconds; 3
    /// tween to y 6 with moveSpeed zeroed; 4 straight, and counted in
    /// Bulletmanage.instance.LimitNum when it leaves the screen.
    /// </summary>
    public int moveType = 0; //1 追踪 0直线

    public Vector3 moveDir = new Vector3(0f, 0f, 0f);
	
	public int LineButtle=0;
	public int BommBllettype=0;
	public float ChaneTime=0.3f;


    private int _realDamage = 1;
	public bool Penetrate;
	public bool SlowDown;
    /// <summary>
    /// A value of 0 homes on the hero; any other value homes on enemies.
    /// </summary>
    public int _bulletOwner;
    public int bulletOwner
    {
        get { return _bulletOwner; }
        set { _bulletOwner = value; }
    }
	private bool bTextStarted = false;
	private bool Chane;

	void Start()
	{
		bTextStarted = false;
		_tk2dSprite= gameObject.GetComponent<tk2dSprite>();
		
	}
    void Update()
    {
        switch (moveType)
        {
            case 0:
                UpdateLineMove();
                break;
            case 1:
                UpdateFindTarget();
                break;
            case 2:
					// Chane latches so the coroutine starts only once. moveType is set to 0 for
					// the delay, and the callback later sets it to 1, so case 2 itself runs only
					// on the first frame.
					if(!Chane){
						moveType = 0;
                        StartCoroutine(GeneralUtil.DelayToInvokeDo(() =>
                        {
							moveType = 1;
						}, ChaneTime));
                    
					}
					Chane=true;
					break;
            case 3:
                    // Only the tween moves the bullet in this case, to y 6 over 3 seconds;
                    // ChaneMoveSpeed makes it start just once.
                    if(!ChaneMoveSpeed)
                    {
                        moveSpeed=0f;
						iTween.MoveTo(this.gameObject, iTween.Hash("y", 6, "time", 3f , "EaseType", "easeInOutExpo"));
                        ChaneMoveSpeed=true;
                                       
                }
                    break;
			case 4:
					UpdateLineMove();
					break;

					
        }
		//飞出屏幕则销毁
        if (!VisibleUtil.IsInScreen(gameObject.transform.position, new Vector2(-1f, -0.2f)))
        {
			// Only type 4 bullets take part in the LimitNum count.
			if(moveType==4)
			{
				Bulletmanage.instance.LimitNum--;
			}
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 直线移动
    /// </summary>
    private void UpdateLineMove()
    {
        if (moveSpeed > 0f)
        {

            // Example: with moveDir (0,1,0), moveSpeed 0.9, deltaTime 1/60 and gameFrameRate 60,
            // the bullet moves 0.9 units up this frame.
            gameObject.transform.Translate(moveDir * moveSpeed * Time.deltaTime * Global.gameFrameRate );

        }
		// bTextStarted makes TextBulle.Text run only once. BommBllettype 1 requires a TextBulle
		// component.
		if(bTextStarted)return;
		switch(BommBllettype)
		{
		case 1:
			bTextStarted=true;
			gameObject.GetComponent<TextBulle>().Text();
			break;
		}
    }
    private void UpdateFindTarget()
    {

        if (_bulletOwner == 0)
        {
            FindHeroPosition();

        }
        else
        {
            LockEnemeyTarget();
        }

    }
    private void LockEnemeyTarget()
    {
        FindEnemyTarget();

        // Enemies are aimed at only within 8 units, and only once. After that, initEnemyPosition
        // sends every frame to the else branch, which keeps flying along the current local up.
        if (hitTarget != null && !initEnemyPosition && VisibleUtil.getDistance2D(hitTarget.transform.position, gameObject.transform.position) < 8f)
        {
            Vector3 dir = VisibleUtil.getDir2D(gameObject.transform.position, hitTarget.transform.position);
            float angel = VisibleUtil.getLookAngle(gameObject.transform.position, hitTarget.transform.position);
            if (gameObject.transform.localEulerAngles.z != angel)
            {
                float chaz = (angel - gameObject.transform.localEulerAngles.z) * 0.1f;
                float z = chaz + gameObject.transform.localEulerAngles.z;
                if (angel < 0)
                {
                    z = Mathf.Min(angel, z);
                }
                else
                {
                    z = Mathf.Max(angel, z);
                }
                // The angle is offset by 180 here and the bullet moves along local up, while
                // FindHeroPosition uses the raw angle and moves along local down. Both pairings
                // give the same direction of travel for the same angle.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, angel - 180);
            }
            gameObject.transform.Translate(Vector3.up * moveSpeed * Time.deltaTime * Global.gameFrameRate);
			initEnemyPosition=true;
        }
		else{
			gameObject.transform.Translate(Vector3.up * moveSpeed * Time.deltaTime * Global.gameFrameRate);
		}

    }
    
    private void FindHeroPosition()
    {
        if (moveSpeed > 0f)
        {   
			// Aims once at the hero's position at that moment, and only while Global.PlaneNum is
			// positive; the bullet then keeps that heading instead of following the hero.
			if(Hero.Instance!=null && Global.PlaneNum>0 && !initTargetPosition )
			{
	            Vector3 pos = Hero.Instance.transform.position;
	            Vector3 dir = VisibleUtil.getDir2D(gameObject.transform.position, pos);
            
	            float angel = VisibleUtil.getLookAngle(gameObject.transform.position, pos);
	            if (gameObject.transform.localEulerAngles.z != angel)
	            {
	                float chaz = (angel - gameObject.transform.localEulerAngles.z) * 0.1f;
	                float z = chaz + gameObject.transform.localEulerAngles.z;
	                if (angel < 0)
	                {
	                    z = Mathf.Min(angel, z);
	                }
	                else
	                {
	                    z = Mathf.Max(angel, z);
	                }
	                gameObject.transform.localEulerAngles = new Vector3(0, 0, angel);
	            }
				initTargetPosition=true;
			}
			// Moves along local down even if no aim was taken.
			gameObject.transform.Translate(Vector3.down*moveSpeed*Time.deltaTime*Global.gameFrameRate);
        }
		if(bTextStarted)return;
		switch(BommBllettype)
		{
		case 1:
			bTextStarted=true;
			gameObject.GetComponent<TextBulle>().Text();
			break;
		}
    }

        //锁定目标 (离自己最近的上方的)
        private void FindEnemyTarget()
    {
        // A held target is dropped once Enemy.CanHit reports false, and a new search runs in the
        // same frame.
        if (hitTarget != null && !hitTarget.GetComponent<Enemy>().CanHit())
        {
            hitTarget = null;
        }
        if (hitTarget != null)
            return;
        // Scans every object tagged Enemy, and each one must carry an Enemy component. The nearest
        // hittable enemy above the bullet is chosen; if none qualifies, hitTarget stays null and
        // the bullet flies straight.
        GameObject[] list = GameObject.FindGameObjectsWithTag("Enemy");
        // 9999 serves as the starting upper bound on distance.
        float minDis = 9999f;
        float dis = 0f;
        foreach (GameObject enemy in list)
        {
            if (!enemy.GetComponent<Enemy>().CanHit())
                continue;
            dis = VisibleUtil.getDistance2D(transform.position, enemy.transform.position);
            if (dis < minDis)
            {
              
                if (enemy.transform.position.y > transform.position.y)
                {
                    hitTarget = enemy;
                    minDis = dis;
                }
            }
            
        }
    }
    private GameObject hitTarget;

	private bool initTargetPosition;
    private bool initEnemyPosition;
	tk2dSprite _tk2dSprite;
	private float _Tk2dScal;
	private bool ChaneMoveSpeed;

    /// <summary>
    /// _realDamage keeps its initial value of 1 in this class and is independent of the public
    /// damage field.
    /// </summary>
    public int realDamage
    {
        get
        {
            return this._realDamage;
        }
    }
}

/*
 * Controls the player's plane. Each unpaused frame it follows the pointer while the left button is
 * held and, if the hero may act, fires the bullet prefab for Global.PlaneLevel every FireTime
 * seconds, giving each bullet the hero type's damage. Enemy hits go through HitByEnemyBullet,
 * which ignores them while invincible and otherwise calls Injured. Injured takes a life and starts
 * invincibility, or at zero lives pauses the game and opens the revival window.
 */
using UnityEngine;

/// <summary>
/// The player's plane: follows the pointer while the button is held and fires the bullet of
/// Global.PlaneLevel with its hero type's damage.
/// </summary>
public class Hero : MonoBehaviour
{
    public static Hero Instance;
    public bool bWudiState = false;//无敌状态
    public GameObject[] Bullets;//各火力等级的子弹
    public float FireTime = 0.15f;//射击间隔
    public float WudiTime = 2f;//无敌时间
    float fireTimeMark;
    int damage;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        damage = HeroTypeData.GetData(Global.Heroindex + 1).Damage;
    }

    void Update()
    {
        if (GameDataManager.gameInfo.isGamePause || Time.timeScale == 0)
        {
            return;
        }
        //按住时跟随指针
        if (Input.GetMouseButton(0))
        {
            // The ray origin is the pointer's world point. Only x and y are used, so the hero
            // keeps its own z.
            Vector3 pos = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        }
        if (!GameDataManager.gameInfo.isHeroAction)
        {
            return;
        }
        // The timer starts at 0, so the first shot fires on the first active frame; ChangeBullet
        // resets it to 0 so a new level fires at once.
        fireTimeMark -= Time.deltaTime;
        if (fireTimeMark <= 0f)
        {
            fireTimeMark = FireTime;
            // PlaneLevel must be a valid index into Bullets, which Scenes fills with four levels.
            GameObject go = (GameObject)Instantiate(Bullets[Global.PlaneLevel], transform.position, Quaternion.identity);
            foreach (BulletBase bb in go.GetComponentsInChildren<BulletBase>())
            {
                // Every BulletBase in the spawned object is set, including each child of a
                // multi-shot root.
                bb.damage = damage;
            }
        }
    }

    public void ChangeBullet()
    {
        fireTimeMark = 0f;
    }

    //失去一条命，没有命时暂停并打开续命窗口
    public void Injured()
    {
        Global.PlaneNum--;
        // This lookup needs an active object named "UI Root" carrying a FightUI.
        GameObject.Find("UI Root").GetComponent<FightUI>().PlaneText();
        if (Global.PlaneNum <= 0)
        {
            GameDataManager.gameInfo.isGamePause = true;
            gameObject.SetActive(false);
            PopWindowMgr.instance.AddResurgenceWindow();
            return;
        }
        StartWudi();
    }

    public void StartWudi()
    {
        bWudiState = true;
        // Cancelling first means a new hit restarts the full WudiTime instead of ending at the
        // earlier timer.
        CancelInvoke("StopWudi");
        Invoke("StopWudi", WudiTime);
    }

    void StopWudi()
    {
        bWudiState = false;
    }

    public bool HitByEnemyBullet()
    {
        if (bWudiState)
        {
            return false;
        }
        Injured();
        return true;
    }
}

/*
 * Runs the plane selection screen. A left click casts a ray from the main camera, and a hit on a
 * "Plane"-tagged collider other than the current LastPlane becomes the new choice. A new choice
 * changes the name and icon sprites, moves the halo, stores Global.Heroindex and Global.PlaneName,
 * stops the old plane's animation and starts the new one's, and replaces the preview model.
 * LastPlane and ShowPlane must point to objects before the first click, because both are used on
 * every change.
 */
using UnityEngine;

public class PlaneChoose : MonoBehaviour
{

    public GameObject PlaneShow;//选择的飞机名
    public GameObject PlaneIcon;//选择的飞机的Icon
    UISprite getPlane;
    UISprite getPlaneIcon;
    public GameObject Border;//选中飞机光环
    public Vector3[] Coord;//光环坐标位置
    public GameObject LastPlane;//被选中飞机的上一次的飞机
    public GameObject ShowPlane;//显示飞机
    public Camera Tk2d;

    // Use this for initialization
    void Start()
    {
        getPlane = PlaneShow.GetComponent<UISprite>();
        getPlaneIcon = PlaneIcon.GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks are ignored while the Tk2d camera depth is -1; PopWindowMgr.AddExitWindow
            // makes the same depth -1 test on GameStartUI's camera.
            if (Tk2d.depth == -1)
            {
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // This is a 3D raycast limited to 30 units, so selectable planes need 3D colliders.
            if (Physics.Raycast(ray, out hit, 30))
            {
                //如果被选中的物体的Tag属性为"Plane"，则执行相应操作，否则什么都不做
                if (hit.collider.gameObject.tag == "Plane" && hit.collider.gameObject.name != LastPlane.name)
                {
                    getPlane.spriteName = hit.collider.name;
                    // Both sprite names come from the clicked object's name, e.g. "P38" gives
                    // "P38" and "P38-Hero", so the atlas needs both.
                    getPlaneIcon.spriteName = hit.collider.name + "-Hero";//获取hit.collider.name飞机的名字，来更换UI的sprite 
                    SetCoord(hit.collider.name);
                    tk2dSpriteAnimator animator = LastPlane.GetComponent<tk2dSpriteAnimator>();//得到动画组件
                    animator.enabled = false;//关闭上一次飞机的动画
                    // The old preview is destroyed before AddShow creates the new one and stores
                    // it in ShowPlane.
                    DelShow(ShowPlane);
                    LastPlane = hit.collider.gameObject;//记录这一次的飞机
                    animator = LastPlane.GetComponent<tk2dSpriteAnimator>();
                    animator.enabled = true;//打开这一次飞机动画
                    AddShow(LastPlane);
                }
            }
        }
    }

    //设置光环坐标
    void SetCoord(string Name)
    {
        // The six known names map to Heroindex 0 to 5 and the matching Coord entries, so Coord
        // needs at least six positions; any other name leaves the index and halo unchanged but
        // still sets PlaneName.
        if (Name == "P38") { Global.Heroindex = 0; Border.transform.localPosition = Coord[0]; }
        else if (Name == "F5U") { Global.Heroindex = 1; Border.transform.localPosition = Coord[1]; }
        else if (Name == "ME110") { Global.Heroindex = 2; Border.transform.localPosition = Coord[2]; }
        else if (Name == "P40") { Global.Heroindex = 3; Border.transform.localPosition = Coord[3]; }
        else if (Name == "A6M") { Global.Heroindex = 4; Border.transform.localPosition = Coord[4]; }
        else if (Name == "Meteor") { Global.Heroindex = 5; Border.transform.localPosition = Coord[5]; }
        Global.PlaneName = Name;
        // Every change of plane destroys all objects tagged "Bullet".
        DeleteAllBullet();
    }

    //选中时添加的显示飞机
    void AddShow(GameObject Plane)
    {
        string url = "Plane/" + Plane.name;
        // Loads the preview prefab from Resources by the plane's object name, e.g. "Plane/P38".
        Object tmp = Resources.Load(url);
        ShowPlane = Instantiate(tmp) as GameObject;
        ShowPlane.transform.localPosition = new Vector3(-1.12f, -0.06f, 0f);
        ShowPlane.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		
		tk2dSpriteAnimator Show = ShowPlane.GetComponent<tk2dSpriteAnimator>();
		Show.enabled = true;

    }
    //清除显示飞机
    void DelShow(GameObject ShowPlane)
    {
        Destroy(ShowPlane.gameObject);
    }
    //清除已出世界的子弹
    public void DeleteAllBullet()
    {
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        foreach (GameObject bullet in bullets)
        {
            Destroy(bullet);
        }
    }
}

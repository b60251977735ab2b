/*
 * Spawns pickup items when something drops loot: DropItem looks up a drop rule by id, rolls each
 * listed item against its odds, and passes the winners to GenerateDropItems, which places them
 * around the drop point. GenerateItemInScene then resolves each type id through the dictionary
 * built from the inspector list and spawns the prefab from the "Hero" pool. Type ids are list
 * positions plus one, so the order of dropList fixes which prefab each rule's typeId means.
 */
using GAME;
using UnityEngine;
using System.Collections.Generic;

public class DropItemManager : MonoBehaviour
{
    public static DropItemManager Instance;

    public List<DropItemInfo> dropList = new List<DropItemInfo>();

    private Dictionary<int, DropItemInfo> dropdic = new Dictionary<int, DropItemInfo>();
    // Use this for initialization
    void Start()
    {
        // Instance is assigned in Start, not Awake, so it stays null until this component's Start
        // has run.
        Instance = this;

        InitDic();
    }
    void InitDic()
    {
        int i = 0;
        for (i = 0; i < dropList.Count; i++)
        {
            DropItemInfo info = dropList[i];
            // Ids are numbered from one in list order, e.g. the third entry gets typeid 3, so they
            // never collide in the dictionary.
            info.typeid = i + 1;
            if (info != null)
            {
                dropdic.Add(info.typeid, info);
            }
        }
    }

    public void DropItem(int dropId, Vector3 dropPos)
    {
        DropRule dropRule = DropRulesData.GetData(dropId);
        if (dropRule == null) { return; }
        int num = 0;
        List<DropItemData> dropList = new List<DropItemData>();
        foreach (DropItemData item in dropRule.dropItems)
        {
            // Random.Range with ints excludes the upper bound, giving 0 to 9999, so odds are out
            // of 10000: odds 2500 drops about one time in four, and odds of 10000 or more always
            // drop.
            num = UnityEngine.Random.Range(0, 10000);

            if (num < item.odds)
            {
                dropList.Add(item);
            }
        }
        if (dropList.Count > 0)
        {
            GenerateDropItems(dropList, dropPos);
        }
    }

    void GenerateDropItems(List<DropItemData> listDrops, Vector3 dropPos)
    {
        // The first winning item lands exactly on the drop point and is removed, so only the
        // others are spread out.
        DropItemData item = listDrops[0];
        if (item != null)
        {
            GenerateItemInScene(item.typeId, dropPos);
            listDrops.RemoveAt(0);
        }

        if (listDrops.Count > 0)
        {
            float r = 0.4f;
            float angle = 0;

            // The remaining items share a fixed arc of 3.76991188 radians on a circle of radius
            // 0.4; with two left, each step is about 1.885, so they sit at angles 0 and 1.885.
            float every = 3.76991188f / listDrops.Count;

            Vector3 centerPos = dropPos;

            for (int i = 0; i < listDrops.Count; ++i)
            {
                item = listDrops[i];
                if (item != null)
                {
                    // dropPos is a Vector3 struct parameter, so moving it here changes only this
                    // method's copy; z stays at the original value.
                    dropPos.x = Mathf.Cos(angle) * r + centerPos.x;
                    dropPos.y = Mathf.Sin(angle) * r + centerPos.y;
                    GenerateItemInScene(item.typeId, dropPos);

                    angle += every;
                }
            }
        }
    }

    void GenerateItemInScene(int typeid, Vector3 dropPos)
    {
        DropItemInfo info = GetDropItemInfo(typeid);
        if (info != null)
        {
            Transform drop = PoolManager.Pools["Hero"].Spawn(info.dropItem, dropPos, Quaternion.identity);
            // Type ids 1 to 3 (the first three list entries) expect a Diffuse component on the
            // root and DropItem on a child; other ids expect DropItem on the root itself.
            if (typeid <= 3)
            {
                drop.GetComponent<Diffuse>().Begin();
                drop.GetComponentInChildren<DropItem>().Begin();
            }
            else
            {
                drop.GetComponent<DropItem>().Begin();
            }
        }
    }

    public DropItemInfo GetDropItemInfo(int typeid)
    {
        // Unknown ids return null, which makes GenerateItemInScene skip the spawn.
        if (dropdic.ContainsKey(typeid))
        {
            return dropdic[typeid];
        }
        return null;
    }
    // Update is called once per frame
    void Update()
    {

    }
}

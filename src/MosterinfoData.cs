/*
 * Static table of monster definitions read once from XML, keyed by MonsterTypeID.
 */
using UnityEngine;
using System.Collections.Generic;

public class MosterinfoData {
	static Dictionary<uint, MosterinfoData> _datas = new Dictionary<uint, MosterinfoData>();
	static bool bInited = false;

    /// <summary>
    /// Enemy takes the category from this id divided by 1000 and adds the remainder to life.
    /// </summary>
    public uint MonsterTypeID;
    public uint BaseLife;
    public string Monsterprefab;
    public uint BaseScore;
    public uint MonsterType;

	public void InitData(XMLNode child)
	{
        MonsterTypeID = child.GetUintValue("@MonsterTypeID");
        BaseLife = child.GetUintValue("@BaseLife");
        Monsterprefab = child.GetValue("@Monsterprefab");
        BaseScore = child.GetUintValue("@BaseScore");
        MonsterType = child.GetUintValue("@MonsterType");
	}

	public static void Init(XMLNode node)
	{
		if (bInited) {
			return;
		}

		if (node == null) {
			return;
		}
		
		MosterinfoData data;
		XMLNodeList nodes = node.GetNodeList("roots>0>child");
		foreach (XMLNode child in nodes) {
			data = new MosterinfoData();
			data.InitData(child);
            // A MonsterTypeID that appears twice makes Dictionary.Add throw and stops the load
            // part way through, with bInited still false.
            _datas.Add(data.MonsterTypeID, data);
		}
		
		bInited = true;
	}
	
	/// <summary>
	/// Returns null for an unknown id. Callers that read fields straight from the result would then
	/// throw.
	/// </summary>
	public static MosterinfoData GetTypeData(uint typeId)
	{
        if (_datas.ContainsKey(typeId))
        {
            return _datas[typeId];
        }
		
		return null;
	}
}

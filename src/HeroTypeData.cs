/*
 * Static table of hero types read once from XML and keyed by the @id attribute.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroTypeData  {
	static Dictionary<int, HeroTypeData> _datas = new Dictionary<int, HeroTypeData>();
	static bool bInited = false;

    public int HeroIndex;
    public string HeroName;
    public string SkillName;
    public int Damage;
    public string HeroPrefab;

	public void InitData(XMLNode child)
	{
        HeroIndex = child.GetIntValue("@id");
        HeroName = child.GetValue("@HeroName");
        Damage = child.GetIntValue("@Damage");
        HeroPrefab = child.GetValue("@HeroPrefab");
	}

	public static void Init(XMLNode node)
	{
		if (bInited) {
			return;
		}

		if (node == null) {
			return;
		}
		
		HeroTypeData data;
		XMLNodeList nodes = node.GetNodeList("roots>0>child");
		foreach (XMLNode child in nodes) {
			data = new HeroTypeData();
			data.InitData(child);
            // An id that appears twice makes Add throw.
            _datas.Add(data.HeroIndex, data);
		}
		
		bInited = true;
	}

	/// <summary>
	/// Returns null for an unknown id. Enemy asks for Global.Heroindex + 1, so the keys in that use
	/// start at 1.
	/// </summary>
	public static HeroTypeData GetData(int heroId)
	{
        if (_datas.ContainsKey(heroId))
        {
            return _datas[heroId];
        }
		
		return null;
	}
}

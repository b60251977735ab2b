/*
 * Builds a static lookup from path id to the ordered move paths read from each child of the first
 * root node, and stores the bloop attribute as bloopindex. The table is filled only once.
 * MovePathData is the value held for each id.
 */
using System;
using System.Collections.Generic;
using Config;
using Utils;

public class MovePathsData
{
    private static Dictionary<int, MovePathData> _datas = new Dictionary<int, MovePathData>();

    private static bool bInited = false;

    public static void Init(XMLNode node)
    {
        if(bInited)
        {
            return;
        }
		if(node == null)
        {
			return;
        }
        XMLNodeList movelist = node.GetNodeList("roots>0>child");
        foreach (XMLNode move in movelist)
        {
            MovePathData md = new MovePathData();
            int pathId = Convert.ToInt32(move.GetValue("@pathid"));
            md.bloopindex = Convert.ToInt32(move.GetValue("@bloop"));
            XMLNodeList listpaths = move.GetNodeList("path");
            foreach(XMLNode path in listpaths)
            {
                MovePath mp = new MovePath();
                mp.Init(path);
                md.movePaths.Add(mp);
            }
            // A repeated pathid makes Add throw, leaving bInited false.
            _datas.Add(pathId, md);
        }

        bInited = true;
    }

    /// <summary>
    /// Unlike DropRulesData.GetData, an unknown id throws KeyNotFoundException here instead of
    /// returning null.
    /// </summary>
    public static MovePathData GetMovePath(int pathId)
    {
        return _datas[pathId];
    }

}

public class MovePathData
{
    public int bloopindex;
    public List<MovePath> movePaths = new List<MovePath>();
}

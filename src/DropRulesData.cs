/*
 * Builds a static lookup from drop id to drop rule by reading each child of the first root node
 * and the drop elements inside it. The table is filled once, and GetData returns the matching rule
 * or null when the id is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using Utils;

public  class DropRulesData 
{
    private static Dictionary<int, DropRule> _datas = new Dictionary<int, DropRule>();

    private static bool bInited =false;

    public static void Init(XMLNode node)
    {
        // Later calls return at once, so only the first complete Init fills the table.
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
            DropRule md = new DropRule();
            md.dropid = Convert.ToInt32(move.GetValue("@dropid"));
            XMLNodeList listpaths = move.GetNodeList("drop");
            foreach (XMLNode path in listpaths)
            {
                DropItemData dit = new DropItemData();
                dit.Init(path);
                md.dropItems.Add(dit);
            }
            // A repeated dropid makes Add throw, so bInited stays false.
            _datas.Add(md.dropid, md);
        }

        bInited = true;
    }

    public static DropRule GetData(int dropId)
    {
        if(_datas.ContainsKey(dropId))
        {
            return _datas[dropId];
        }

        return null;
    }
}

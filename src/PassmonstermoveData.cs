/*
 * One spawn entry read from an XML node. It gives the enemy id, move path, spawn position, drop,
 * timing and the optional lists of summons. Numbers are parsed with the invariant culture.
 */
using UnityEngine;
using System;
using System.Globalization;

public class PassmonstermoveData
{    
    public uint Monstertype;
	public uint movePathId;
	public float genposX;
	public float genposY;
	public uint dropId;
	public float gentime;
    public int IntervaTime;//Boss出现间隔
    public int IsCall;
    /// <summary>
    /// The split strings stay unparsed. For example, "3,5" becomes {"3","5"}.
    /// </summary>
    public string[] CallArrayID;
    public string[] CallIntercal;
    public float NextTime;
    public int movepost;

    public void Init(XMLNode child)
    {
        movepost = Convert.ToInt32(child.GetValue("@movepost"));
        NextTime = float.Parse(child.GetValue("@nexttime"), CultureInfo.InvariantCulture);
		genposX = float.Parse(child.GetValue("@genposx"), CultureInfo.InvariantCulture);
		genposY = float.Parse(child.GetValue("@genposy"), CultureInfo.InvariantCulture);
		movePathId = Convert.ToUInt32(child.GetValue("@movepathid"));
        Monstertype = Convert.ToUInt32(child.GetValue("@enemyid"));
        dropId = Convert.ToUInt32(child.GetValue("@dropid"));
        gentime = float.Parse(child.GetValue("@gentime"), CultureInfo.InvariantCulture);
        IsCall = child.GetIntValue("@IsCall");
        string strCallArrayID = child.GetValue("@CallArrayID");
        // When the attribute is absent, the array stays null, so readers must check it before use.
        if (strCallArrayID != null)
        {
            CallArrayID = strCallArrayID.Split(',');
        }
        string strCallIntercal = child.GetValue("@IntervalTime");
        if (strCallIntercal != null)
        {
            CallIntercal = strCallIntercal.Split(',');
        }

	}
	
	public Vector3 GetGenPos()
	{
        // z is fixed at -5 for every spawn, whatever the XML holds.
        return new Vector3(genposX, genposY, -5);
	}
}

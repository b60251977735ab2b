/*
 * One movement segment read from XML. All numbers are parsed with the invariant culture, so
 * decimals use '.' in any locale. moveDir means something different for each moveType in MoveBase:
 * a step per frame for 0, the offset to the circle centre for 1, and the target point for 2.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MovePath
{
	public int moveType;
	public float moveSpeed = 0.04f;
	public float moveDirX;
	public float moveDirY;
	public float moveTime = 1f;
	public int bullet;
	public int movepost;
	private Vector3 _moveDir = new Vector3();

	public void Init(XMLNode child)
	{
		moveType = Convert.ToInt32(child.GetValue("@movetype"));
		moveSpeed = float.Parse(child.GetValue("@movespeed"), CultureInfo.InvariantCulture);
		moveDirX = float.Parse(child.GetValue("@movedirx"), CultureInfo.InvariantCulture);

		moveDirY = float.Parse(child.GetValue("@movediry"), CultureInfo.InvariantCulture);

		moveTime = float.Parse(child.GetValue("@movetime"), CultureInfo.InvariantCulture);

		// A nonzero value lets MoveBase.CanBullet allow firing during this segment.
		bullet = Convert.ToInt32(child.GetValue("@bullet"));

		movepost = Convert.ToInt32(child.GetValue("@movepost"));
		
		_moveDir = new Vector3(moveDirX, moveDirY);
	}

	public Vector3 moveDir
	{
		get
		{
			return _moveDir;
		}
	}
}

/*
 * Moves its GameObject through a list of MovePath segments, one step per Update. Time is counted
 * in frames, not seconds. Each segment runs for curMoveTime frames, then the next one starts, with
 * the start position taken again. After the last segment the path jumps back to bloopindex, or
 * stops for good if that is 0. Stop, game pause and a zero timeScale all freeze movement.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveBase : MonoBehaviour
{
	private List<MovePath> movePaths = new List<MovePath>();
	private MovePath curMovePath;
	/// <summary>
	/// 0 means no looping, so a path cannot loop back to its first segment.
	/// </summary>
	private int bloopindex = 0;
	private int pathIndex = 0;
	private float moveTimeMark = 0f;

	private Vector3 orPostion;//初始位置
	private float orRadian;//初始弧度
	private Vector3 circlePos;//当前圆形位置
	private float radius;//当前半径
	private float curMoveTime;//当前移动时间
	private Vector3 translateDir;//每帧移动方向
	private bool bStoped = false;

	//**2维动画  播放控制
	private tk2dSpriteAnimator _animator;
	private string idleClipName;
	private tk2dSprite _sprite;

	public void InitMovePathById(int pathId)
	{
		_sprite = gameObject.GetComponent<tk2dSprite>();
		MovePathData pathInfo = MovePathsData.GetMovePath(pathId);
		// The list is shared with MovePathData, not copied. An empty list throws on the index just
		// below.
		movePaths = pathInfo.movePaths;
		bloopindex = pathInfo.bloopindex;
		pathIndex = 0;
		curMovePath = movePaths[pathIndex];

		ResetMoveInfo();
	}

	/// <summary>
	/// bloopindex is left as it was, so a path set here loops by the value already stored.
	/// </summary>
	public void InitMovePath(List<MovePath> initMovePaths)
	{
		movePaths = initMovePaths;
		pathIndex = 0;
		curMovePath = movePaths[pathIndex];

		ResetMoveInfo();
	}

	private void UpdateMove()
	{
		if (Time.timeScale == 0) {
			return;
		}
		if (curMovePath == null) {
			return;
		}

		switch (curMovePath.moveType) {
		case 0:
			UpdateLineMove();
			break;
		case 1:
			UpdateCircleMove();
			break;
		case 2:
			UpdatePositionMove();
			break;
		default:
			break;
		}

		bool bPathEnd = UpdateMovePathEnd();
		if (bPathEnd) {
			moveTimeMark = 0f;
			// If no next segment exists and there is no loop, curMovePath stays null, and every
			// later UpdateMove returns early.
			curMovePath = null;
				
			if (pathIndex < movePaths.Count - 1) {
				pathIndex += 1;
				curMovePath = movePaths[pathIndex];
			    ResetMoveInfo();
			    
			} else {
				if (bloopindex != 0) {
					pathIndex = bloopindex;
					curMovePath = movePaths[pathIndex];
					ResetMoveInfo();
				}
			}


			
		}
	}

	public int PathIndex
	{
		get
		{
			return pathIndex;
		}
	}

	private void UpdateLineMove()
	{
		Vector3 offset = curMovePath.moveDir * curMovePath.moveSpeed;
		gameObject.transform.Translate(offset);
	}

	private void UpdateCircleMove()
	{
		Vector3 pos;
	
		pos = new Vector3();
		// Each frame the angle grows by moveSpeed radians. At 0.04, a full turn takes about 157
		// frames.
		pos.x = Mathf.Cos(orRadian) * radius + circlePos.x;
		pos.y = Mathf.Sin(orRadian) * radius + circlePos.y;
		gameObject.transform.position = pos;
		orRadian += curMovePath.moveSpeed;
		
	}

	private bool UpdateMovePathEnd()
	{
		// One tick per Update call, so the length of a segment in real time depends on the frame
		// rate.
		moveTimeMark += 1;

		if (moveTimeMark >= curMoveTime) {
			return true;
		} else {
			return false;
		}
	}

	private void UpdatePositionMove()
	{
		// The direction runs from the segment's start to the target, so it is fixed for the whole
		// segment.
		Vector3 dir = VisibleUtil.getDir2D(orPostion, curMovePath.moveDir);
		gameObject.transform.Translate(dir.normalized * curMovePath.moveSpeed);		
	}

	public bool CanBullet()
	{
		if (curMovePath.bullet == 0) {
			return false;
		}
		return true;
	}

	private void ResetMoveInfo()
	{
		orPostion = gameObject.transform.position;
		// The start angle points from the centre back to the object. With center = start + moveDir
		// and radius = |moveDir|, the first circle position equals the current position, so the
		// path has no jump.
		orRadian = Mathf.Atan2(-curMovePath.moveDir.y, -curMovePath.moveDir.x);
		circlePos = new Vector3(orPostion.x + curMovePath.moveDirX, orPostion.y + curMovePath.moveDirY);
		radius = VisibleUtil.getDistance2D(new Vector3(), curMovePath.moveDir);
		switch (curMovePath.moveType) {
		case 0:
			curMoveTime = curMovePath.moveTime * Global.moveFrameRate;
			break;
		case 1:
			curMoveTime = curMovePath.moveTime * Global.moveFrameRate;
			break;
		case 2:
			translateDir = VisibleUtil.getDir2D(orPostion, curMovePath.moveDir);
			float distance = VisibleUtil.getDistance2D(orPostion, curMovePath.moveDir);
			// Example: a target 2 units away at speed 0.04 takes 50 frames.
			curMoveTime = distance / curMovePath.moveSpeed;
			break;
		}

	}

	public bool Stop
	{
		set
		{
			bStoped = value;
		}
	}

	void Update()
	{
		if (GameDataManager.gameInfo.isGamePause) 
		{
			return;
		}
		if (!bStoped)
		{
			UpdateMove();
		}
	}

}

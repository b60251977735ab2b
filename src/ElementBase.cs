using UnityEngine;

/// <summary>
/// Base of Enemy: Init runs when the object comes alive, and a hit tints the sprite until
/// StopWudiColor.
/// </summary>
public class ElementBase : MonoBehaviour
{
    public float SizeY;//受击特效的高度偏移

    void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
    }

    protected void StartWudiColor()
    {
        GetComponent<tk2dSprite>().color = Color.red;
    }

    protected void StopWudiColor()
    {
        GetComponent<tk2dSprite>().color = Color.white;
    }
}

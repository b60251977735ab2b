using UnityEngine;

/// <summary>
/// An effect from the "Hero" pool goes back to it once its play time is over.
/// </summary>
public class RemoveEffect : MonoBehaviour
{
    public float PlayTime = 0.5f;//播放时间

    public void Despawn()
    {
        Invoke("Recycle", PlayTime);
    }

    void Recycle()
    {
        PoolManager.Pools["Hero"].Despawn(transform);
    }
}

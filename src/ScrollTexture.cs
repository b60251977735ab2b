using UnityEngine;

/// <summary>
/// Scrolls the background texture while enabled; Loading turns it off.
/// </summary>
public class ScrollTexture : MonoBehaviour
{
    public float Speed = 0.1f;//滚动速度
    public Vector2 Offset;//贴图偏移

    void Update()
    {
        Offset.y += Speed * Time.deltaTime;
    }
}

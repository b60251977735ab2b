/*
 * Screen-bounds tests and 2D direction helpers in world space. The bounds are the main camera's
 * viewport corners converted to world points. IsInScreen shrinks them by a margin, each
 * IsOutScreen test checks whether an object of the given half-size crosses one edge, and the
 * direction helpers ignore z.
 */
using UnityEngine;

/// <summary>
/// Screen and direction helpers. The screen edges come from Camera.main; a negative margin reaches
/// past the edges.
/// </summary>
public class VisibleUtil
{
    static Vector3 ScreenMin()
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f));
    }

    static Vector3 ScreenMax()
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 0f));
    }

    public static bool IsInScreen(Vector3 pos, Vector2 margin)
    {
        Vector3 min = ScreenMin();
        Vector3 max = ScreenMax();
        // E.g. with world x from -3 to 3 and margin.x 0.5, x passes only from -2.5 to 2.5
        // inclusive; a margin of -1 lets it pass out to ±4.
        return pos.x >= min.x + margin.x && pos.x <= max.x - margin.x && pos.y >= min.y + margin.y && pos.y <= max.y - margin.y;
    }

    public static bool IsOutScreenLeft(Vector3 pos, Vector2 size)
    {
        // Size acts as a half-extent. E.g. on the right, pos.x 2.8 with size.x 0.3 reaches 3.1,
        // which is past an edge at 3.
        return pos.x - size.x < ScreenMin().x;
    }

    public static bool IsOutScreenRight(Vector3 pos, Vector2 size)
    {
        return pos.x + size.x > ScreenMax().x;
    }

    public static bool IsOutScreenUp(Vector3 pos, Vector2 size)
    {
        return pos.y + size.y > ScreenMax().y;
    }

    public static bool IsOutScreenDown(Vector3 pos, Vector2 size)
    {
        return pos.y - size.y < ScreenMin().y;
    }

    public static float getDistance2D(Vector3 from, Vector3 to)
    {
        return getDir2D(from, to).magnitude;
    }

    public static Vector3 getDir2D(Vector3 from, Vector3 to)
    {
        // z is always 0, so distances and directions measure in the xy plane only.
        return new Vector3(to.x - from.x, to.y - from.y, 0f);
    }

    //使 Vector3.down 转向目标的 z 角度
    public static float getLookAngle(Vector3 from, Vector3 to)
    {
        // The arguments are swapped relative to a plain Atan2(dy, dx). A target straight below
        // gives 0; a target level and to the right gives 90, turning down into right.
        return Mathf.Atan2(to.x - from.x, from.y - to.y) * Mathf.Rad2Deg;
    }
}

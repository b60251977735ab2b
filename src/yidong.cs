/*
 * Moves an object diagonally in one of four directions chosen at random. It bounces off the screen
 * edges by flipping the horizontal or vertical part of its direction, and destroys itself once
 * well outside the screen. Movement stops while the game is paused.
 */
using UnityEngine;

public class yidong : MonoBehaviour
{
    private Transform mTransform;

    private Vector2 worldDelta;

    private Vector2 sizeHero;
    private int touch;
    private int rightdown;
    public float Speed = 0.5f;
    private int right = 1;

    // Use this for initialization
    void Start()
    {
        mTransform = this.transform;
        sizeHero = new Vector2(0.001f, 0.1f);
        // Random.Range with ints excludes the maximum, so this yields 1 to 4: 1 down-right, 2
        // up-right, 3 up-left, 4 down-left.
        rightdown = Random.Range(1, 5);

    }

    void FixedUpdate()
    {

        if(GameDataManager.gameInfo.isGamePause)
            return ;
        if(rightdown == 1)
        {
            mTransform.Translate(new Vector3(2, -2, 0) * Speed * Time.deltaTime);
        }
        else if(rightdown == 2)
        {
            mTransform.Translate(new Vector3(2, 2, 0) * Speed * Time.deltaTime);
        }
        else if(rightdown == 3)
        {
            mTransform.Translate(new Vector3(-2, 2, 0) * Speed * Time.deltaTime);
        }
        else if(rightdown == 4)
        {
            mTransform.Translate(new Vector3(-2, -2, 0) * Speed * Time.deltaTime);
        }
        if (!VisibleUtil.IsInScreen(transform.position, new Vector2(-2f, -2f)))
        {
            Destroy(gameObject);
        }
        // Once touch reaches 11, the edge checks stop, so the object leaves the screen and is
        // destroyed by the check above.
        if (touch > 10)
            return;
        if (VisibleUtil.IsOutScreenLeft(transform.position, sizeHero))
        {
            // Hitting the left edge turns a leftward direction rightward and keeps the vertical
            // part: 4 becomes 1, and 3 becomes 2.
            if(rightdown == 4){rightdown = 1;}
            else if(rightdown == 3){rightdown = 2;}
            touch++;

        }else  if (VisibleUtil.IsOutScreenRight(transform.position, sizeHero))
        {
            if(rightdown == 1){rightdown = 4;}
            else if(rightdown == 2){rightdown = 3;}
            touch++;
        }else  if (VisibleUtil.IsOutScreenUp(transform.position, sizeHero))
        {
            if(rightdown == 2){rightdown = 1;}
            else if(rightdown == 3){rightdown = 4;}
            touch++;
        } else if (VisibleUtil.IsOutScreenDown(transform.position, sizeHero))
        {
            if(rightdown == 1){rightdown = 2;}
            else if(rightdown == 4){rightdown = 3;}
            touch++;
        }
    }
}

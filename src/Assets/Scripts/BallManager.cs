/*
 * Builds Ball data with a random shape type, color, scale and horizontal spot, either one ball at
 * a time or a whole set for a level. For a level, the level's number list is shuffled in place.
 * Each number then gets a type-and-color sprite not used by an earlier ball in the set, and a
 * position more than 280 units from every ball placed before it. Sprite paths are built from the
 * type and color. The three size tables are indexed by type minus one, so they must hold one entry
 * per type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallManager
{
    /// <summary>
    /// Minimum distance between ball centers in a level layout; a candidate at this distance or
    /// closer is rejected.
    /// </summary>
    private static int balllen = 280;
    /// <summary>
    /// Width of the horizontal range: x is drawn from [0, 1600) and later shifted by 800, so balls
    /// land in [-800, 800).
    /// </summary>
    private static int lenX = 1600;
    /// <summary>
    /// Vertical spreads: lenY1 is used for 3 balls, lenY2 for 5, and lenY3 for 7 or 9; the drawn
    /// value is subtracted from initY.
    /// </summary>
    private static int lenY1 = 300;
    private static int lenY2 = 500;
    private static int lenY3 = 700;
    private static int initY = -700;
    /// <summary>
    /// Scale is an integer from 6 to 8 times 0.1, giving 0.6, 0.7 or 0.8 on every axis.
    /// </summary>
    private static int minScale = 6;
    private static int maxScale = 8;
    private static int typeMax = 4;
    private static int colorMax = 6;

    /// <summary>
    /// Per-type sprite sizes, indexed by type minus one; typeMax must not exceed the 4 entries in
    /// each list.
    /// </summary>
    private static List<Vector2> picSizeList = new List<Vector2>
    {
        new Vector2(227,296),
        new Vector2(244,241),
        new Vector2(244,241),
        new Vector2(235,302),
    };
    private static List<Vector2> bgSizeList = new List<Vector2>
    {
        new Vector2(235,309),
        new Vector2(257,254),
        new Vector2(257,257),
        new Vector2(251,321),
    };
    private static List<Vector2> lineSizeList = new List<Vector2>
    {
        new Vector2(40,144),
        new Vector2(9,143),
        new Vector2(8,175),
        new Vector2(6,222),
    };
    /// <summary>
    /// Places a single ball on the initY line with a random shifted x, with no spacing check
    /// against other balls.
    /// </summary>
    public static Ball createBall(int number,List<GameObject> goList)
    {
        int type = UnityEngine.Random.Range(1, typeMax + 1);
        int name = UnityEngine.Random.Range(1, colorMax + 1);
        string picName = "ballt" + type + "_" + name;
        Ball ball = new Ball();
        int index = type - 1;
        ball.picNameSize = picSizeList[index];
        ball.bgNameSize = bgSizeList[index];
        ball.lineNameSize = lineSizeList[index];
        ball.number = number;
        ball.type = type;
        ball.name = name;
        string path = "Pictures/ball/type" + ball.type + "/";
        ball.picName = path + picName;
        ball.bgName = path + "ballt"+ball.type+"_bg";
        ball.lineName = path + "ballt" + ball.type + "_line";
        int small = UnityEngine.Random.Range(minScale, maxScale + 1);
        ball.scale = new Vector3(small * 0.1f, small * 0.1f, small * 0.1f);
        int x = UnityEngine.Random.Range(0, lenX);
        Vector2 pot = new Vector2(x - lenX / 2f, initY);
        ball.position = pot;
        return ball;
    }
    /// <summary>
    /// Swaps each index with a random index from the whole list; it works in place, so the caller's
    /// level.numList is reordered as well.
    /// </summary>
    private static void Shuffle(List<int> deck)
    {
        for (int i = 0; i < deck.Count; ++i)
        {
            int temp = deck[i];
            int randomIndex = UnityEngine.Random.Range(0, deck.Count);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
    }
    public static List<Ball> createBall(Level level)
    {
        List<Ball> ballList = new List<Ball>();
        List<string> nameList = new List<string>();
        List<Vector2> positionList = new List<Vector2>();
        List<int> numList= level.numList;
        Shuffle(numList);
        for (int i=0;i< numList.Count;i++)
        {
            int type = UnityEngine.Random.Range(1, typeMax + 1);
            int name = UnityEngine.Random.Range(1, colorMax + 1);
            string picName = "ballt" + type + "_" + name;
            // There are 4 × 6 = 24 type-and-color pairs, so the number list must hold at most 24
            // entries for this loop to end.
            while (nameList.Contains(picName)){
                type = UnityEngine.Random.Range(1, typeMax + 1);
                name = UnityEngine.Random.Range(1, colorMax + 1);
                picName = "ballt" + type + "_" + name;
            }
            nameList.Add(picName);
            Ball ball = new Ball();
            int index = type -1;
            ball.picNameSize = picSizeList[index];
            ball.bgNameSize = bgSizeList[index];
            ball.lineNameSize = lineSizeList[index];
            ball.number = numList[i];
            ball.type = type;
            ball.name = name;
            string path = "Pictures/ball/type" + ball.type + "/";
            ball.picName = path + picName;
            ball.bgName = path + "ballt" + ball.type + "_bg";
            ball.lineName = path + "ballt" + ball.type + "_line";
            int small = UnityEngine.Random.Range(minScale, maxScale+1);
            ball.scale = new Vector3(small * 0.1f, small * 0.1f, small * 0.1f);
            int x = UnityEngine.Random.Range(0, lenX);
            // The first two balls start at Y = 0; counts other than 3, 5, 7 or 9 also keep Y at 0,
            // although retries below redraw Y for any index.
            int Y = 0;
            if (i >=2)
            {
                if (numList.Count == 3)
                {
                    Y = UnityEngine.Random.Range(0, lenY1);
                }
                if (numList.Count == 5)
                {
                    Y = UnityEngine.Random.Range(0, lenY2);
                }
                if (numList.Count == 7)
                {
                    Y = UnityEngine.Random.Range(0, lenY3);
                }
                if (numList.Count == 9)
                {
                    Y = UnityEngine.Random.Range(0, lenY3);
                }
            }
            Vector2 pot = new Vector2(x, Y);
            // Retries until the candidate is more than balllen from every placed position; for
            // example, (100,0) against (300,0) is 200 apart and is redrawn. Distances are measured
            // before the shift, which moves every ball by the same amount.
            while (true)
            {
                bool flag = true;
                for (int j = 0; j < positionList.Count; j++)
                {
                    Vector2 pos = positionList[j];
                    float pow = Mathf.Pow((pos.x - pot.x), 2) + Mathf.Pow((pos.y - pot.y), 2);
                    float length = Mathf.Sqrt(pow);
                    if (length <= balllen) {
                        flag = false;
                        break;
                    }
                
                }
                if (flag)
                {
                    positionList.Add(pot);
                    break;
                }
                x = UnityEngine.Random.Range(0, lenX);
                if (numList.Count == 3)
                {
                    Y = UnityEngine.Random.Range(0, lenY1);
                }
                if (numList.Count == 5)
                {
                    Y = UnityEngine.Random.Range(0, lenY2);
                }
                if (numList.Count == 7)
                {
                    Y = UnityEngine.Random.Range(0, lenY3);
                }
                if (numList.Count == 9)
                {
                    Y = UnityEngine.Random.Range(0, lenY3);
                }
                pot = new Vector2(x, Y);
            }
            // Shifts x left by 800 and pushes the ball below initY by Y; for example, x = 1000 and
            // Y = 250 gives (200, -950).
            Vector2 pot1 = new Vector2(x - lenX / 2f, initY - Y);
            ball.position = pot1;
            ballList.Add(ball);
        }
        return ballList;
    }
}

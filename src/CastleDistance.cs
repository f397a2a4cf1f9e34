/*
 * Pairs a castle with a distance and sorts such pairs nearest first; CompareCastleDistance returns
 * 0 for equal distances.
 */
using System.Collections.Generic;

public class CastleDistance
{
    public Castle castle;
    public float distance;
}

public class CompareCastleDistance : IComparer<CastleDistance>
{
    public int Compare(CastleDistance x, CastleDistance y)
    {
        if (x.distance < y.distance)
        {
            return -1;
        }
        if (x.distance > y.distance)
        {
            return 1;
        }
        return 0;
    }
}

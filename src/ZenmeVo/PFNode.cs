/*
 * A grid search node for PathFinder, holding its coordinates, a prev link toward the start, and a
 * score made of steps taken plus the estimated distance left.
 */
namespace ZenmeVo
{
    internal class PFNode
    {
        public int x;
        public int y;
        public PFNode prev;
        public PFNodeState state;
        public int cost;
        public int hCost;
        public int value;

        public PFNode(int x, int y, PFNode prev = null)
        {
            this.x = x;
            this.y = y;
            this.prev = prev;
        }

        //スタートからのコストとゴールまでの推定距離から評価値を求める
        public void CalcValue(PathFinder pf)
        {
            if (prev == null)
            {
                cost = 0;
            }
            else
            {
                cost = prev.cost + 1;
            }

            // Example: prev.cost 3, node at (2,5), goal at (4,1), gives cost 4, hCost 2+4=6 and
            // value 10.
            hCost = pf.CalcEstimatedGoalDistance(x, y);
            value = cost + hCost;
        }
    }
}

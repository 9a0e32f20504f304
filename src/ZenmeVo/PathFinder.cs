/*
 * Finds a four-directional path across an int grid from a start cell to a goal cell. It offers
 * either a greedy best-first search ordered by estimated distance, or an A* search ordered by
 * steps plus estimate. Both searches share a table of every node seen, keyed by cell id, and a
 * queue of nodes waiting to be expanded. Each search clears these on entry, so one instance runs
 * one search at a time. A found path is returned as the goal node, whose prev links lead back to
 * the start; null means no path was found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeVo
{
    internal class PathFinder
    {
        /// <summary>
        /// Indexed as map[y, x]: GetLength(0) is the row count and GetLength(1) is the width used
        /// for node ids. Under the default rule a cell is walkable only when it holds 0.
        /// </summary>
        private int[,] map;
        private int goalX;
        private int goalY;

        private Dictionary<int, PFNode> table = new Dictionary<int, PFNode>();
        private List<PFNode> queue = new List<PFNode>();

        public delegate bool IsMovableCellHandler(int x, int y);
        /// <summary>
        /// A replaceable movement rule. A custom handler should reject cells outside the map,
        /// because ids are built from the width and an out-of-range x would alias onto another row.
        /// </summary>
        public IsMovableCellHandler IsMovableCell;

        public PathFinder()
        {
            IsMovableCell = DefaultIsMovableCell;
        }

        public PathFinder(int[,] map, int goalX, int goalY)
        {
            this.Map = map;
            this.SetGoal(goalX, goalY);
            IsMovableCell = DefaultIsMovableCell;
        }

        public int[,] Map
        {
            get { return map; }
            set { map = value; }
        }

        public void SetGoal(int x, int y)
        {
            goalX = x;
            goalY = y;
        }

        public PFNode GreedySearch(int startX, int startY)
        {
            // The start node is never passed to IsGoal, and the goal must satisfy IsMovableCell,
            // because only movable neighbours are ever tested.
            table.Clear();
            queue.Clear();

            var firstNode = new PFNode(startX, startY);
            firstNode.CalcValue(this);
            RegisterTable(firstNode);
            RegisterQueue(firstNode);

            return GreedySearchMain(table, queue);
        }

        /// <summary>
        /// The table and queue parameters are the same objects as the fields that RegisterTable and
        /// RegisterQueue add to.
        /// </summary>
        private PFNode GreedySearchMain(Dictionary<int, PFNode> table, List<PFNode> queue)
        {
            while (0 < queue.Count)
            {
                var node = PopBestHuristicNode(queue);
                
                //指定ノードから移動出来る場所のノードを取得して、全部チェックするぞい
                foreach (var id in IterateMovableAjacent(node))
                {
                    // Greedy search never revisits a cell: a neighbour already in the table is
                    // skipped even if it is reached by a shorter route, so the returned path need
                    // not be the shortest.
                    if (!table.ContainsKey(id))
                    {
                        var x = CalcMapX(id, map);
                        var y = CalcMapY(id, map);
                        var next = new PFNode(x, y, node);
                        // The goal is detected when it is generated, before it is queued, so it is
                        // returned without a CalcValue call.
                        if (IsGoal(next))
                        {
                            //ゴール見つけたぞ
                            return next;
                        }
                        else
                        {
                            //ゴールでないので登録
                            next.CalcValue(this);
                            RegisterTable(next);
                            RegisterQueue(next);
                        }
                    }
                }

                node.state = PFNodeState.CLOSE;
            }

            //経路みつからんかった
            return null;
        }


        private PFNode PopBestHuristicNode(List<PFNode> queue)
        {
            if (queue.Count <= 0)
            {
                return null;
            }

            PFNode n = null;
            int idx = FindBestHuristicNode(queue);
            // No queued node that is not closed had an hCost under 9999, so the first entry is
            // taken instead.
            if (idx < 0)
            {
                n = queue[0];
                queue.RemoveAt(0);
            }
            else
            {
                n = queue[idx];
                queue.RemoveAt(idx);
            }

            return n;
        }

        private int FindBestHuristicNode(List<PFNode> queue)
        {
            if (queue.Count <= 0)
            {
                return -1;
            }

            // 9999 is the starting bound, so only nodes with a smaller score can be picked here.
            int minValue = 9999;
            int minIndex = -1;

            for (int i = 0; i < queue.Count; i++)
            {
                var n = queue[i];
                if (n.state == PFNodeState.CLOSE)
                {
                    continue;
                }

                if (n.hCost < minValue)
                {
                    minValue = n.hCost;
                    minIndex = i;
                }
            }

            //全部の中で最小のヒューリスティック値がなかった場合<0を返す
            return minIndex;
        }



        public PFNode AStarSearch(int startX, int startY)
        {
            table.Clear();
            queue.Clear();

            var firstNode = new PFNode(startX, startY);
            firstNode.CalcValue(this);
            RegisterTable(firstNode);
            RegisterQueue(firstNode);

            return AStarSearchMain(table, queue);
        }

        private PFNode AStarSearchMain(Dictionary<int, PFNode>table, List<PFNode>queue)
        {
            while (0 < queue.Count)
            {
                var node = PopBestNode(queue);
                //指定ノードから移動出来る場所のノードを取得して、全部チェックするぞい
                foreach (var id in IterateMovableAjacent(node))
                {
                    if (!table.ContainsKey(id))
                    {
                        //テーブル記録されていないid
                        var x = CalcMapX(id, map);
                        var y = CalcMapY(id, map);

                        //新しく記録するノード
                        var next = new PFNode(x, y, node);
                        if (IsGoal(next))
                        {
                            //ゴール見つけたぞ
                            return next;
                        }
                        else
                        {
                            //ゴールでないので登録
                            next.CalcValue(this);
                            RegisterTable(next);
                            RegisterQueue(next);
                        }
                    }
                    else
                    {
                        //既に行ったことあるところなら経路短いか判断して情報更新
                        var next = table[id];
                        // Example: a node with cost 2 reaches a seen neighbour whose cost is 5.
                        // Since 3 < 5, the neighbour's prev becomes this node and CalcValue
                        // recomputes its cost as 3.
                        if (node.cost + 1 < next.cost)
                        {
                            //経路を指定ノードに変更
                            next.prev = node;
                            next.CalcValue(this);
                            //キューにないノードなら復活させる
                            if (next.state == PFNodeState.CLOSE)
                            {
                                next.state = PFNodeState.OPEN;
                                RegisterQueue(next);
                            }
                        }
                    }
                }
                // The popped node is already out of the queue; this flag is what tells the relink
                // step above to requeue it if a cheaper route appears later.
                node.state = PFNodeState.CLOSE;
            }
            //経路みつからんかった
            return null;
        }
        
        //キューからvalueが一番小さいノードを取る（大きさが同じ時は障害物がない方を取る)
        //取ったら削除する
        private PFNode PopBestNode(List<PFNode> queue)
        {
            if (queue.Count <= 0)
            {
                return null;
            }

            PFNode n = null;
            int idx = FindBestNode(queue);
            if (idx < 0)
            {
                n = queue[0];
                queue.RemoveAt(0);
            }
            else
            {
                n = queue[idx];
                queue.RemoveAt(idx);
            }

            return n;
        }

        //Queueから一番良いvalueを探して、そのqueue(配列)のindex返す
        private int FindBestNode(List<PFNode>queue)
        {
            if (queue.Count <= 0)
            {
                return -1;
            }

            int minValue = 9999;
            int minHCost = 9999;
            int minIndex = -1;
            for (int i = 0; i < queue.Count; i++)
            {
                var n = queue[i];
                if (n.state == PFNodeState.CLOSE)
                {
                    continue;
                }

                // Example: for open nodes with value/hCost of 8/5 and then 8/3, the first is
                // taken, then the tie on value 8 is won by hCost 3. Exact ties keep the earlier
                // index.
                if (n.value < minValue)
                {
                    //valueが最小値に更新出来た場合
                    minValue = n.value;
                    minHCost = n.hCost;
                    minIndex = i;
                }
                else if (n.value == minValue)
                {
                    //valueが同じ場合
                    //hCostで判定した方が、障害物側に進まなくなる
                    if (n.hCost < minHCost)
                    {
                        minValue = n.value;
                        minHCost = n.hCost;
                        minIndex = i;
                    }
                }
            }

            //全部の中で最小のvalueがなかった場合<0を返す
            return minIndex;
        }
        
        //指定ノードからの移動可能位置を、tableの「キー」で返す
        private IEnumerable<int> IterateMovableAjacent(PFNode node)
        {
            int h = map.GetLength(0);

            int w = map.GetLength(1);

            // The offsets visit y-1, y+1, x-1, x+1 in that order. When scores tie, this order
            // decides which node is queued first, and so which wins the scan.
            int[] dx = { 0, 0, -1, 1 };
            int[] dy = { -1, 1, 0, 0 };

            for (int i = 0; i < dx.Length; ++i)
            {
                int x = node.x + dx[i];
                int y = node.y + dy[i];

                if (IsMovableCell(x, y))
                {
                    // Ids are yielded lazily, so each neighbour is tested with IsMovableCell only
                    // as the search loop pulls it.
                    yield return CalcNodeId(x, y, map);
                }
            }
        }

        //マップ内で、かつ障害物がなければtrueを返す
        private bool DefaultIsMovableCell(int x, int y)
        {
            if (y < 0 || map.GetLength(0) <= y)
            {
                return false;
            }

            if (x < 0 || map.GetLength(1) <= x)
            {
                return false;
            }

            // Only 0 counts as free; any other map value blocks the cell.
            return (map[y, x] == 0);
        }

        //指定のノードがGOALならtrueを返す
        private bool IsGoal(PFNode n)
        {
            return (n.x == goalX && n.y == goalY);
        }

        private void RegisterQueue(PFNode n)
        {
            this.queue.Add(n);
        }

        private void RegisterTable(PFNode n)
        {
            // Dictionary.Add throws on a duplicate id. The callers only register ids they have
            // first checked are absent, apart from the start node, which is added to an empty
            // table.
            this.table.Add(CalcNodeId(n, map), n);
        }



        /// <summary>
        /// ゴールまでの推定距離を求める
        /// なお、ここではマンハッタン距離を使う
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int CalcEstimatedGoalDistance(int x, int y)
        {
            return ManhattanDistance(x, goalX, y, goalY);
        }
        /// <summary>
        /// ノードのID計算
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static int CalcNodeId(PFNode n, int[,] map)
        {
            // The id is row-major: with width 10, cell (3,2) gives 3 + 2*10 = 23, and CalcMapX and
            // CalcMapY recover 23 % 10 = 3 and 23 / 10 = 2.
            return n.x + n.y * map.GetLength(1);
        }

        public static int CalcNodeId(int x, int y, int[,] map)
        {
            return x + y * map.GetLength(1);
        }

        public static int CalcMapX(int nodeId, int[,] map)
        {
            return nodeId % map.GetLength(1);
        }

        public static int CalcMapY(int nodeId, int[,] map)
        {
            return nodeId / map.GetLength(1);
        }

        /// <summary>
        /// マンハッタン距離を求める
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        /// <returns></returns>
        public static int ManhattanDistance(int x1, int x2, int y1, int y2)
        {
            // The arguments are ordered x1, x2, y1, y2. Example: (1,1) to (4,3) gives 3 + 2 = 5.
            return Math.Abs(x1 - x2) + Math.Abs(y1 - y2);
        }

        /// <summary>
        /// 経路をたどって出力する
        /// </summary>
        /// <param name="n"></param>
        public static void PrintPath(PFNode n)
        {
            //経路たどって表示
            pf("---------- path ----------");
            // Walks from the given node back along prev to the start, which has no prev, handing
            // each coordinate to pf.
            while (n != null)
            {
                pf("({0}, {1})", n.x, n.y);
                n = n.prev;
            }
        }

        public static void pf(string fmt, params object[] o)
        {
        }
    }
}

/*
 * Builds a walkability grid over a field object by casting rays down onto it, then answers path
 * queries on that grid with an A* search. GenerateNodeMatrix must run first: it sets the cell
 * size, origin corner, dimensions and cell array that FindPath, GetGridPosition, GetWorldPosition,
 * GetNeighbours and GetCell all read. FindPath converts world positions to cells and searches over
 * eight-connected walkable cells, where every step costs 1. It hands a list of world points back
 * through a callback. ModifyUnwalkableArea widens blocked regions by one cell so paths keep a
 * margin from obstacles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AStarPathfinder : MonoBehaviour
{
    
    /// <summary>
    /// Integer cell coordinate; y holds the index along world z, not a height.
    /// </summary>
    public struct GridPosition
    {
        public int x, y;

        /// <summary>
        /// Never assigned, so it stays (0,0).
        /// </summary>
        public static GridPosition zero;

        public override string ToString()
        {
            return string.Format("[Позиция {0}, {1}]", x, y);
        }

        /// <summary>
        /// Steps when a diagonal step costs 1 as a straight one does, used as the A* heuristic:
        /// (1,2) to (4,0) is 3.
        /// </summary>
        public int Distance(GridPosition other)
        {
            return Mathf.Max(Mathf.Abs(other.x - x), Mathf.Abs(other.y - y));
        }


        public override bool Equals(object obj)
        {
            if (!(obj is GridPosition)) return false;
            var other = (GridPosition)obj;
            return other.x == x && other.y == y;
        }

        public override int GetHashCode()
        {
            // Mixes both coordinates with XOR so positions can key the search dictionaries; equal
            // positions give equal hashes, as Equals requires.
            return x.GetHashCode() ^ y.GetHashCode();
        }

        /// <summary>
        /// Component-wise sum, used to offset a cell by a neighbour delta such as (-1,1).
        /// </summary>
        public static GridPosition operator +(GridPosition p1, GridPosition position)
        {
            return new GridPosition { x = p1.x + position.x, y = p1.y + position.y };
        }

        public static bool operator ==(GridPosition p1, GridPosition p2)
        {
            return p1.Equals(p2);
        }

        public static bool operator !=(GridPosition p1, GridPosition p2)
        {
            return !p1.Equals(p2);
        }
    }

    public class GridCell
    {
        public bool walkable;
        public float height;
    }

    /// <summary>
    /// Per-cell A* bookkeeping: g_score is steps from the start, f_score is g_score plus the
    /// remaining Distance estimate, and cameFrom is the cell this one was reached from.
    /// </summary>
    public class Node
    {
        public float f_score;
        /// <summary>
        /// MaxValue means not reached yet, so the first relaxation of a new node always succeeds.
        /// </summary>
        public float g_score = float.MaxValue;
        public GridPosition cameFrom = new GridPosition();
    }

    private int width, height;
    private GridCell[,] cells;
    private float cellSize;
    /// <summary>
    /// Minimum x and z corner of the field bounds, raised by the ray length; grid conversions use
    /// only its x and z.
    /// </summary>
    private Vector3 topLeftCorner;

    public void GenerateNodeMatrix(GameObject field, float nodeSize, string[] layers)
    {

        cellSize = nodeSize;
        // Rays start this far above the bounds' lowest point and are cast the same length down, so
        // they end at that lowest point.
        float raySize = 700f;
        var b = field.renderer.bounds;
        topLeftCorner = b.center - b.extents + new Vector3(0, raySize, 0);
        // Dimensions are rounded: bounds 1000 wide with nodeSize 30 give 33 columns.
        width = Mathf.RoundToInt(b.size.x / nodeSize);
        height = Mathf.RoundToInt(b.size.z / nodeSize);
        cells = new GridCell[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int z = 0; z < height; z++)
            {
                // Each ray is cast from the cell's min corner, not its centre.
                Vector3 rayOrigin = topLeftCorner + new Vector3(x * nodeSize, 0, z * nodeSize);
                cells[x, z] = new GridCell();
                RaycastHit hitInfo;
                // A cell is walkable only if the first collider hit below it is on one of the
                // given layers; no hit means unwalkable with height 0.
                if (Physics.Raycast(rayOrigin, -Vector3.up, out hitInfo, raySize))
                {
                    cells[x, z].height = hitInfo.point.y;
                    if (isWalkableLayer(hitInfo.collider.gameObject.layer, layers))
                    {   
                        cells[x, z].walkable = true;
                    }
                    else
                    {
                        cells[x, z].walkable = false;
                    }
                }
                else
                {
                    cells[x, z].walkable = false;
                }
            }
        }
        // Runs after the whole grid is filled so the margin is based on the final raycast results.
        ModifyUnwalkableArea();
    }

    /// <summary>
    /// Names are resolved with LayerMask.NameToLayer on every call; an unknown name gives -1, which
    /// never matches.
    /// </summary>
    private bool isWalkableLayer(int layer, string[] walkable_layers)
    {
        foreach (string l in walkable_layers)
        {
            if (layer == LayerMask.NameToLayer(l))
            {
                return true;
            }
        }
        return false;
    }


    public void FindPath(Vector3 startPosition, Vector3 endPosition, Action<IEnumerable<Vector3>> onComplete)
    {
        // Replaced by a no-op so later calls need no null check.
        onComplete = onComplete ?? (p => { });
        // Both cells are computed before the async work starts, from the grid as it is at call
        // time.
        var start = GetGridPosition(startPosition);
        var end = GetGridPosition(endPosition);
        // Everything in this delegate runs inside Loom.RunAsync, and results go back only through
        // Loom.QueueOnMainThread. An exception is just logged and leaves onComplete uncalled.
        Loom.RunAsync(() =>
        {
            try
            {
                var closedSet = new Dictionary<GridPosition, Node>();
                var openSet = new Dictionary<GridPosition, Node>();
                // Holds every node created, closed ones included, so the walk back along the path
                // can look up any cameFrom.
                var nodes = new Dictionary<GridPosition, Node>();

                Node startNode = new Node();
                startNode.f_score = end.Distance(start);
                startNode.g_score = 0;

                nodes[start] = startNode;
                openSet[start] = startNode;

                DateTime begin = DateTime.Now;
                while (openSet.Count > 0)
                {
                    // Gives up after 500 ms of wall time and falls through to the not-found
                    // callback.
                    if ((DateTime.Now - begin).TotalMilliseconds > 500)
                    {
                        break;
                    }

                    // Linear scan for the lowest f_score; on a tie the later entry wins.
                    var current_pos =
                        openSet.Aggregate(
                            (c, n) => c.Value.f_score < n.Value.f_score ? c : n);
                    openSet.Remove(current_pos.Key);
                    closedSet[current_pos.Key] = current_pos.Value;
                    if (current_pos.Key == end)
                    {
                        var path = new List<Vector3>();
                        var current = current_pos.Value;
                        path.Add(endPosition);
                        // The walk back ends at the start node. The start cell's position is
                        // included, and the end cell is replaced by the exact endPosition; if
                        // start and end share a cell, the path is just endPosition.
                        while (current != null && current != startNode)
                        {
                            path.Insert(0, GetWorldPosition(current.cameFrom));
                            current = nodes[current.cameFrom];
                        }
                        Loom.QueueOnMainThread(() => onComplete(path));
                        return;
                    }

                    // GetNeighbours includes the cell itself; it is already in closedSet at this
                    // point, so it is skipped.
                    foreach (var position in GetNeighbours(current_pos.Key, 1).
                        Where(c => GetCell(c).walkable))
                    {
                        if (closedSet.ContainsKey(position))
                        {
                            continue;
                        }

                        // Diagonal and straight steps both cost 1, matching the Distance
                        // heuristic.
                        var tentative_gScore = current_pos.Value.g_score + 1;
                        Node node;
                        // Only openSet is searched; closed cells were skipped above, so each cell
                        // gets at most one node.
                        if (!openSet.TryGetValue(position, out node))
                        {
                            node = new Node();
                            nodes[position] = node;
                            openSet[position] = node;
                        }
                        if (node.g_score > tentative_gScore)
                        {
                            node.g_score = tentative_gScore;
                            node.cameFrom = current_pos.Key;
                            // Example: reaching (2,2) with g 2 while end is (5,3) gives f = 2 + 3
                            // = 5.
                            node.f_score = tentative_gScore + position.Distance(end);
                        }
                    }
                }

                Debug.Log("Path not found!");

                // Reached when the open set empties or the time limit is hit; the callback gets
                // null.
                Loom.QueueOnMainThread(() => onComplete(null));
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        });
    }

    /// <summary>
    /// Floors the offset from the corner: cellSize 10 and an offset of 25 on x and 7 on z give cell
    /// (2, 0). The y coordinate is ignored.
    /// </summary>
    public GridPosition GetGridPosition(Vector3 worldPosition)
    {
        worldPosition -= this.topLeftCorner;
        return new GridPosition()
        {
            x = Mathf.FloorToInt(worldPosition.x / cellSize),
            y = Mathf.FloorToInt(worldPosition.z / cellSize)
        };
    }

    /// <summary>
    /// Returns the cell's min corner, not its centre, with y taken from the raycast height.
    /// </summary>
    public Vector3 GetWorldPosition(GridPosition gridPosition)
    {
        var pos = new Vector3(gridPosition.x * cellSize, GetCell(gridPosition).height, gridPosition.y * cellSize);
        return pos + new Vector3(this.topLeftCorner.x, 0, this.topLeftCorner.z);
    }

    /// <summary>
    /// Returns all in-bounds cells within a square of the given radius, the centre included; radius
    /// 1 gives up to 9.
    /// </summary>
    public List<GridPosition> GetNeighbours(GridPosition gridPosition, int distance = 1)
    {
        var result = new List<GridPosition>();
        for (int x = -distance; x <= distance; x++)
        {
            for (int y = -distance; y <= distance; y++)
            {
                var position = gridPosition + new GridPosition() { x = x, y = y };
                if (position.x >= 0 && position.y >= 0 && position.x < width && position.y < height)
                {
                    result.Add(position);
                }
            }
        }
        return result;
    }

    public GridCell GetCell(GridPosition gridPosition)
    {
        // Throws IndexOutOfRangeException for positions outside the grid.
        return cells[gridPosition.x, gridPosition.y];
    }

    /// <summary>
    /// Places a green sphere of scale 30 at each point, flattened to y 0; nothing here removes the
    /// spheres.
    /// </summary>
    public void DrawPath(Vector3[] path)
    {
        for (int i = 0; i < path.Length; i++)
        {
            GameObject dot = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            dot.transform.position = VectorHelper.getVectorXZ(path[i]);
            dot.transform.localScale = new Vector3(30, 30, 30);
            dot.renderer.material.color = Color.green;
        }
    }

    /// <summary>
    /// Blocks every walkable cell that touches an unwalkable one, diagonals included.
    /// </summary>
    public void ModifyUnwalkableArea()
    {
        // Positions are collected before any change so only originally blocked cells spread;
        // blocking during the scan would cascade across the grid.
        List<GridPosition> unwalkablePositions = new List<GridPosition>();
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (!cells[i, j].walkable)
                {
                    unwalkablePositions.Add(new GridPosition() { x = i, y = j });
                }
            }
        }
        foreach (GridPosition position in unwalkablePositions)
        {
            foreach (GridPosition neighbour in GetNeighbours(position, 1))
            {
                if (GetCell(neighbour).walkable)
                {
                    GetCell(neighbour).walkable = false;
                }
            }
        }
    }

} 

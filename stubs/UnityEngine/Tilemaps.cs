// Stand-in for the Unity engine: tiles and a tilemap of 1-unit cells with the origin at (0, 0).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The cells from min up to, not including, max.</summary>
    public struct BoundsInt
    {
        public Vector3Int min, max;

        public IEnumerable<Vector3Int> allPositionsWithin
        {
            get
            {
                for (int y = min.y; y < max.y; y++)
                    for (int x = min.x; x < max.x; x++)
                        yield return new Vector3Int(x, y, 0);
            }
        }
    }
}

namespace UnityEngine.Tilemaps
{
    /// <summary>A named blank placeholder.</summary>
    public class TileBase : Object { }

    public class Tile : TileBase { }

    public class Tilemap : Behaviour
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove(position);
            else tiles[position] = tile;
        }

        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out var tile) ? tile : null;

        public Vector3Int WorldToCell(Vector3 position) => new Vector3Int(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), 0);

        public Vector3 CellToWorld(Vector3Int position) => new Vector3(position.x, position.y, 0);

        /// <summary>Spans the cells that hold a tile.</summary>
        public BoundsInt cellBounds => tiles.Count == 0 ? new BoundsInt() : new BoundsInt
        {
            min = new Vector3Int(tiles.Keys.Min(p => p.x), tiles.Keys.Min(p => p.y), 0),
            max = new Vector3Int(tiles.Keys.Max(p => p.x) + 1, tiles.Keys.Max(p => p.y) + 1, 1)
        };
    }
}

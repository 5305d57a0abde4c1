/*
 * Every frame, counts the cells in the tilemap's bounds that hold playerTile or enemyTile and sets
 * the slider to the player's share of those two counts. Other tiles and empty cells are not
 * counted.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    public Tilemap tilemap;
    public TileBase playerTile;
    public TileBase enemyTile;
    public Slider slider;

    void Update()
    {
        UpdateSlider();
    }

    void UpdateSlider()
    {
        int playerTiles = 0;
        int enemyTiles = 0;

        foreach (Vector3Int pos in tilemap.cellBounds.allPositionsWithin)
        {
            TileBase tile = tilemap.GetTile(pos);
            if (tile == playerTile)
            {
                playerTiles++;
            }
            else if (tile == enemyTile)
            {
                enemyTiles++;
            }
        }

        int totalTiles = playerTiles + enemyTiles;
        if (totalTiles > 0)
        {
            // For example, 30 player tiles and 10 enemy tiles give 0.75; with neither tile
            // present, the slider rests at 0.5.
            slider.value = (float)playerTiles / totalTiles;
        }
        else
        {
            slider.value = 0.5f;
        }
    }
}

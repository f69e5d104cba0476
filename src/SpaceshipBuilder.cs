/*
 * Builds a Rows by Columns grid of tile copies under this object at scene start, spaced by the
 * tile's scale, then moves the parent back by half the grid counts.
 */
using UnityEngine;

public class SpaceshipBuilder : MonoBehaviour
{
    public GameObject ShipTilePrefab;
    public int Rows;
    public int Columns;

    private void Start()
    {
        BuildShip();   
    }

    private void BuildShip()
    {
        for (int r = 0; r < Rows; r++)
        {
            for (int c = 0; c < Columns; c++)
            {
                var pos = new Vector2(r*ShipTilePrefab.transform.localScale.x, c*ShipTilePrefab.transform.localScale.y);

                Instantiate(ShipTilePrefab, pos, Quaternion.identity, transform);
            }
        }

        // Integer halves, so 5 rows shift x by 2.
        transform.position -= new Vector3(Rows/2, Columns/2, 0);
    }
}

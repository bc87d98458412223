using UnityEngine;

/// <summary>
/// Keeps the dig/fill marking of the tile rows in view up to date. Only rows in view are redrawn;
/// rows coming into view are redrawn when the camera moves.
/// </summary>
public class GridSelectManager : MonoSingleton<GridSelectManager>
{
	public int visibleRows = 16;

	private int topRow = 0;

	/// <summary>
	/// Layer ids are the world y of the view's top edge; rows grow downward, so row = -id.
	/// </summary>
	public void UpdateGridLocation(int inTopVisibleLayerId, int inLastTopVisibleLayerId)
	{
		topRow = -inTopVisibleLayerId;
		int lastTopRow = -inLastTopVisibleLayerId;

		for (int row = topRow; row < topRow + visibleRows; row++)
		{
			if (row < lastTopRow || row >= lastTopRow + visibleRows)
			{
				UpdateRow(row);
			}
		}
	}

	public void UpdateRow(int inRow)
	{
		if (Zone.instance == null || inRow < topRow || inRow >= topRow + visibleRows)
		{
			return;
		}

		for (int x = 0; x < Zone.instance.gridSizeX; x++)
		{
			ZoneGridElement tile = Zone.instance.GetTile(x, inRow);
			if (tile != null)
			{
				Zone.instance.UpdateTileColor(tile);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One chart row; LoadEntry reads its cells by column name through the Load helpers.
/// </summary>
[Serializable]
public abstract class CSVReaderItemBase
{
	[NonSerialized]
	private string _chartName;
	[NonSerialized]
	private Dictionary<string, int> _columns;
	[NonSerialized]
	private List<string> _cells;

	public abstract void LoadEntry();

	public void SetRow(string chartName, Dictionary<string, int> columns, List<string> cells)
	{
		_chartName = chartName;
		_columns = columns;
		_cells = cells;
	}

	// A column missing from the chart is reported and read as "-1", the charts' value for "none".
	protected string LoadString(string column)
	{
		int index;
		if (!_columns.TryGetValue(column, out index))
		{
			Debug.LogError("CSV " + _chartName + ": no column " + column);
			return "-1";
		}
		return index < _cells.Count ? _cells[index] : string.Empty;
	}

	protected int LoadInt(string column)
	{
		string cell = LoadString(column);
		if (cell == string.Empty)
		{
			return 0;
		}
		return (int)float.Parse(cell, CultureInfo.InvariantCulture);
	}

	protected float LoadFloat(string column)
	{
		string cell = LoadString(column);
		if (cell == string.Empty)
		{
			return 0f;
		}
		return float.Parse(cell, CultureInfo.InvariantCulture);
	}

	// "1", "true" and "yes" in any case read as true; everything else is false.
	protected bool LoadBool(string column)
	{
		string cell = LoadString(column).Trim().ToLowerInvariant();
		return cell == "1" || cell == "true" || cell == "yes";
	}
}

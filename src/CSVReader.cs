using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a chart: the first line names the columns, each further line becomes one T filled by its
/// LoadEntry. Cells are comma separated; a cell in double quotes may hold commas, line breaks and
/// doubled quotes.
/// </summary>
public static class CSVReader<T> where T : CSVReaderItemBase, new()
{
	public static List<T> LoadCSV(string chartName, string text)
	{
		List<T> items = new List<T>();
		List<List<string>> rows = ParseRows(text);
		if (rows.Count == 0)
		{
			Debug.LogError("CSV " + chartName + " is empty");
			return items;
		}

		Dictionary<string, int> columns = new Dictionary<string, int>();
		for (int i = 0; i < rows[0].Count; i++)
		{
			columns[rows[0][i].Trim()] = i;
		}

		for (int r = 1; r < rows.Count; r++)
		{
			// Blank lines are skipped.
			if (rows[r].Count == 1 && rows[r][0].Trim() == string.Empty)
			{
				continue;
			}
			T item = new T();
			item.SetRow(chartName, columns, rows[r]);
			item.LoadEntry();
			items.Add(item);
		}
		return items;
	}

	private static List<List<string>> ParseRows(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		bool any = false;

		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			any = true;
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else
				{
					cell.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				row.Add(cell.ToString());
				cell.Length = 0;
				rows.Add(row);
				row = new List<string>();
				any = false;
			}
			else
			{
				cell.Append(c);
			}
		}
		if (any)
		{
			row.Add(cell.ToString());
			rows.Add(row);
		}
		return rows;
	}
}

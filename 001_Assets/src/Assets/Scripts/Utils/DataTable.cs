/*
 * Minimal string-only table for query results: AddRow maps values to Columns by position, so extra
 * values are dropped, a repeated column keeps its first value, and a missing column throws on
 * lookup.
 */
using System.Collections.Generic;

public class DataTable
{
	public List<string> Columns = new List<string>();
	public List<DataRow> Rows = new List<DataRow>();

	public DataTable()
	{
	}

	public DataRow this[int index]
	{
		get { return Rows[index]; }
	}

	public void AddRow(string[] values)
	{
		DataRow row = new DataRow();
		for(int i=0;i<Columns.Count && i<values.Length;i++)
		{
			if(!row.values.ContainsKey(Columns[i]))
				row.values[Columns[i]]=values[i];
		}
		Rows.Add(row);
	}
}

public class DataRow
{
	public Dictionary<string,string> values = new Dictionary<string,string>();

	public DataRow()
	{
	}

	public string this[string column]
	{
		get { return values[column]; }
		set { values[column]=value; }
	}
}

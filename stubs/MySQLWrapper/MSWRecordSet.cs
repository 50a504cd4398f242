// Stand-in for the game server's MSWRecordSet: the rows of one reply of the "MySQLWrapper" server,
// read into memory. Read() moves to the next row; Fields holds that row's values by column name.
using System.Collections.Generic;

public class MSWRecordSet
{
	private readonly List<Dictionary<string, object>> rows;
	private int nRow = -1;

	public Dictionary<string, object> Fields = new Dictionary<string, object>();

	public MSWRecordSet( List<Dictionary<string, object>> rows )
	{
		this.rows = rows;
	}

	public bool Read()
	{
		if( nRow + 1 >= rows.Count )
		{
			return false;
		}

		nRow++;
		Fields = rows[nRow];
		return true;
	}
}

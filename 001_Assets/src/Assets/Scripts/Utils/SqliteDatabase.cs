/*
 * Wraps one Mono SQLite connection with a single shared command and reader. initializeDB copies
 * the bundled database resource to persistent storage once and sets the static path that Open
 * connects to, and checkUpdates turns an update script into batched statements. Each query closes
 * the previous reader, so ExecuteQuery copies every row into a DataTable of strings first; callers
 * can then run further queries while looping over earlier results.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using UnityEngine;

public class SqliteException : Exception
{
	public SqliteException(string message) 
		: base(message)
	{
	}
}	

public class SqliteDatabase {

	private const int SQLITE_OK = 0;
	private const int SQLITE_ROW = 100;
	private const int SQLITE_DONE = 101;

	private const int SQLITE_INTEGER = 1;
	private const int SQLITE_FLOAT   = 2;
	private const int SQLITE_TEXT    = 3;
	private const int SQLITE_BLOB    = 4;
	private const int SQLITE_NULL    = 5;

	string db_path = string.Empty;
	static string db_final_path;
	System.Data.IDbConnection dbcon;
	System.Data.IDbCommand dbcmd;
	System.Data.IDataReader reader;
	
	public SqliteDatabase() 
	{
	}

	public static void initializeDB(string dbname)
	{
		db_final_path=Application.persistentDataPath+"/"+dbname+".bytes";
		// The copy happens only when the file is missing, so an existing file is never
		// overwritten; if the resource is also missing, no file is created.
		if(!File.Exists(db_final_path))
		{
			TextAsset data=(TextAsset)Resources.Load(dbname);
			if(data==null)
				return;
			File.WriteAllBytes (db_final_path,data.bytes);
		}
	}
	public string[] checkUpdates()
	{
		int dbv=PlayerPrefs.GetInt("DBVersion",0);
		// Runs only when the stored DBVersion differs from GlobalData.DBVersion. The four tables
		// are emptied by the first returned statements and refilled by the rest, which the caller
		// must execute.
		if(dbv!=GlobalData.DBVersion)
		{
			System.Collections.Generic.List<string> queries=new System.Collections.Generic.List<string>();
			TextAsset data=(TextAsset)Resources.Load("updates");
			if(data==null)
				return null;
			queries.Add("delete from teams;");
			queries.Add("delete from players;");
			queries.Add("delete from competitions;");
			queries.Add("delete from competition_teams;");

			string[] lines=data.text.Split("\n".ToCharArray());
			// The starting value only has to differ from the first line's prefix, so that line
			// opens a new statement.
			string lastSintaxe="currupipi";
			StringBuilder sbCurrent=null;
			int n_inserts=0;
			// Consecutive lines sharing the text before VALUES merge into one INSERT ... SELECT of
			// up to 100 rows. INSERT INTO t(a,b) VALUES(1,2); followed by INSERT INTO t(a,b)
			// VALUES(3,4); becomes INSERT INTO t(a,b) SELECT 1,2 UNION SELECT 3,4; and UNION drops
			// duplicate rows within a batch.
			for(int n_lines=0;n_lines<lines.Length;n_lines++)
			{
				string current=lines[n_lines];
				if(current!=string.Empty)
				{
					if(current.StartsWith(lastSintaxe)&&n_inserts<100)
					{
						sbCurrent.Append(" UNION SELECT ");
						current=current.Substring(lastSintaxe.Length);
						current=current.Remove(current.Length-2);
						current=current.Substring("VALUES(".Length);
						sbCurrent.Append(current);
						n_inserts++;
					}
					else
					{
						if(sbCurrent!=null)
						{
							sbCurrent.Append(";");
							queries.Add(sbCurrent.ToString());
							n_inserts=0;
						}
						sbCurrent=new StringBuilder();
						// Every non-empty line must contain VALUES; otherwise IndexOf returns -1
						// and Substring throws.
						int ind=current.IndexOf("VALUES");
						lastSintaxe=current.Substring(0,ind);
						current=current.Remove(current.Length-2);
						current=current.Replace("VALUES(","SELECT ");
						sbCurrent.Append(current);
						n_inserts++;
					}
				}
			}
			if(sbCurrent!=null && sbCurrent.Length>0)
			{
				sbCurrent.Append(";");
				queries.Add(sbCurrent.ToString());
			}
			// The new version is saved before the caller runs the statements.
			PlayerPrefs.SetInt("DBVersion",GlobalData.DBVersion);
			PlayerPrefs.Save();
			if(dbv<=113)
			{
				GlobalData.migrateCoins();
			}
			return queries.ToArray();
		}
		return null;
	}
	
	private bool IsConnectionOpen { get; set; }
	
	/// <summary>
	/// Open a connection to the database at the given path.
	/// </summary>
	/// <param name="path">The path to the database file</param>
	public void Open(string path) {
		// Connects to the static path set by initializeDB; path is only kept in db_path.
		db_path = path;
		if (this.IsConnectionOpen)
		{
			throw new SqliteException("There is already an open connection");
		}
		
		string conn = "URI=file:" + db_final_path;
		// Any failure is rethrown as SqliteException naming that file.
		try {
			this.dbcon = new Mono.Data.SqliteClient.SqliteConnection(conn);
			dbcon.Open();
		}
		catch (Exception) {
			throw new SqliteException("Could not open database file: " + db_final_path);
		}
		this.IsConnectionOpen = true;
	}
	
	/// <summary>
	/// Close the current db connection.
	/// </summary>
	public void Close() {
		// Releases reader, command and connection in that order; when already closed, it only
		// resets the flag.
		if (this.IsConnectionOpen)
		{
			if(null != this.reader)
			{
				this.reader.Close();
			}
			this.reader = null;
			if (null != this.dbcmd)
			{
				this.dbcmd.Dispose();
			}
			this.dbcmd = null;
			if (null != this.dbcon)
			{
				this.dbcon.Close();
			}
			this.dbcon = null;
		}
		this.IsConnectionOpen = false;
	}
	/// <summary>
	/// Executes a Non Query (Delete, Drop, Insert, Update commands).
	/// </summary>
	/// <param name="query">An SQL string to execute.</param>
	public void ExecuteNonQuery(string query) {
		// Every double quote in the statement becomes a single quote. The statement runs through
		// ExecuteReader, and its reader stays open until the next call or Close.
		query = query.Replace("\"","'");
		if (!this.IsConnectionOpen)
		{
			throw new SqliteException("SQLite database is not open.");
		}
		
		if (null != this.reader) this.reader.Close();
		if (null != this.dbcmd) this.dbcmd.Dispose();
		this.dbcmd = this.dbcon.CreateCommand();
		this.dbcmd.CommandText = query;
		this.reader = this.dbcmd.ExecuteReader();
	}
	
	/// <summary>
	/// Execute a query that returns a result set.
	/// </summary>
	/// <param name="query">The query string to execute</param>
	/// <returns></returns>
	public DataTable ExecuteQuery(string query) 
	{		
		query = query.Replace ("\"", "'");
		if (!this.IsConnectionOpen)
		{
			throw new SqliteException("SQLite database is not open.");
		}
		if (null != this.reader) this.reader.Close();
		if (null != this.dbcmd) this.dbcmd.Dispose();
		this.dbcmd = this.dbcon.CreateCommand();
		this.dbcmd.CommandText = query;
		this.reader = this.dbcmd.ExecuteReader();
		int fields = reader.FieldCount;
		DataTable dt = new DataTable ();

		for (int i = 0; i < fields; ++i) 
		{
			string colName = reader.GetName(i);
			dt.Columns.Add (colName);
		}
		while(reader.Read()) 
		{
			int j = 0;
			string[] row = new string[fields];
			// Each cell is read with GetString, so the DataTable holds text and callers parse
			// numbers themselves.
			for(;j<reader.FieldCount;j++){
				row[j]=reader.GetString(j);
			}
			dt.AddRow(row);
		}
		return dt;
	}
}

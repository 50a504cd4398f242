// Stand-in for the game server: the "MySQLWrapper" component and the PHP endpoints behind it.
// Query and NonQuery run the game's SQL on MariaDB (database "cynelor", schema in db/cynelor.sql) through
// MySqlConnector, at the connection string in the environment variable GAME_DB. Unset GAME_DB, or any
// failure, answers null / -1, as the real server did when it could not be reached.
// The endpoints whose reply is more than their SQL's are done here too:
//   selectuserwrapper.php, usernamecountwrapper.php: the count is given as column UserCount;
//   createselectuser.php: runs the INSERT and gives the new UserID as column UserAutoID.
// NonQuery binds the values handed with a statement to its ? placeholders, in order.
// MySqlConnector has no switch that refuses several statements in one call; the game sends one each time.
using System;
using System.Collections.Generic;
using MySqlConnector;
using UnityEngine;

public class MySQLWrapper : MonoBehaviour
{
	public string strURL = string.Empty;

	public void MySQLCreateURL( string url )
	{
		strURL = url;
	}

	string Endpoint()
	{
		return strURL.Substring( strURL.LastIndexOf( '/' ) + 1 );
	}

	// A connection to GAME_DB's server with the given database, not yet open; null when GAME_DB is unset.
	// A short connect timeout unless GAME_DB sets one, so that a stopped server does not hang the game.
	static MySqlConnection Connection( string database )
	{
		string conn = Environment.GetEnvironmentVariable( "GAME_DB" );
		if( string.IsNullOrEmpty( conn ) )
		{
			return null;
		}

		var builder = new MySqlConnectionStringBuilder( conn );
		builder.Database = database;
		if( !builder.ContainsKey( "Connection Timeout" ) )
		{
			builder.ConnectionTimeout = 2;
		}
		return new MySqlConnection( builder.ConnectionString );
	}

	public MSWRecordSet Query( string database, string sql )
	{
		try
		{
			using( MySqlConnection connection = Connection( database ) )
			{
				if( connection == null )
				{
					return null;
				}
				connection.Open();

				var command = new MySqlCommand( sql, connection );
				var rows = new List<Dictionary<string, object>>();

				switch( Endpoint() )
				{
				case "selectuserwrapper.php":
				case "usernamecountwrapper.php":
					rows.Add( new Dictionary<string, object> { { "UserCount", command.ExecuteScalar() } } );
					break;
				case "createselectuser.php":
					command.ExecuteNonQuery();
					rows.Add( new Dictionary<string, object> { { "UserAutoID", command.LastInsertedId } } );
					break;
				default:
					using( MySqlDataReader reader = command.ExecuteReader() )
					{
						while( reader.Read() )
						{
							var row = new Dictionary<string, object>();
							for( int i = 0; i < reader.FieldCount; i++ )
							{
								row[reader.GetName( i )] = reader.GetValue( i );
							}
							rows.Add( row );
						}
					}
					break;
				}

				return new MSWRecordSet( rows );
			}
		}
		catch( Exception )
		{
			return null;
		}
	}

	public int NonQuery( string database, string sql, params object[] values )
	{
		try
		{
			using( MySqlConnection connection = Connection( database ) )
			{
				if( connection == null )
				{
					return -1;
				}
				connection.Open();

				var command = new MySqlCommand( sql, connection );
				foreach( object value in values )
				{
					command.Parameters.Add( new MySqlParameter { Value = value } );
				}
				return command.ExecuteNonQuery();
			}
		}
		catch( Exception )
		{
			return -1;
		}
	}
}

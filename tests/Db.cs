// Test helper: the game server's database, as GAME_DB names it when the test run starts.
using System;
using MySqlConnector;

public static class Db
{
	public static readonly string ConnectionString = Environment.GetEnvironmentVariable("GAME_DB");

	public static object Scalar(string sql, params object[] args)
	{
		using (MySqlConnection c = new MySqlConnection(ConnectionString))
		{
			c.Open();
			MySqlCommand cmd = new MySqlCommand(sql, c);
			for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
			return cmd.ExecuteScalar();
		}
	}
}

using System;
using System.IO;
using Mono.Data.Sqlite;
using WordByLocaAccessPerson.ClassLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordByLocaAccessPerson.Tests
{
	/// <summary>
	/// A copy of the program's database of its own, made from WordByLoca.sql, that DBUtil points at.
	/// </summary>
	public class TestDatabase : IDisposable
	{
		private string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");

		public TestDatabase()
		{
			string sScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WordByLoca.sql");
			SqliteConnection.CreateFile(sFile);
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + sFile))
			{
				conn.Open();
				new SqliteCommand(File.ReadAllText(sScript), conn).ExecuteNonQuery();
			}
			DBUtil.ConnectionStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFile;
		}

		public void Dispose()
		{
			File.Delete(sFile);
		}
	}
}

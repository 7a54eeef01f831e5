/*
 * Runs one test against a live PostgreSQL server, using DbCls only through static members.
 * Connection fields are assigned, DbOpen connects, each statement is placed in sqlStr before an
 * Execute call, and query results come back in dataSet. Because that state is static, the
 * connection, the pending SQL text and the last result are shared by every caller in the process.
 */
using System;
using System.Data;
using System.Linq;
using Milestone.DB;
using Xunit;

namespace MilestoneBackupTools.Tests
{
    /// <summary>
    /// DbCls（PostgreSQL）: 接続先は環境変数 PGHOST PGPORT PGUSER PGPASSWORD PGDATABASE、なければ localhost の既定値
    /// </summary>
    public class DbClsTests
    {
        /// <summary>
        /// Only an unset variable falls back to the default; a variable defined as empty is
        /// returned as it is.
        /// </summary>
        private static string Env(string variable, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(variable) ?? defaultValue;
        }

        [Fact]
        public void CommittedRowIsSelectedAndRolledBackRowIsNot()
        {
            DbCls.DatabaseType = "2";
            DbCls.svName = Env("PGHOST", "localhost");
            DbCls.port = Env("PGPORT", "5432");
            DbCls.user = Env("PGUSER", "postgres");
            DbCls.passwd = Env("PGPASSWORD", "postgres");
            DbCls.dbName = Env("PGDATABASE", "postgres");
            DbCls.DbOpen();
            try
            {
                Assert.Equal((int)ConnectionState.Open, DbCls.OpenStatus());
                // A temporary table belongs to this connection and vanishes when it closes, so
                // every run starts from an empty table.
                DbCls.sqlStr = "CREATE TEMPORARY TABLE test_item (id serial PRIMARY KEY, name text NOT NULL)";
                DbCls.ExecuteNonQuery();

                DbCls.TranStart();
                DbCls.sqlStr = "INSERT INTO test_item (name) VALUES ('committed') RETURNING id";
                // Returns the id produced by the RETURNING clause.
                long committedId = DbCls.ExecuteNonQueryIdentity();
                DbCls.Commit();

                DbCls.TranStart();
                DbCls.sqlStr = "INSERT INTO test_item (name) VALUES ('rolled back') RETURNING id";
                // The second insert gets the next serial value, id + 1, even though it is rolled
                // back afterwards.
                Assert.Equal(committedId + 1, DbCls.ExecuteNonQueryIdentity());
                DbCls.Rollback();

                DbCls.sqlStr = "SELECT id, name FROM test_item";
                DbCls.ExecuteSelect();
                // Only the committed row comes back; Assert.Single also returns that row.
                DataRow row = Assert.Single(DbCls.dataSet.Tables[0].Rows.Cast<DataRow>());
                // serial is a 32-bit integer column, so the cell is converted to long before it is
                // compared.
                Assert.Equal(committedId, Convert.ToInt64(row["id"]));
                Assert.Equal("committed", row["name"]);
            }
            finally
            {
                DbCls.DbClose();
            }
            // 閉じた後にもう一度閉じても例外にしない
            DbCls.DbClose();
            // 0 is ConnectionState.Closed.
            Assert.Equal(0, DbCls.OpenStatus());
        }
    }
}

/*
 * Connects to PostgreSQL with settings taken from arguments, environment variables or defaults,
 * creates a temporary table, inserts two rows in a committed transaction and one in a rolled-back
 * transaction, then prints the rows the table holds. All work goes through DbCls's static fields
 * and methods. Each statement is put in sqlStr before the call that runs it, and DbClose runs in
 * finally even if a step throws.
 */
using System;
using System.Data;
using Milestone.DB;

namespace DbClsExample
{
    /// <summary>
    /// DbClsの使用例: PostgreSQLでテーブルを作り、コミットした行とロールバックした行を登録して検索します
    /// </summary>
    class Program
    {
        /// <summary>
        /// 引数: [サーバ] [ポート] [ユーザ] [パスワード] [データベース]
        /// （省略時は環境変数 PGHOST PGPORT PGUSER PGPASSWORD PGDATABASE、それもなければ localhost 5432 postgres postgres postgres）
        /// </summary>
        static void Main(string[] args)
        {
            DbCls.DatabaseType = "2";
            DbCls.svName = Arg(args, 0, "PGHOST", "localhost");
            DbCls.port = Arg(args, 1, "PGPORT", "5432");
            DbCls.user = Arg(args, 2, "PGUSER", "postgres");
            DbCls.passwd = Arg(args, 3, "PGPASSWORD", "postgres");
            DbCls.dbName = Arg(args, 4, "PGDATABASE", "postgres");

            DbCls.DbOpen();
            try
            {
                // A temporary table lasts only for its database session, so it goes away after
                // DbClose and the example leaves nothing behind.
                DbCls.sqlStr = "CREATE TEMPORARY TABLE example_item (id serial PRIMARY KEY, name text NOT NULL)";
                DbCls.ExecuteNonQuery();

                DbCls.TranStart();
                foreach (string name in new[] { "committed 1", "committed 2" })
                {
                    DbCls.sqlStr = "INSERT INTO example_item (name) VALUES ('" + name + "') RETURNING id";
                    Console.WriteLine("inserted id " + DbCls.ExecuteNonQueryIdentity() + ": " + name);
                }
                DbCls.Commit();

                DbCls.TranStart();
                // PostgreSQL does not roll back the serial sequence. In a fresh table this prints
                // id 3 after ids 1 and 2 were committed, yet the SELECT below lists only rows 1
                // and 2.
                DbCls.sqlStr = "INSERT INTO example_item (name) VALUES ('rolled back') RETURNING id";
                Console.WriteLine("inserted id " + DbCls.ExecuteNonQueryIdentity() + ": rolled back");
                DbCls.Rollback();

                DbCls.sqlStr = "SELECT id, name FROM example_item ORDER BY id";
                DbCls.ExecuteSelect();
                Console.WriteLine("rows:");
                foreach (DataRow row in DbCls.dataSet.Tables[0].Rows)
                {
                    Console.WriteLine(row["id"] + "\t" + row["name"]);
                }
            }
            finally
            {
                DbCls.DbClose();
            }
        }

        /// <summary>
        /// 引数、環境変数、既定値の順に値を取得
        /// </summary>
        static string Arg(string[] args, int index, string variable, string defaultValue)
        {
            // With one argument, index 0 returns it, while index 1 falls back to PGPORT and then
            // to "5432".
            if (args.Length > index)
            {
                return args[index];
            }
            return Environment.GetEnvironmentVariable(variable) ?? defaultValue;
        }
    }
}

/*
 * Holds one process-wide database session in static state and routes each call to Access through
 * OLE DB, to SQL Server or to PostgreSQL, chosen by DatabaseType. "0", null or empty select
 * Access, "1" selects SQL Server and "2" selects PostgreSQL; for any other value every method does
 * nothing and the value-returning ones give 0. Callers set the connection properties and sqlStr,
 * call DbOpen and optionally TranStart, then run ExecuteSelect (which leaves its results in
 * dataSet), ExecuteNonQuery or ExecuteNonQueryIdentity. They finish with Commit or Rollback and
 * then DbClose. The connection, command and transaction objects sit in private static fields
 * shared by all methods, so there is one session and at most one pending transaction at a time for
 * the whole process.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Npgsql;

namespace Milestone.DB
{
    /// <summary>
    /// Dbクラス
    /// </summary>
    public static class DbCls
    {
        /// <summary>
        /// TRUE
        /// </summary>
        public const string TRUE = "True";

        /// <summary>
        /// FALSE
        /// </summary>
        public const string FALSE = "False";

        /// <summary>
        /// DB種別
        /// </summary>
        public static string DatabaseType { get; set; }

        /// <summary>
        /// 接続文字列
        /// </summary>
        public static string connectStr { get; set; }

        /// <summary>
        /// Provider文字列
        /// </summary>
        public static string providerString { get; set; }

        /// <summary>
        /// MDBファイル名
        /// </summary>
        public static string mdbFilename { get; set; }

        /// <summary>
        /// SQLStringデータリーダー
        /// </summary>
        public static OleDbDataReader oleDbDataReader { get; set; }

        /// <summary>
        /// User
        /// </summary>
        public static string user { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        public static string passwd { get; set; }

        /// <summary>
        /// SERVER
        /// </summary>
        public static string svName { get; set; }

        /// <summary>
        /// PORT
        /// </summary>
        public static string port { get; set; }

        /// <summary>
        /// DATABASE
        /// </summary>
        public static string dbName { get; set; }

        /// <summary>
        /// SQL文
        /// </summary>
        public static string sqlStr { get; set; }

        /// <summary>
        /// SQLServerデータリーダー
        /// </summary>
        public static SqlDataReader sqlDataReader { get; set; }

        /// <summary>
        /// SQLServerコネクション
        /// </summary>
        public static SqlConnection sqlConnection { get; set; }

        /// <summary>
        /// PostgreSQLデータリーダー
        /// </summary>
        public static NpgsqlDataReader npgsqlDataReader { get; set; }

        /// <summary>
        /// PostgreSQLコネクション
        /// </summary>
        public static NpgsqlConnection npgsqlConnection { get; set; }

        /// <summary>
        /// 検索データセット
        /// </summary>
        public static DataSet dataSet { get; set; }

        /// <summary>
        /// Databaseオープン
        /// </summary>
        public static void DbOpen()
        {
			try
			{
				/* Accessを接続 */
				if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
				{
					// connectStr is built only while it is null. A string the caller assigned, or
					// one built by an earlier call, is reused as it is, and later changes to
					// DatabaseType or to the parts below do not rebuild it.
					if (connectStr == null)
					{
						// providerString is joined directly to mdbFilename, so it must end with
						// the key that takes the file path. The password is added under the Jet
						// database password key.
						connectStr = providerString + mdbFilename + ";Jet OLEDB:Database Password=" + passwd + ";";
					}

					// Each call creates a new connection and overwrites the field. Only a DbClose
					// before this call closes and disposes the previous connection.
					oleDbConnection = new OleDbConnection();
					oleDbConnection.ConnectionString = connectStr;
					oleDbConnection.Open();

				}
				/* SQLServerを接続 */
				if (DatabaseType == "1")
				{
					if (connectStr == null)
					{
						// This string uses SQL Server login credentials through the USER and
						// PASSWORD keys. port is not part of it.
						connectStr = "data source=" + svName + ";USER=" + user + 
							";PASSWORD=" + passwd + ";Initial Catalog=" + dbName;
					}
					
					sqlConnection = new SqlConnection();
					sqlConnection.ConnectionString = connectStr;
					sqlConnection.Open();
					
				}
				/* PostgreSQLを接続 */
				if (DatabaseType == "2")
				{
					if (connectStr == null)
					{
						// Of the three branches, only the PostgreSQL string includes port.
						connectStr = "Server=" + svName + ";Port=" + port + ";User Id=" + user + 
							";Password=" + passwd + ";Database=" + dbName;
					}

					npgsqlConnection = new NpgsqlConnection();
					npgsqlConnection.ConnectionString = connectStr;
					npgsqlConnection.Open();
				}
				
			}
			catch
			{
				// A bare throw keeps the original stack trace. After a failed Open the field still
				// holds the unopened connection, which OpenStatus then reports as 0 (Closed).
				throw;
            }
        }

        /// <summary>
        /// Databaseクローズ
        /// </summary>
        public static void DbClose()
        {
            /* Access */
            if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
            {
                // Only an open connection is closed. The steps below still run for a closed one,
                // so DbClose can be called after a failed open or twice in a row.
                if (oleDbConnection != null && oleDbConnection.State == ConnectionState.Open)
                {
                    oleDbConnection.Close();
                }

                // The reader is only dereferenced here, not closed. The command, the transaction
                // and the connection are then disposed in that order, and each field is set to
                // null so that a later DbOpen starts from empty fields.
                oleDbDataReader = null;

                //コマンドオブジェクトの破棄
                if (oleDbCommand != null)
                {
                    oleDbCommand.Dispose();
                    oleDbCommand = null;
                }

                //トランザクションオブジェクトの破棄
                if (oleDbTransaction != null)
                {
                    // This field is non-null only if neither Commit nor Rollback ran after
                    // TranStart, because both of them set it to null.
                    oleDbTransaction.Dispose();
                    oleDbTransaction = null;
                }

                //SQLコネクションの破棄
                if (oleDbConnection != null)
                {
                    oleDbConnection.Dispose();
                    oleDbConnection = null;
                }
            }

            /* SQLServer */
            if (DatabaseType == "1")
            {
                // Same sequence as the Access branch, applied to the SqlClient objects.
                if (sqlConnection != null && sqlConnection.State == ConnectionState.Open)
                {
                    sqlConnection.Close();
                }

                sqlDataReader = null;

                //コマンドオブジェクトの破棄
                if (sqlCommand != null)
                {
                    sqlCommand.Dispose();
                    sqlCommand = null;
                }

                //トランザクションオブジェクトの破棄
                if (sqlTransaction != null)
                {
                    sqlTransaction.Dispose();
                    sqlTransaction = null;
                }

                //SQLコネクションの破棄
                if (sqlConnection != null)
                {
                    sqlConnection.Dispose();
                    sqlConnection = null;
                }
            }

            /* PostgreSQL */
            if (DatabaseType == "2")
            {
                // Same sequence as the Access branch, applied to the Npgsql objects.
                if (npgsqlConnection != null && npgsqlConnection.State == ConnectionState.Open)
                {
                    npgsqlConnection.Close();
                }

                npgsqlDataReader = null;

                //コマンドオブジェクトの破棄
                if (npgsqlCommand != null)
                {
                    npgsqlCommand.Dispose();
                    npgsqlCommand = null;
                }

                //トランザクションオブジェクトの破棄
                if (npgsqlTransaction != null)
                {
                    npgsqlTransaction.Dispose();
                    npgsqlTransaction = null;
                }

                //SQLコネクションの破棄
                if (npgsqlConnection != null)
                {
                    npgsqlConnection.Dispose();
                    npgsqlConnection = null;
                }
            }
        }

        /// <summary>
        /// DB状態
        /// </summary>
        /// <returns></returns>
        public static int OpenStatus()
        {
            // Returns the provider's ConnectionState as an int, for example 1 for Open and 0 for
            // Closed. 0 is also returned when no connection object exists or DatabaseType matches
            // no branch, so the result does not tell "closed" apart from "never opened".
            try
            {
				/* Access */
				if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
				{
					if (oleDbConnection != null)
					{
						return (int)oleDbConnection.State;
					}
				}

				/* SQLServer */
				if (DatabaseType == "1")
                {
                    if (sqlConnection != null)
                    {
                        return (int)sqlConnection.State;
                    }
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    if (npgsqlConnection != null)
                    {
                        return (int)npgsqlConnection.State;
                    }
                }

                return 0;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// TRAN開始
        /// </summary>
        public static void TranStart()
        {
			try
			{
                /* Access */
                if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
				{
					// DbOpen must have run first. With a null connection field this line throws
					// NullReferenceException, and BeginTransaction on a connection that is not
					// open throws as well.
					oleDbTransaction = oleDbConnection.BeginTransaction();
				}

                /* SQLServer */
                if (DatabaseType == "1")
                {
                    sqlTransaction = sqlConnection.BeginTransaction();
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    npgsqlTransaction = npgsqlConnection.BeginTransaction();
                }

            }
            catch
            {
				throw;
			}
        }

        /// <summary>
        /// commitSQL
        /// </summary>
        public static void Commit()
        {
            try
            {
                /* Access */
                if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
                {
                    // Commit needs a prior TranStart, because a null transaction field throws
                    // here. Clearing the field afterwards makes ExecuteNonQuery and
                    // ExecuteNonQueryIdentity build commands without a transaction again, and
                    // makes DbClose skip disposing it.
                    oleDbTransaction.Commit();
                    oleDbTransaction = null;
                }

                /* SQLServer */
                if (DatabaseType == "1")
                {
                    // Same as the Access branch: the commit throws without a transaction, and the
                    // field is cleared afterwards.
                    sqlTransaction.Commit();
                    sqlTransaction = null;
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    // Same as the Access branch, for the Npgsql transaction.
                    npgsqlTransaction.Commit();
                    npgsqlTransaction = null;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// rollback
        /// </summary>
        public static void Rollback()
        {
            try
            {
                /* Access */
                if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
                {
                    // Unlike Commit, this tolerates a missing transaction, so it can be called
                    // from an error path whether or not TranStart ran. The field is cleared in
                    // both cases.
                    if (oleDbTransaction != null)
                    {
                        oleDbTransaction.Rollback();
                    }
                    oleDbTransaction = null;
                }

                /* SQLServer */
                if (DatabaseType == "1")
                {
                    if (sqlTransaction != null)
                    {
                        sqlTransaction.Rollback();
                    }

                    sqlTransaction = null;
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    if (npgsqlTransaction != null)
                    {
                        npgsqlTransaction.Rollback();
                    }

                    npgsqlTransaction = null;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SQL文の実行（検索）
        /// </summary>
        public static void ExecuteSelect()
        {
            // Runs sqlStr and stores the rows in a new DataSet, one DataTable per result set. A
            // DataSet a caller took from an earlier call is left untouched. The new command
            // replaces the shared command field, so the command DbClose disposes is always the
            // most recent one.
            try
            {
                    /* Access */
                    if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
                {
                    /* Bool型の文字列書き換え 'True'→True 'False'→False */
                    sqlStr = sqlStr.Replace("'True'", TRUE);
                    // Both Replace calls rewrite sqlStr itself, so the property holds the changed
                    // text after the call. For example, "WHERE f = 'True'" becomes "WHERE f =
                    // True". Only the Access branch does this rewrite.
                    sqlStr = sqlStr.Replace("'False'", FALSE);

                    //コマンドオブジェクトの破棄
                    if (oleDbCommand != null)
                    {
                        oleDbCommand = null;
                    }
                    // The command is bound to oleDbTransaction, which is null outside a
                    // transaction. The previous command is dropped simply by replacing the field.
                    oleDbCommand = new OleDbCommand(sqlStr, oleDbConnection, oleDbTransaction);

                    //dataReaderを閉じる
                    if (oleDbDataReader != null)
                    {
                        if (oleDbDataReader.IsClosed.Equals(false))
                        {
                            oleDbDataReader.Close();
                        }
                    }

                    OleDbDataAdapter oda = new OleDbDataAdapter(oleDbCommand);

                    //SQL文検索結果返却
                    if (oda != null)
                    {
                        dataSet = new DataSet();
                        // Fill opens a closed connection itself and closes it again when done, but
                        // leaves an already open connection open. A null connection field still
                        // makes it throw.
                        oda.Fill(dataSet);
                    }
                }

                /* SQLServer */
                if (DatabaseType == "1")
                {
                    //コマンドオブジェクトの破棄
                    if (sqlCommand != null)
                    {
                        sqlCommand = null;
                    }
                    // As for Access, the command takes sqlTransaction, which is null when no
                    // transaction is pending.
                    sqlCommand = new SqlCommand(sqlStr, sqlConnection, sqlTransaction);

                    //dataReaderを閉じる
                    if (sqlDataReader != null)
                    {
                        if (sqlDataReader.IsClosed.Equals(false))
                        {
                            sqlDataReader.Close();
                        }
                    }

                    SqlDataAdapter sda = new SqlDataAdapter(sqlCommand);

                    //SQL文検索結果返却
                    if (sda != null)
                    {
                        dataSet = new DataSet();
                        // Each result set of the batch becomes its own table, so with two SELECTs
                        // callers read dataSet.Tables[0] and Tables[1].
                        sda.Fill(dataSet);
                    }
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    //コマンドオブジェクトの破棄
                    if (npgsqlCommand != null)
                    {
                        npgsqlCommand = null;
                    }

                    npgsqlCommand = new NpgsqlCommand(sqlStr, npgsqlConnection);

                    //dataReaderを閉じる
                    if (npgsqlDataReader != null)
                    {
                        if (npgsqlDataReader.IsClosed.Equals(false))
                        {
                            npgsqlDataReader.Close();
                        }
                    }

                    NpgsqlDataAdapter sda = new NpgsqlDataAdapter(npgsqlCommand);

                    //SQL文検索結果返却
                    if (sda != null)
                    {
                        dataSet = new DataSet();
                        sda.Fill(dataSet);
                    }
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SQL文の実行
        /// </summary>
        public static int ExecuteNonQuery()
        {
            // execRtn stays 0 when DatabaseType matches no branch, which looks the same to callers
            // as a statement that affected no rows.
            int execRtn = 0;

            try
            {
                    /* Access */
                    if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
                {
                    /* Bool型の文字列書き換え 'True'→True 'False'→False */
                    sqlStr = sqlStr.Replace("'True'", TRUE);
                    // Same literal rewrite as in ExecuteSelect, again only for Access. sqlStr
                    // keeps the rewritten text afterwards.
                    sqlStr = sqlStr.Replace("'False'", FALSE);

                    //コマンドオブジェクトの破棄
                    if (oleDbCommand != null)
                    {
                        oleDbCommand = null;
                    }
                    // The transaction is passed only while one is pending, that is, between
                    // TranStart and Commit or Rollback. Otherwise the statement runs and takes
                    // effect on its own.
                    if (oleDbTransaction != null)
                    {
                        oleDbCommand = new OleDbCommand(sqlStr, oleDbConnection, oleDbTransaction);
                    }
                    else
                    {
                        oleDbCommand = new OleDbCommand(sqlStr, oleDbConnection);
                    }

                    //dataReaderを閉じる
                    if (oleDbDataReader != null)
                    {
                        if (oleDbDataReader.IsClosed.Equals(false))
                        {
                            oleDbDataReader.Close();
                        }
                    }

                    //更新件数の設定
                    if (oleDbCommand != null)
                    {
                        // Unlike the adapter in ExecuteSelect, ExecuteNonQuery needs the
                        // connection to be open already. It returns the affected row count, for
                        // example 3 for an UPDATE that matches three rows.
                        execRtn = oleDbCommand.ExecuteNonQuery();
                    }
                }

                /* SQLServer */
                if (DatabaseType == "1")
                {
                    //コマンドオブジェクトの破棄
                    if (sqlCommand != null)
                    {
                        sqlCommand = null;
                    }
                    if (sqlTransaction != null)
                    {
                        // Same transaction choice as the Access branch.
                        sqlCommand = new SqlCommand(sqlStr, sqlConnection, sqlTransaction);
                    }
                    else
                    {
                        sqlCommand = new SqlCommand(sqlStr, sqlConnection);
                    }

                    //dataReaderを閉じる
                    if (sqlDataReader != null)
                    {
                        if (sqlDataReader.IsClosed.Equals(false))
                        {
                            sqlDataReader.Close();
                        }
                    }

                    //更新件数の設定
                    if (sqlCommand != null)
                    {
                        // Row count as reported by SqlClient; the same open-connection rule
                        // applies.
                        execRtn = sqlCommand.ExecuteNonQuery();
                    }
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    //コマンドオブジェクトの破棄
                    if (npgsqlCommand != null)
                    {
                        npgsqlCommand = null;
                    }
                    if (npgsqlTransaction != null)
                    {
                        // Same transaction choice as the Access branch.
                        npgsqlCommand = new NpgsqlCommand(sqlStr, npgsqlConnection, npgsqlTransaction);
                    }
                    else
                    {
                        npgsqlCommand = new NpgsqlCommand(sqlStr, npgsqlConnection);
                    }

                    //dataReaderを閉じる
                    if (npgsqlDataReader != null)
                    {
                        if (npgsqlDataReader.IsClosed.Equals(false))
                        {
                            npgsqlDataReader.Close();
                        }
                    }

                    //更新件数の設定
                    if (npgsqlCommand != null)
                    {
                        // Row count as reported by Npgsql; the same open-connection rule applies.
                        execRtn = npgsqlCommand.ExecuteNonQuery();
                    }
                }

            }
            catch
            {
                throw;
            }

            return execRtn;
        }

        /// <summary>
        /// SQL文の実行(IDENTITY付き)
        /// </summary>
        public static long ExecuteNonQueryIdentity()
        {
            try
            {
                // insertedId stays 0 when DatabaseType matches no branch. Each provider below
                // obtains the generated key in its own way.
                long insertedId = 0;
                    /* Access */
                    if (DatabaseType == "0" || string.IsNullOrEmpty(DatabaseType))
                {
                    /* Bool型の文字列書き換え 'True'→True 'False'→False */
                    sqlStr = sqlStr.Replace("'True'", TRUE);
                    // As in ExecuteNonQuery, Access literals are rewritten in sqlStr before the
                    // command is built.
                    sqlStr = sqlStr.Replace("'False'", FALSE);

                    //コマンドオブジェクトの破棄
                    if (oleDbCommand != null)
                    {
                        oleDbCommand = null;
                    }
                    if (oleDbTransaction != null)
                    {
                        oleDbCommand = new OleDbCommand(sqlStr, oleDbConnection, oleDbTransaction);
                    }
                    else
                    {
                        oleDbCommand = new OleDbCommand(sqlStr, oleDbConnection);
                    }

                    //dataReaderを閉じる
                    if (oleDbDataReader != null)
                    {
                        if (oleDbDataReader.IsClosed.Equals(false))
                        {
                            oleDbDataReader.Close();
                        }
                    }

                    //登録IDの設定
                    if (oleDbCommand != null)
                    {
                        // Jet runs one statement per command, so the insert runs first and then
                        // the same command is reused with SELECT @@IDENTITY. Keeping the same
                        // connection is what lets @@IDENTITY see the value the insert just
                        // generated.
                        oleDbCommand.ExecuteNonQuery();
                        oleDbCommand.CommandText = "SELECT @@IDENTITY";
                        // Convert.ToInt64 widens whatever integer type the provider returns, for
                        // example an Int32 42 becomes 42L.
                        insertedId = Convert.ToInt64(oleDbCommand.ExecuteScalar());
                    }
                }

                /* SQLServer */
                if (DatabaseType == "1")
                {
                    // The key query is appended to sqlStr itself, so the property keeps the extra
                    // text, and a second call without resetting sqlStr appends it again.
                    // scope_identity gives the identity created in the current scope, and the
                    // bigint cast lets the result unbox straight to long below.
                    sqlStr += "; " + "SELECT CAST(scope_identity() AS bigint)";
                    //コマンドオブジェクトの破棄
                    if (sqlCommand != null)
                    {
                        sqlCommand = null;
                    }
                    if (sqlTransaction != null)
                    {
                        sqlCommand = new SqlCommand(sqlStr, sqlConnection, sqlTransaction);
                    }
                    else
                    {
                        sqlCommand = new SqlCommand(sqlStr, sqlConnection);
                    }

                    //dataReaderを閉じる
                    if (sqlDataReader != null)
                    {
                        if (sqlDataReader.IsClosed.Equals(false))
                        {
                            sqlDataReader.Close();
                        }
                    }

                    //登録IDの設定
                    if (sqlCommand != null)
                    {
                        // ExecuteScalar returns the first column of the first row of the first
                        // result set. The insert yields no result set, so the value comes from the
                        // appended SELECT. If no identity value was created, scope_identity is
                        // NULL, which arrives as DBNull and makes the (long) cast throw.
                        insertedId = (long)sqlCommand.ExecuteScalar();
                    }
                }

                /* PostgreSQL */
                if (DatabaseType == "2")
                {
                    //コマンドオブジェクトの破棄
                    if(npgsqlCommand != null)
                    {
                        npgsqlCommand = null;
                    }
                    // No key query is appended for PostgreSQL, so sqlStr must itself return the
                    // new key as the first column of its first row, for example through a
                    // RETURNING clause.
                    if (npgsqlTransaction != null)
                    {
                        npgsqlCommand = new NpgsqlCommand(sqlStr, npgsqlConnection, npgsqlTransaction);
                    }
                    else
                    {
                        npgsqlCommand = new NpgsqlCommand(sqlStr, npgsqlConnection);
                    }

                    //dataReaderを閉じる
                    if (npgsqlDataReader != null)
                    {
                        if (npgsqlDataReader.IsClosed.Equals(false))
                        {
                            npgsqlDataReader.Close();
                        }
                    }

                    //登録IDの設定
                    if (npgsqlCommand != null)
                    {
                        object insertedVal = npgsqlCommand.ExecuteScalar();
                        // The value is parsed from its text, so any integer type works: 42 as an
                        // int becomes 42L. A statement that returns no row gives null here, and
                        // ToString then throws.
                        insertedId = long.Parse(insertedVal.ToString());
                    }
                }

                return insertedId;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// コネクション
        /// </summary>
        private static OleDbConnection oleDbConnection = null;

        /// <summary>
        /// コマンド
        /// </summary>
        private static OleDbCommand oleDbCommand = null;

        /// <summary>
        /// トランザクションレベル
        /// </summary>
        private static OleDbTransaction oleDbTransaction = null;

        /// <summary>
        /// コマンド
        /// </summary>
        private static SqlCommand sqlCommand = null;

        /// <summary>
        /// トランザクションレベル
        /// </summary>
        private static SqlTransaction sqlTransaction = null;

        /// <summary>
        /// コマンド
        /// </summary>
        private static NpgsqlCommand npgsqlCommand = null;

        /// <summary>
        /// トランザクションレベル
        /// </summary>
        private static NpgsqlTransaction npgsqlTransaction = null;

    }
}

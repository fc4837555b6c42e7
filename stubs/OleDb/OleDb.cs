// Stand-in for System.Data.OleDb, which Mono does not implement: the members that RunTime's sqlData calls,
// handing the work on to Mono.Data.Sqlite. The data file named by "data source=" is a SQLite file.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	/// <summary>
	/// 参数类型 (ADO 的类型值)
	/// </summary>
	public enum OleDbType {
		Boolean = 11, UnsignedInt = 19, DBTimeStamp = 135, VarChar = 200
	}

	/// <summary>
	/// 连接：打开 data source 指向的 SQLite 文件
	/// </summary>
	public class OleDbConnection {
		/// <summary>
		/// The inner connection
		/// </summary>
		internal SqliteConnection Inner = new SqliteConnection();
		/// <summary>
		/// The connection string and its data file
		/// </summary>
		private string connectionString, file;

		/// <summary>
		/// Initializes a new instance with no connection string
		/// </summary>
		public OleDbConnection() : this("") {
		}

		/// <summary>
		/// Initializes a new instance on the given connection string
		/// </summary>
		public OleDbConnection(string connectionString) {
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Gets or sets the connection string: provider=...;data source=PATH[;...]
		/// </summary>
		public string ConnectionString {
			get { return connectionString; }
			set {
				connectionString = value;
				file = "";
				foreach (string part in value.Split(';')) {
					string[] kv = part.Split(new char[] { '=' }, 2);
					if (kv.Length == 2 && kv[0].Trim().ToLower() == "data source")
						file = kv[1].Trim();
				}
				Inner.ConnectionString = "Data Source=" + file;
			}
		}

		/// <summary>
		/// Gets the state
		/// </summary>
		public ConnectionState State {
			get { return Inner.State; }
		}

		/// <summary>
		/// Opens the data file; as with Jet, a missing file is an error
		/// </summary>
		public void Open() {
			if (!File.Exists(file))
				throw new FileNotFoundException("Could not find file '" + file + "'.", file);
			Inner.Open();
		}

		/// <summary>
		/// Closes the connection
		/// </summary>
		public void Close() {
			Inner.Close();
		}

		/// <summary>
		/// Creates a command on this connection
		/// </summary>
		public OleDbCommand CreateCommand() {
			return new OleDbCommand("", this);
		}
	}

	/// <summary>
	/// 指令：文本在执行时才交给 SqliteCommand，所以读取流未关闭时也能改写
	/// </summary>
	public class OleDbCommand {
		/// <summary>
		/// The inner command
		/// </summary>
		internal SqliteCommand Inner;
		/// <summary>
		/// The connection
		/// </summary>
		private OleDbConnection connection;
		/// <summary>
		/// The command text
		/// </summary>
		public string CommandText;
		/// <summary>
		/// The parameters
		/// </summary>
		public readonly OleDbParameterCollection Parameters;

		/// <summary>
		/// Initializes a new instance with no text
		/// </summary>
		public OleDbCommand() : this("") {
		}

		/// <summary>
		/// Initializes a new instance with the given text
		/// </summary>
		public OleDbCommand(string commandText) : this(new SqliteCommand()) {
			CommandText = commandText;
		}

		/// <summary>
		/// Initializes a new instance with the given text on a connection
		/// </summary>
		public OleDbCommand(string commandText, OleDbConnection connection) : this(commandText) {
			Connection = connection;
		}

		/// <summary>
		/// Wraps a command made by SqliteCommandBuilder
		/// </summary>
		internal OleDbCommand(SqliteCommand inner) {
			Inner = inner;
			CommandText = inner.CommandText;
			Parameters = new OleDbParameterCollection(inner.Parameters);
		}

		/// <summary>
		/// Gets or sets the connection
		/// </summary>
		public OleDbConnection Connection {
			get { return connection; }
			set {
				connection = value;
				Inner.Connection = value == null ? null : value.Inner;
			}
		}

		/// <summary>
		/// Hands the text on to the inner command
		/// </summary>
		internal SqliteCommand Ready() {
			Inner.CommandText = CommandText;
			return Inner;
		}

		/// <summary>
		/// Executes the reader
		/// </summary>
		public OleDbDataReader ExecuteReader() {
			return new OleDbDataReader(Ready().ExecuteReader());
		}

		/// <summary>
		/// Executes the non query
		/// </summary>
		public int ExecuteNonQuery() {
			return Ready().ExecuteNonQuery();
		}

		/// <summary>
		/// Executes the scalar
		/// </summary>
		public object ExecuteScalar() {
			return Ready().ExecuteScalar();
		}
	}

	/// <summary>
	/// 指令参数，按名字
	/// </summary>
	public class OleDbParameterCollection {
		/// <summary>
		/// The inner parameters
		/// </summary>
		private SqliteParameterCollection inner;

		/// <summary>
		/// Initializes a new instance over the inner parameters
		/// </summary>
		internal OleDbParameterCollection(SqliteParameterCollection inner) {
			this.inner = inner;
		}

		/// <summary>
		/// Gets the parameter of the given name
		/// </summary>
		public DbParameter this[string name] {
			get { return inner[name]; }
		}

		/// <summary>
		/// Whether a parameter of the given name is there
		/// </summary>
		public bool Contains(string name) {
			return inner.Contains(name);
		}

		/// <summary>
		/// Adds a parameter of the given type; the value is turned into it when bound
		/// </summary>
		public void Add(string name, OleDbType type) {
			inner.Add(new SqliteParameter(name, DbTypeOf(type)));
		}

		/// <summary>
		/// The DbType of an ADO type value; one with no match goes by its value
		/// </summary>
		private static DbType DbTypeOf(OleDbType type) {
			switch ((int)type) {
				case 2: case 16: return DbType.Int16;
				case 3: return DbType.Int32;
				case 4: return DbType.Single;
				case 5: return DbType.Double;
				case 6: return DbType.Currency;
				case 11: return DbType.Boolean;
				case 19: return DbType.UInt32;
				case 20: return DbType.Int64;
				case 21: return DbType.UInt64;
				case 72: return DbType.Guid;
				case 131: return DbType.Decimal;
				case 133: case 135: return DbType.DateTime;
				case 134: return DbType.Time;
				case 128: case 204: case 205: return DbType.Binary;
				case 129: case 130: case 200: case 201: case 202: case 203: return DbType.String;
				default: return DbType.Object;
			}
		}

		/// <summary>
		/// Adds a parameter with a value; its type follows the value set last
		/// </summary>
		public DbParameter AddWithValue(string name, object value) {
			DbParameter p = inner.AddWithValue(name, value);
			p.ResetDbType();
			return p;
		}

		/// <summary>
		/// Removes the parameter of the given name
		/// </summary>
		public void RemoveAt(string name) {
			inner.RemoveAt(name);
		}

		/// <summary>
		/// Removes all parameters
		/// </summary>
		public void Clear() {
			inner.Clear();
		}
	}

	/// <summary>
	/// 记录流
	/// </summary>
	public class OleDbDataReader {
		/// <summary>
		/// The inner reader
		/// </summary>
		private SqliteDataReader inner;

		/// <summary>
		/// Initializes a new instance over the inner reader
		/// </summary>
		internal OleDbDataReader(SqliteDataReader inner) {
			this.inner = inner;
		}

		/// <summary>
		/// Moves to the next row
		/// </summary>
		public bool Read() {
			return inner.Read();
		}

		/// <summary>
		/// Whether the result has rows
		/// </summary>
		public bool HasRows {
			get { return inner.HasRows; }
		}

		/// <summary>
		/// Closes the reader
		/// </summary>
		public void Close() {
			inner.Close();
		}

		/// <summary>
		/// Gets the value of a column by position
		/// </summary>
		public object this[int i] {
			get { return inner[i]; }
		}

		/// <summary>
		/// Gets the value of a column by name
		/// </summary>
		public object this[string name] {
			get { return inner[name]; }
		}
	}

	/// <summary>
	/// 行集适配器
	/// </summary>
	public class OleDbDataAdapter {
		/// <summary>
		/// The inner adapter
		/// </summary>
		internal SqliteDataAdapter Inner = new SqliteDataAdapter();
		/// <summary>
		/// The commands
		/// </summary>
		public OleDbCommand SelectCommand, UpdateCommand, DeleteCommand, InsertCommand;

		/// <summary>
		/// Initializes a new instance with no commands
		/// </summary>
		public OleDbDataAdapter() {
		}

		/// <summary>
		/// Initializes a new instance selecting with the given text
		/// </summary>
		public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) {
			SelectCommand = new OleDbCommand(selectCommandText, connection);
		}

		/// <summary>
		/// Gets the table mappings
		/// </summary>
		public DataTableMappingCollection TableMappings {
			get { return Inner.TableMappings; }
		}

		/// <summary>
		/// Gets or sets whether an update goes on after a failing row
		/// </summary>
		public bool ContinueUpdateOnError {
			get { return Inner.ContinueUpdateOnError; }
			set { Inner.ContinueUpdateOnError = value; }
		}

		/// <summary>
		/// Hands the four commands on to the inner adapter
		/// </summary>
		internal SqliteDataAdapter Ready() {
			Inner.SelectCommand = Ready(SelectCommand);
			Inner.UpdateCommand = Ready(UpdateCommand);
			Inner.DeleteCommand = Ready(DeleteCommand);
			Inner.InsertCommand = Ready(InsertCommand);
			return Inner;
		}

		/// <summary>
		/// Hands one command on, if there is one
		/// </summary>
		private static SqliteCommand Ready(OleDbCommand command) {
			return command == null ? null : command.Ready();
		}

		/// <summary>
		/// Fills a table of the data set
		/// </summary>
		public int Fill(DataSet dataSet, string srcTable) {
			return Ready().Fill(dataSet, srcTable);
		}

		/// <summary>
		/// Updates a table of the data set
		/// </summary>
		public int Update(DataSet dataSet, string srcTable) {
			return Ready().Update(dataSet, srcTable);
		}

		/// <summary>
		/// Updates a table
		/// </summary>
		public int Update(DataTable dataTable) {
			return Ready().Update(dataTable);
		}

		/// <summary>
		/// Updates the data set
		/// </summary>
		public int Update(DataSet dataSet) {
			return Ready().Update(dataSet);
		}

		/// <summary>
		/// Updates the rows
		/// </summary>
		public int Update(DataRow[] dataRows) {
			return Ready().Update(dataRows);
		}
	}

	/// <summary>
	/// 按 SELECT 指令自动生成 UPDATE、INSERT、DELETE
	/// </summary>
	public class OleDbCommandBuilder {
		/// <summary>
		/// The adapter and the inner builder
		/// </summary>
		private OleDbDataAdapter adapter;
		private SqliteCommandBuilder inner;

		/// <summary>
		/// Initializes a new instance for the adapter
		/// </summary>
		public OleDbCommandBuilder(OleDbDataAdapter adapter) {
			this.adapter = adapter;
			inner = new SqliteCommandBuilder(adapter.Inner);
		}

		/// <summary>
		/// Gets the delete command
		/// </summary>
		public OleDbCommand GetDeleteCommand() {
			adapter.Ready();
			return new OleDbCommand(inner.GetDeleteCommand());
		}

		/// <summary>
		/// Gets the insert command
		/// </summary>
		public OleDbCommand GetInsertCommand() {
			adapter.Ready();
			return new OleDbCommand(inner.GetInsertCommand());
		}

		/// <summary>
		/// Gets the update command
		/// </summary>
		public OleDbCommand GetUpdateCommand() {
			adapter.Ready();
			return new OleDbCommand(inner.GetUpdateCommand());
		}
	}
}

// Stand-in for SQLite4Unity3d's SQLiteConnection: storage is handed on to Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SQLite4Unity3d {
	public class SQLiteConnection : IDisposable {
		private readonly SqliteConnection connection;
		private readonly Dictionary<Type, TableMapping> mappings = new Dictionary<Type, TableMapping>();

		/// <summary>
		/// storeDateTimeAsTicks is ignored in this stub, unlike sqlite-net, which stores DateTime
		/// values as ticks when it is true and as text when it is false.
		/// </summary>
		public SQLiteConnection(string databasePath, bool storeDateTimeAsTicks = false) {
			var builder = new SqliteConnectionStringBuilder { DataSource = databasePath, Pooling = false };
			connection = new SqliteConnection(builder.ToString());
			connection.Open();
		}

		public TableQuery<T> Table<T>() where T : new() {
			return new TableQuery<T>(this, null);
		}

		public int Insert(object obj) {
			return Insert(obj, false);
		}

		public int InsertOrReplace(object obj) {
			return Insert(obj, true);
		}

		public int Delete<T>(object primaryKey) {
			TableMapping map = Map(typeof(T));
			if (map.PrimaryKey == null)
				throw new NotSupportedException("Cannot delete " + map.Name + ": it has no primary key");
			using (SqliteCommand command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM " + TableMapping.Quote(map.Name) + " WHERE " + TableMapping.Quote(map.PrimaryKey.Name) + " = @key";
				command.Parameters.AddWithValue("@key", TableMapping.ToDb(primaryKey));
				return command.ExecuteNonQuery();
			}
		}

		public int DeleteAll<T>() {
			TableMapping map = Map(typeof(T));
			using (SqliteCommand command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM " + TableMapping.Quote(map.Name);
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// args fill the numbered placeholders ?1, ?2, ... of the query (a bare ? is not bound).
		/// </summary>
		public int Execute(string query, params object[] args) {
			using (SqliteCommand command = connection.CreateCommand()) {
				command.CommandText = query;
				for (int i = 0; i < args.Length; i++)
					command.Parameters.AddWithValue("?" + (i + 1).ToString(CultureInfo.InvariantCulture), TableMapping.ToDb(args[i]));
				return command.ExecuteNonQuery();
			}
		}

		public void Dispose() {
			connection.Dispose();
		}

		internal List<T> Load<T>() where T : new() {
			TableMapping map = Map(typeof(T));
			var rows = new List<T>();
			using (SqliteCommand command = connection.CreateCommand()) {
				command.CommandText = "SELECT * FROM " + TableMapping.Quote(map.Name);
				using (SqliteDataReader reader = command.ExecuteReader()) {
					while (reader.Read()) {
						T row = new T();
						for (int i = 0; i < reader.FieldCount; i++) {
							PropertyInfo column = map.Find(reader.GetName(i));
							if (column != null)
								column.SetValue(row, TableMapping.FromDb(reader.GetValue(i), column.PropertyType));
						}
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		private int Insert(object obj, bool replace) {
			// A null obj throws here at GetType, where sqlite-net's Insert and InsertOrReplace
			// return 0 for a null object.
			TableMapping map = Map(obj.GetType());
			var names = new StringBuilder();
			var values = new StringBuilder();
			int inserted;
			using (SqliteCommand command = connection.CreateCommand()) {
				foreach (PropertyInfo column in map.Columns) {
					if (column == map.PrimaryKey && map.AutoIncrement && !replace)
						continue;
					string parameter = "@p" + command.Parameters.Count.ToString(CultureInfo.InvariantCulture);
					names.Append(names.Length > 0 ? ", " : "").Append(TableMapping.Quote(column.Name));
					values.Append(values.Length > 0 ? ", " : "").Append(parameter);
					command.Parameters.AddWithValue(parameter, TableMapping.ToDb(column.GetValue(obj)));
				}
				command.CommandText = (replace ? "INSERT OR REPLACE INTO " : "INSERT INTO ") + TableMapping.Quote(map.Name) + " (" + names + ") VALUES (" + values + ")";
				inserted = command.ExecuteNonQuery();
			}
			if (map.AutoIncrement) {
				using (SqliteCommand command = connection.CreateCommand()) {
					command.CommandText = "SELECT last_insert_rowid()";
					map.PrimaryKey.SetValue(obj, TableMapping.FromDb(command.ExecuteScalar(), map.PrimaryKey.PropertyType));
				}
			}
			return inserted;
		}

		private TableMapping Map(Type type) {
			TableMapping map;
			if (!mappings.TryGetValue(type, out map)) {
				map = new TableMapping(type);
				mappings[type] = map;
			}
			return map;
		}
	}
}

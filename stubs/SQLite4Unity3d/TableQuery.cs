// Stand-in for SQLite4Unity3d's TableQuery<T>: each enumeration loads the table and filters it in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SQLite4Unity3d {
	public class TableQuery<T> : IEnumerable<T> where T : new() {
		private readonly SQLiteConnection connection;
		private readonly Func<T, bool> filter;

		internal TableQuery(SQLiteConnection connection, Func<T, bool> filter) {
			this.connection = connection;
			this.filter = filter;
		}

		/// <summary>
		/// This stub runs any predicate, where sqlite-net throws NotSupportedException for one it
		/// cannot turn into SQL.
		/// </summary>
		public TableQuery<T> Where(Expression<Func<T, bool>> predExpr) {
			Func<T, bool> added = predExpr.Compile();
			Func<T, bool> before = filter;
			return new TableQuery<T>(connection, before == null ? added : row => before(row) && added(row));
		}

		public T FirstOrDefault() {
			foreach (T row in this)
				return row;
			return default(T);
		}

		public IEnumerator<T> GetEnumerator() {
			foreach (T row in connection.Load<T>()) {
				if (filter == null || filter(row))
					yield return row;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}

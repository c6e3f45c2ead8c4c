// Stand-in helper for SQLite4Unity3d's SQLiteConnection: maps a class to a table (table = class name, columns = public read-write properties without [Ignore]).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace SQLite4Unity3d {
	internal class TableMapping {
		public readonly string Name;
		public readonly List<PropertyInfo> Columns = new List<PropertyInfo>();
		public readonly PropertyInfo PrimaryKey;
		public readonly bool AutoIncrement;

		public TableMapping(Type type) {
			// This stub reads only the class and property names, unlike sqlite-net, which takes a
			// table name from a [Table] attribute and a column name from a [Column] attribute.
			Name = type.Name;
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				if (!property.CanRead || !property.CanWrite || property.GetSetMethod() == null)
					continue;
				if (property.IsDefined(typeof(IgnoreAttribute), true))
					continue;
				Columns.Add(property);
				if (property.IsDefined(typeof(PrimaryKeyAttribute), true)) {
					PrimaryKey = property;
					AutoIncrement = property.IsDefined(typeof(AutoIncrementAttribute), true);
				}
			}
		}

		public PropertyInfo Find(string columnName) {
			return Columns.Find(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase));
		}

		public static string Quote(string name) {
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		public static object ToDb(object value) {
			if (value == null)
				return DBNull.Value;
			if (value is Enum)
				return Convert.ToInt64(value, CultureInfo.InvariantCulture);
			return value;
		}

		public static object FromDb(object value, Type type) {
			if (value == null || value is DBNull)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(bool))
				return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
			if (type.IsEnum)
				return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			if (type == typeof(byte[]) || type.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

	}
}

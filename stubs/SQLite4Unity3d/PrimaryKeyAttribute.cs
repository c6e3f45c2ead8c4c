// Stand-in for SQLite4Unity3d's PrimaryKeyAttribute, read by the stand-in SQLiteConnection.
using System;

namespace SQLite4Unity3d {
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute {
	}
}

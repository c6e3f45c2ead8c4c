// Stand-in for SQLite4Unity3d's IgnoreAttribute, read by the stand-in SQLiteConnection.
using System;

namespace SQLite4Unity3d {
	[AttributeUsage(AttributeTargets.Property)]
	public class IgnoreAttribute : Attribute {
	}
}

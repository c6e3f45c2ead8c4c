// Stand-in for SQLite4Unity3d's AutoIncrementAttribute, read by the stand-in SQLiteConnection.
using System;

namespace SQLite4Unity3d {
	[AttributeUsage(AttributeTargets.Property)]
	public class AutoIncrementAttribute : Attribute {
	}
}

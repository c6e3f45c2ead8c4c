/*
 * Bit-flag enums for opening an SQLite connection and for table-creation options; values are
 * combined with bitwise OR.
 */
using System;

namespace SQLite4Unity3d
{
	#pragma warning disable 1591 // XML Doc Comments

	[Flags]
	public enum SQLiteOpenFlags {
		ReadOnly = 1,
		ReadWrite = 2,
		Create = 4,
		NoMutex = 0x8000,
		FullMutex = 0x10000,
		SharedCache = 0x20000,
		PrivateCache = 0x40000,
		ProtectionComplete = 0x00100000,
		ProtectionCompleteUnlessOpen = 0x00200000,
		ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
		ProtectionNone = 0x00400000
	}

	[Flags]
	public enum CreateFlags {
		None 	 = 0,
		ImplicitPK = 1,
		ImplicitIndex = 2,
		/// <summary>
		/// 3 is ImplicitPK (1) combined with ImplicitIndex (2).
		/// </summary>
		AllImplicit = 3,
		
		AutoIncPK = 4,
	}

	#pragma warning restore 1591
}

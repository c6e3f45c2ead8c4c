/*
 * Holds the seven string fields of a child account form, with a constructor that sets them all and
 * a ToString that prints each one.
 */
using Fenremex.App.IAP;
using SimpleJson;


using UnityEngine;
		
namespace Fenremex.App.IAP
{
	/// <summary>
	/// Being a struct, new ChildAccountFormData() with no arguments leaves every field null, which
	/// the test components rely on.
	/// </summary>
	public struct ChildAccountFormData
	{
		public string childId;
		public string fullname;
		public string gradeId;
		public string subscription;
		public string transactionId;
		public string storeName;
		public string receipt;

		public ChildAccountFormData(string childId, string fullname, string gradeId, string subscription, string transactionId, string storeName, string receipt)
		{
			this.childId = childId;
			this.fullname = fullname;
			this.gradeId = gradeId;
			this.subscription = subscription;
			this.transactionId = transactionId;
			this.storeName = storeName;
			this.receipt = receipt;
		}
		public override string ToString()
		{
			// Fields appear in declaration order, numbered 0 to 6 in the format string.
			return string.Format("[ChildAccountFormData] childId: {0}, fullname: {1}, gradeId: {2}, " +
				"subscription: {3}, transactionId: {4}, storeName: {5}, receipt: {6}", 
				childId, fullname, gradeId, subscription, transactionId, storeName, receipt);
		}
	}
}

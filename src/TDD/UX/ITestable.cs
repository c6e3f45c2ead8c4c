/*
 * Declares a test target that applies a numbered case and lists level names.
 */
using System.Collections.Generic;

namespace Fenremex.TDD.UX
{
	public interface ITestable
	{
		void ApplyTestCase(int testCaseNumber);
        List<string> levelNames { get; }
	}
}

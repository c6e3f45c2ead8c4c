/*
 * Declares workflow start, completion and refresh, plus app pause and resume handling.
 */
namespace Fenremex.TheApp
{
	public interface IWorkflowManager
	{
		void StartWorkflow();
		void OnWorkflowComplete();
		void RefreshWorkflow();
		void OnAppPause();
		void OnAppResume();
	}
}

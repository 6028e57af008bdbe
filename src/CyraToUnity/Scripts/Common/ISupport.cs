/*
 * Contract for toast, popup and exit-dialog requests, with events for the dialog results.
 */
namespace CyraTo.Common
{
	public enum SupportResult
	{
		/// <summary>
		/// Support.OnAppTryExit treats result 0, TRY_EXIT_APP, as the confirmation to exit; the
		/// other members are 1 and 2.
		/// </summary>
		TRY_EXIT_APP = 0, TRY_EXIT_APP_ONE, TRY_EXIT_APP_TWO
	};

	public interface ISupport
	{
		event System.Action<string> DialogEscape;
		event System.Action<int, string> DialogClickBut;
		/// <summary>
		/// Support subscribes here, and its exit flag clears only when this event fires.
		/// </summary>
		event System.Action<int> TryQuitApp;
		
		void ShowToast (int _showTime, string _message);
		void ShowPopups (string _callBackParams, string _title, string _mess, string _butYes);
		void ShowPopups (string _callBackParams, string _title, string _mess, string _butYes, string _butNo);
		void ShowPopups (string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter);
		void ShowAppTryExit (int _language);
		void OnAppTryExit (int _result);
		void OnDialogEscape (string _callBackParams);
		void OnDialogClickBut (int _butIndex, string _callBackParams);
	}
}

using System;

namespace GSFileLibrary
{
	/// <summary>
	/// Interface to maintain a maximun and current progress value.
	/// </summary>
	public interface ProgressHandlerInf
	{
		/// <summary>
		/// Initialize the main progress.
		/// </summary>
		/// <param name="maxMainProgress">Maximum progress value.</param>
		/// <param name="message">Progress message.</param>
		void MainInit(int maxMainProgress, string message);
		/// <summary>
		/// Initialize the sub progress.
		/// </summary>
		/// <param name="maxSubProgress">Maximum progress value.</param>
		/// <param name="message">Progress message.</param>
		void SubInit(long maxSubProgress, string message);
		/// <summary>
		/// Execute progress to the main progress bar.
		/// </summary>
		/// <param name="mainProgresse">Progress value.</param>
		/// <param name="message">Progress message.</param>
		void MainProgress(int mainProgresse, string message);
		/// <summary>
		/// Execute progress to the sub progress bar.
		/// </summary>
		/// <param name="subProgress">Progress value.</param>
		/// <param name="message">Progress message.</param>
		void SubProgress(int subProgress, string message);
	}
}

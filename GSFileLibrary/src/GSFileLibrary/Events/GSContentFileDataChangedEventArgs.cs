/*
 * Event data for a content file's DataChanged event, carrying the content file whose state
 * changed.
 */
using System;

namespace GSFileLibrary.Events
{
	public class GSContentFileDataChangedEventArgs : EventArgs
	{
		#region Constructors
		public GSContentFileDataChangedEventArgs(GSContentFile contentFile)
		{
			ContentFile = contentFile;
		}
		#endregion
		
		#region Public Properties
		public GSContentFile ContentFile { get; set; }
		#endregion
	}
}

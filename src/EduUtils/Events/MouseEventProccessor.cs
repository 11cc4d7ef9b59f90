namespace EduUtils.Events
{
	/// <summary>
	/// Settings shared by every mouse event source.
	/// </summary>
	public class MouseEventProccessor
	{
		private static readonly MouseEventProccessor instance = new MouseEventProccessor();

		public static MouseEventProccessor Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// While true, sources also report the pointer entering (OVER) and leaving (EXIT).
		/// </summary>
		public bool captureMouseMouveEvents;
	}
}

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
	/// <summary>
	///     This contains the replication Status of an vessel.
	/// </summary>
	public class VesselReplicationStatus
	{
		/// <summary>
		///     Gets or sets the Label.
		/// </summary>
		public string Label { get; set; }

		/// <summary>
		///     Gets or sets the OverFiveDays showing the list of overfive days replication status.
		/// </summary>
		public int OverFiveDays { get; set; }

		/// <summary>
		///     Gets or sets the OverTwoDays showing the list of overtwo days replication status.
		/// </summary>
		public int OverTwoDays { get; set; }

		/// <summary>
		///     Gets or sets the overOneDay showing the list of one day replication status.
		/// </summary>
		public int OverOneDay { get; set; }
	}
}

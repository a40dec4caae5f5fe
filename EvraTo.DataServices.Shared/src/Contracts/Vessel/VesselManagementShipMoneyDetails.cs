/*
 * Data contract of bank and accounting identifiers for vessel management, with separate company
 * IDs for USD and EUR; every value is a plain string.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
	[DataContract]
	public class VesselManagementShipMoneyDetails
	{
		#region Data Members
		[DataMember]
		public string BankId { get; set; }

		[DataMember]
		public string BankName { get; set; }

		[DataMember]
		public string Segment { get; set; }

		[DataMember]
		public string DistributionAccount { get; set; }

		[DataMember]
		public string CompanyIdUSD { get; set; }

		[DataMember]
		public string CompanyIdEUR { get; set; }
		#endregion
	}
}

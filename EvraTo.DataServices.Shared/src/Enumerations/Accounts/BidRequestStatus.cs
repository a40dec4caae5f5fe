/*
 * Bid request states with explicit values 0 to 9, where each KeyValue ends in the value plus one;
 * for example, Approved is 7 with suffix 00000008.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BidRequestStatus
	{
		[EnumValueData(Name = "New", KeyValue = "GLAS00000001")]
		New = 0,

		[EnumValueData(Name = "In Progress", KeyValue = "GLAS00000002")]
		InProgress = 1,

		[EnumValueData(Name = "Draft", KeyValue = "GLAS00000003")]
		Draft = 2,

		[EnumValueData(Name = "Submitted", KeyValue = "GLAS00000004")]
		Submitted = 3,

		[EnumValueData(Name = "Rejected", KeyValue = "GLAS00000005")]
		Rejected = 4,

		[EnumValueData(Name = "Revision In Progress", KeyValue = "GLAS00000006")]
		RevisionInProgress = 5,

		[EnumValueData(Name = "Draft Revision", KeyValue = "GLAS00000007")]
		DraftRevision = 6,

		/// <summary>
		/// These names also appear in BudgetOptionStatus with other numbers (Approved is 10 there),
		/// so convert between the two by name, not by casting.
		/// </summary>
		[EnumValueData(Name = "Approved", KeyValue = "GLAS00000008")]
		Approved = 7,

		[EnumValueData(Name = "Submission In Queue", KeyValue = "GLAS00000009")]
		SubmissionInQueue = 8,

		[EnumValueData(Name = "Failed Submitting to Salesforce", KeyValue = "GLAS00000010")]
		FailedSubmittingtoSalesforce = 9

	}
}

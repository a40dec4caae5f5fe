/*
 * Budget option states with explicit values 0 to 21, separate from BidRequestStatus although many
 * names match; for example, Approved is 10 here and 7 there, so map between them by name. Pending
 * splits into technical and crew sides, and the revision states repeat that split.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetOptionStatus
	{
		/// <summary>
		/// Up to PostedToFinance (17), each KeyValue is GLAS plus the value plus one; for example,
		/// Completed (4) has suffix 00000005.
		/// </summary>
		[EnumValueData(Name = "New", KeyValue = "GLAS00000001")]
		New = 0,

		[EnumValueData(Name = "Pending", KeyValue = "GLAS00000002")]
		Pending = 1,

		[EnumValueData(Name = "Technical Pending", KeyValue = "GLAS00000003")]
		TechnicalPending = 2,

		[EnumValueData(Name = "Crew Pending", KeyValue = "GLAS00000004")]
		CrewPending = 3,

		[EnumValueData(Name = "Completed", KeyValue = "GLAS00000005")]
		Completed = 4,

		[EnumValueData(Name = "Revision Pending", KeyValue = "GLAS00000006")]
		RevisionPending = 5,

		[EnumValueData(Name = "Technical Revision Pending", KeyValue = "GLAS00000007")]
		TechnicalRevisionPending = 6,

		[EnumValueData(Name = "Crew Revision Pending", KeyValue = "GLAS00000008")]
		CrewRevisionPending = 7,

		[EnumValueData(Name = "Revision Completed", KeyValue = "GLAS00000009")]
		RevisionCompleted = 8,

		[EnumValueData(Name = "Failed Submitting to Salesforce", KeyValue = "GLAS00000010")]
		FailedSubmittingtoSalesforce = 9,

		[EnumValueData(Name = "Approved", KeyValue = "GLAS00000011")]
		Approved = 10,

		[EnumValueData(Name = "Submission In Queue", KeyValue = "GLAS00000012")]
		SubmissionInQueue = 11,

		[EnumValueData(Name = "Submitted", KeyValue = "GLAS00000013")]
		Submitted = 12,

		[EnumValueData(Name = "In Progress", KeyValue = "GLAS00000014")]
		InProgress = 13,

		[EnumValueData(Name = "Rejected", KeyValue = "GLAS00000015")]
		Rejected = 14,

		[EnumValueData(Name = "Locked", KeyValue = "GLAS00000016")]
		Locked = 15,

		[EnumValueData(Name = "Sign-off", KeyValue = "GLAS00000017")]
		Signoff = 16,

		[EnumValueData(Name = "Posted to Finance", KeyValue = "GLAS00000018")]
		PostedToFinance = 17,

		/// <summary>
		/// These three use short text keys instead of the GLAS pattern.
		/// </summary>
		[EnumValueData(Name = "Technical Completed", KeyValue = "TechCom")]
		TechnicalCompleted = 18,

		[EnumValueData(Name = "CrewCompleted", KeyValue = "CrewCom")]
		CrewCompleted = 19,

		[EnumValueData(Name = "Unlocked", KeyValue = "UnLk")]
		Unlocked = 20,

		/// <summary>
		/// The value is 21 but the key suffix is 00000022, so keys cannot be computed from values
		/// here.
		/// </summary>
		[EnumValueData(Name = "Posted To Finance As A Draft", KeyValue = "GLAS00000022")]
		PostedToFinanceAsADraft = 21

	}
}

/*
 * Summarises one memo of an accounting company as a data contract: its id, sender, recipient,
 * reply flag, optional type and title, and date.
 */
using System;
using System.Runtime.Serialization;
namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
	[DataContract]
	public class AccountingCompanyMemoResponse
	{
		[DataMember]
		public string MemoId { get; set; }


		[DataMember]
		public string SentFrom { get; set; }

		[DataMember]
		public string SentTo { get; set; }

		[DataMember]
		public bool ReplyRequired { get; set; }

		[DataMember]
		public string? MemoType { get; set; }

		[DataMember]
		public string? Title { get; set; }

		/// <summary>
		/// MemoDate is a non-nullable DateTime, so it always holds a value.
		/// </summary>
		[DataMember]
		public DateTime MemoDate { get; set; }
	}
}

/*
 * Pairs Debit and Credit with the one-letter KeyValue codes D and C.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum TravelInterfaceDebitCredit
	{
		[EnumValueData(Name = "Debit", KeyValue = "D")]
		Debit,
		[EnumValueData(Name = "Credit", KeyValue = "C")]
		Credit
	}
}

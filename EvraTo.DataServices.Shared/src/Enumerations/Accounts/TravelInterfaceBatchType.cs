/*
 * Each batch type has a Name and a KeyValue, which is SL or PL for the two ledgers and the member
 * name otherwise.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum TravelInterfaceBatchType
	{
		[EnumValueData(Name = "Exceptions", KeyValue = "Exceptions")]
		Exceptions,
		[EnumValueData(Name = "Sales Ledger", KeyValue = "SL")]
		SalesLedger,
		[EnumValueData(Name = "Purchase Ledger", KeyValue = "PL")]
		PurchaseLedger,
		[EnumValueData(Name = "All", KeyValue = "All")]
		All
	}
}

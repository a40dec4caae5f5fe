/*
 * Names the travel interface options, each with a readable Name and a KeyValue string. Members up
 * to PurchaseInvoiceHeaderCOY_ID use dot-separated keys of two or three parts, such as
 * Sales.InvoiceHeader.COY_ID or Travel.DueDate; the later members use plain keys.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum TravelInterfaceOptionsValueType
	{
		/// <summary>
		/// The Purchase, Sales and Recharge header keys share the InvoiceHeader middle part and end
		/// in a field such as COY_ID, CMP_ID or INH_ORIGIN; only Recharge adds INH_SOURCE.
		/// </summary>
		[EnumValueData(Name = "Purchase Invoice Header INH_STATUS", KeyValue = "Purchase.InvoiceHeader.INH_STATUS")]
		PurchaseInvoiceHeaderINH_STATUS,
		[EnumValueData(Name = "Purchase Invoice Header INH_ORIGIN", KeyValue = "Purchase.InvoiceHeader.INH_ORIGIN")]
		PurchaseInvoiceHeaderINH_ORIGIN,
		[EnumValueData(Name = "Sales Invoice Header COY_ID", KeyValue = "Sales.InvoiceHeader.COY_ID")]
		SalesInvoiceHeaderCOY_ID,
		/// <summary>
		/// This key ends in INH_Status with mixed case, while the Purchase and Recharge status keys
		/// end in INH_STATUS; a case-sensitive string comparison treats the two spellings as
		/// different text.
		/// </summary>
		[EnumValueData(Name = "Sales Invoice Header INH_Status", KeyValue = "Sales.InvoiceHeader.INH_Status")]
		SalesInvoiceHeaderINH_Status,
		[EnumValueData(Name = "Sales Invoice Header CMP_ID", KeyValue = "Sales.InvoiceHeader.CMP_ID")]
		SalesInvoiceHeaderCMP_ID,
		[EnumValueData(Name = "Sales Invoice Header INH_ORIGIN", KeyValue = "Sales.InvoiceHeader.INH_ORIGIN")]
		SalesInvoiceHeaderINH_ORIGIN,
		/// <summary>
		/// The three account keys share the form Travel, then Commission, Suspense or Expense, then
		/// Account; TravelHFMValidCheckAuxAccount further down ends the same way.
		/// </summary>
		[EnumValueData(Name = "Travel Commission Account", KeyValue = "Travel.Commission.Account")]
		TravelCommissionAccount,
		[EnumValueData(Name = "Travel Suspense Account", KeyValue = "Travel.Suspense.Account")]
		TravelSuspenseAccount,
		[EnumValueData(Name = "Travel Expense Account", KeyValue = "Travel.Expense.Account")]
		TravelExpenseAccount,
		/// <summary>
		/// From and To come in pairs for invoices and credits, and the keys in each pair differ
		/// only in their last part.
		/// </summary>
		[EnumValueData(Name = "Travel Invoice From", KeyValue = "Travel.Invoice.From")]
		TravelInvoiceFrom,
		[EnumValueData(Name = "Travel Invoice To", KeyValue = "Travel.Invoice.To")]
		TravelInvoiceTo,
		[EnumValueData(Name = "Travel Credit From", KeyValue = "Travel.Credit.From")]
		TravelCreditFrom,
		[EnumValueData(Name = "Travel Credit To", KeyValue = "Travel.Credit.To")]
		TravelCreditTo,
		[EnumValueData(Name = "Recharge Invoice Header COY_ID", KeyValue = "Recharge.InvoiceHeader.COY_ID")]
		RechargeInvoiceHeaderCOY_ID,
		[EnumValueData(Name = "Recharge Invoice Header CMP_ID", KeyValue = "Recharge.InvoiceHeader.CMP_ID")]
		RechargeInvoiceHeaderCMP_ID,
		[EnumValueData(Name = "Recharge Invoice Header INH_STATUS", KeyValue = "Recharge.InvoiceHeader.INH_STATUS")]
		RechargeInvoiceHeaderINH_STATUS,
		[EnumValueData(Name = "Recharge Invoice Header INH_ORIGIN", KeyValue = "Recharge.InvoiceHeader.INH_ORIGIN")]
		RechargeInvoiceHeaderINH_ORIGIN,
		[EnumValueData(Name = "Recharge Invoice Header INH_SOURCE", KeyValue = "Recharge.InvoiceHeader.INH_SOURCE")]
		RechargeInvoiceHeaderINH_SOURCE,
		[EnumValueData(Name = "Travel Due Date", KeyValue = "Travel.DueDate")]
		TravelDueDate,
		/// <summary>
		/// The key spells DefaultACCID in upper case, as VatDefaultAccId's key also does, while the
		/// member names and Names use AccId.
		/// </summary>
		[EnumValueData(Name = "Recharge Default Acc Id", KeyValue = "Recharge.DefaultACCID")]
		RechargeDefaultAccId,
		[EnumValueData(Name = "Travel HFM Valid Check Aux Account", KeyValue = "Travel.HFMValidCheckAux.Account")]
		TravelHFMValidCheckAuxAccount,
		[EnumValueData(Name = "Vat Default Acc Id", KeyValue = "Vat.DefaultACCID")]
		VatDefaultAccId,
		[EnumValueData(Name = "Aux7 Default", KeyValue = "Aux7.Default")]
		Aux7Default,
		/// <summary>
		/// Prefix and value options alternate, each prefix followed by the value option with the
		/// same number, from 1 to 3.
		/// </summary>
		[EnumValueData(Name = "Aux8 Prefix 1", KeyValue = "Aux8.Prefix1")]
		Aux8Prefix1,
		[EnumValueData(Name = "Aux8 Prefix Value 1", KeyValue = "Aux8.PrefixValue1")]
		Aux8PrefixValue1,
		[EnumValueData(Name = "Aux8 Prefix 2", KeyValue = "Aux8.Prefix2")]
		Aux8Prefix2,
		[EnumValueData(Name = "Aux8 Prefix Value 2", KeyValue = "Aux8.PrefixValue2")]
		Aux8PrefixValue2,
		[EnumValueData(Name = "Aux8 Prefix 3", KeyValue = "Aux8.Prefix3")]
		Aux8Prefix3,
		[EnumValueData(Name = "Aux8 Prefix Value 3", KeyValue = "Aux8.PrefixValue3")]
		Aux8PrefixValue3,
		/// <summary>
		/// Its implicit value is 29, after the Aux8 entries, not beside the other Purchase header
		/// options at 0 and 1; inserting a member anywhere above shifts it and every later value.
		/// </summary>
		[EnumValueData(Name = "Purchase Invoice Header COY_ID", KeyValue = "Purchase.InvoiceHeader.COY_ID")]
		PurchaseInvoiceHeaderCOY_ID,
		/// <summary>
		/// From here on each KeyValue is the member name itself, and so is each Name except
		/// PDFFolder's, which is PDF Folder.
		/// </summary>
		[EnumValueData(Name = "PDF Folder", KeyValue = "PDFFolder")]
		PDFFolder,
		[EnumValueData(Name = "Email", KeyValue = "Email")]
		Email,
		[EnumValueData(Name = "AccountSubStringV", KeyValue = "AccountSubStringV")]
		AccountSubStringV,
		[EnumValueData(Name = "AccountSubStringG", KeyValue = "AccountSubStringG")]
		AccountSubStringG,
		[EnumValueData(Name = "RechargeVATAccount", KeyValue = "RechargeVATAccount")]
		RechargeVATAccount,
		[EnumValueData(Name = "InvoiceDetailAccountToCheck1", KeyValue = "InvoiceDetailAccountToCheck1")]
		InvoiceDetailAccountToCheck1,
		[EnumValueData(Name = "InvoiceDetailAccountToCheck2", KeyValue = "InvoiceDetailAccountToCheck2")]
		InvoiceDetailAccountToCheck2,
		[EnumValueData(Name = "SpecialAccountCode1", KeyValue = "SpecialAccountCode1")]
		SpecialAccountCode1,
		[EnumValueData(Name = "SpecialAccountCode2", KeyValue = "SpecialAccountCode2")]
		SpecialAccountCode2,
		[EnumValueData(Name = "HFMC1NA", KeyValue = "HFMC1NA")]
		HFMC1NA,
		[EnumValueData(Name = "InhTravelRefSubstringC", KeyValue = "InhTravelRefSubstringC")]
		InhTravelRefSubstringC,
		[EnumValueData(Name = "InhAptypeE", KeyValue = "InhAptypeE")]
		InhAptypeE,
		[EnumValueData(Name = "InhOriginL", KeyValue = "InhOriginL")]
		InhOriginL,
		[EnumValueData(Name = "VATLineDesc", KeyValue = "VATLineDesc")]
		VATLineDesc,
		[EnumValueData(Name = "SplitAccountCode1", KeyValue = "SplitAccountCode1")]
		SplitAccountCode1,
		[EnumValueData(Name = "SplitAccountCode2", KeyValue = "SplitAccountCode2")]
		SplitAccountCode2,
		/// <summary>
		/// SplitRevenue closes the enum at implicit value 46.
		/// </summary>
		[EnumValueData(Name = "SplitRevenue", KeyValue = "SplitRevenue")]
		SplitRevenue

	}
}

/*
 * Gives each line type a one-letter KeyValue: P and S for the purchase and sales invoices, U for
 * TravelInvoice and T for TravelInvoiceSalesSide.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
  public enum TravelInterfaceLineType
  {
    [EnumValueData(Name = "PurchaseInvoice", KeyValue = "P")]
    PurchaseInvoice,
    [EnumValueData(Name = "SalesInvoice", KeyValue = "S")]
    SalesInvoice,
    [EnumValueData(Name = "TravelInvoice", KeyValue = "U")]
    TravelInvoice,
    [EnumValueData(Name = "TravelInvoiceSalesSide", KeyValue = "T")]
    TravelInvoiceSalesSide
  }
}

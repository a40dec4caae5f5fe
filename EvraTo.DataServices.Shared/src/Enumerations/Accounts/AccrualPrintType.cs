/*
 * Accrual print kinds. The explicit values 3 to 5 continue the implicit 0 to 2, so all six stay
 * distinct.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AccrualPrintType
    {
        InvoiceAccrualPrint,
        ReceivedOrderAccrualPrint,
        NotReceivedOrderAccrualPrint,
        Invoice = 3,
        NotReceived = 4,
        Received = 5,
    }
}

/*
 * Empty contract used as the memo's FromUser member; it holds no data.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselInvoiceHeaderMemoMainTypes
{
    [DataContract]
    public class FromUser
    {
    }
}

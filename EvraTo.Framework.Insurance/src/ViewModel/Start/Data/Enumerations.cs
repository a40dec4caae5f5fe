/*
 * Invoice categories for claims. Each attribute gives a display name and a KeyValue string that
 * matches the member's ordinal: Processed is 0 and Unprocessed is 1.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Data
{
    public static class Enumerations
    {
        public enum ClaimInvoiceCategory
        {
            [EnumValueDataAttribute(Name = "Processed", KeyValue = "0")]
            Processed,

            [EnumValueDataAttribute(Name = "Unprocessed", KeyValue = "1")]
            Unprocessed
        }
    }
}

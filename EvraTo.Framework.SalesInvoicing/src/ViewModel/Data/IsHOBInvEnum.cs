/*
 * Marks whether an invoice is a HOB invoice. Each member's KeyValue equals its member name, and
 * its Name gives the display text.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum IsHOBInvEnum
    {
        [EnumValueData(Name = "Is HOB Invoice", KeyValue = "IsHOBInv")]
        IsHOBInv,
        
        [EnumValueData(Name = "Not HOB Invoice", KeyValue = "NotHOBInv")]
        NotHOBInv,
    }
}

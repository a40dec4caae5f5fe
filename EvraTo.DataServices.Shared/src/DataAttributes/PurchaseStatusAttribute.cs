/*
 * Attribute storing the PurchaseOrderStatus values passed to its params constructor; with no
 * arguments ValidStatusList is an empty array, not null.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class PurchaseStatusAttribute : Attribute
    {
        public PurchaseOrderStatus[] ValidStatusList { get; set; }
        public PurchaseStatusAttribute(params PurchaseOrderStatus[] values)
        {
            ValidStatusList = values;
        }
    }
}

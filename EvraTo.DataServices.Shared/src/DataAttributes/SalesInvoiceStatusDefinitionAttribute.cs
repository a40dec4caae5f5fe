/*
 * Attribute holding two arrays of TemporaryInvoiceHeaderAttribute values, one for inclusion and
 * one for exclusion; both stay null unless set.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class SalesInvoiceStatusDefinitionAttribute : Attribute
    {
        public TemporaryInvoiceHeaderAttribute[] InclusionAttributes { get; set; }
        public TemporaryInvoiceHeaderAttribute[] ExclusionAttributes { get; set; }
    }
}

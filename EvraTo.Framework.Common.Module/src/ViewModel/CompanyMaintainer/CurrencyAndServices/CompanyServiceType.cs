/*
 * Extends CompanyType with one extra string, the company short code.
 */
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public class CompanyServiceType : CompanyType
    {
        public string CompanyShortCode { get; set; }
    }
}

/*
 * Holds one supplier bank entry entirely as strings, including name, account number, beneficiary,
 * SWIFT and sort codes, address parts, currency id and description.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SupplierBankEntityDummy
    {
        public string BadName { get; set; }

        public string BadAccountNo { get; set; }

        public string BadBeneficiary { get; set; }

        public string BadNote { get; set; }

        public string BadSwiftCode { get; set; }

        public string BadSortCode { get; set; }

        public string BadAddress { get; set; }

        public string BadPostCode { get; set; }

        public string BadTown { get; set; }

        public string BadCountry { get; set; }

        public string CurId { get; set; }

        public string BadDesc { get; set; }

        /// <summary>
        /// BadFunc and BadFuncAndCurrDefault are strings as well, not booleans.
        /// </summary>
        public string BadFunc { get; set; }

        public string BadFuncAndCurrDefault { get; set; }

    }
}

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    /// <summary>
    /// Crew enumerations that callers reach with a using static of this class.
    /// </summary>
    public class Enumeration
    {
        public Enumeration() { }

        /// <summary>
        /// The sub type of a bank or payment detail, sent as its SubTypeId. The code does not show
        /// the keys, so none is declared here.
        /// </summary>
        public enum SubTypeCode
        {
            PaymentCard,
            SalaryAccount,
            MICQ,
        }

        /// <summary>
        /// A crew attribute, compared by its key with a saved attribute's id. The code does not show
        /// the keys, so none is declared here.
        /// </summary>
        public enum CrewAttributesType
        {
            ShipMoneyPayDECLINED,
        }

        /// <summary>
        /// A field of a crew screen whose value can come from another source application, compared by
        /// its key with the source's column name. The code does not show the keys, so none is
        /// declared here.
        /// </summary>
        public enum CrewScreenField
        {
            ContactValue,
        }

        /// <summary>
        /// A contract supplier type, compared by its key with a contract supplier's CstId. The code
        /// does not show the keys, so none is declared here.
        /// </summary>
        public enum ContractSuppliersTypes
        {
            Principal,
            PaymentCardProvider,
        }
    }
}

/*
 * Holds an auxiliary code's name and its description as a pair that is fixed once the constructor
 * has run.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    public class AuxiliaryCodeDetail
    {
        public AuxiliaryCodeDetail(string auxiliaryCodeName, string auxiliaryCodeDescription)
        {
            this.AuxiliaryCodeName = auxiliaryCodeName;
            this.AuxiliaryCodeDescription = auxiliaryCodeDescription;
        }
        /// <summary>
        /// Private setters mean only the constructor assigns these values, and any nulls are stored
        /// as given.
        /// </summary>
        public string AuxiliaryCodeName { get; private set; }
        public string AuxiliaryCodeDescription{ get; private set; }
    }
}

/*
 * Plain account record for a ledger listing. Every field, including the balances, is a string, so
 * arithmetic needs parsing first, and setters raise no change notifications.
 */
namespace EvraTo.Framework.Ledger.Model
{
    public partial class LedgerAccount
    {
        private string _account;
        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _budget;
        public string Budget
        {
            get { return _budget; }
            set { _budget = value; }
        }


        private string _aux;
        public string Aux
        {
            get { return _aux; }
            set { _aux = value; }
        }

        /// <summary>
        /// Balances are held as text, so sorting compares characters, not numbers: "10" orders
        /// before "9".
        /// </summary>
        private string _originalBalance;
        public string OriginalBalance
        {
            get { return _originalBalance; }
            set { _originalBalance = value; }
        }

        private string _curr;
        public string Curr
        {
            get { return _curr; }
            set { _curr = value; }
        }


        private string _functionalBalanceUSD;
        public string FunctionalBalanceUSD
        {
            get { return _functionalBalanceUSD; }
            set { _functionalBalanceUSD = value; }
        }

    }
}

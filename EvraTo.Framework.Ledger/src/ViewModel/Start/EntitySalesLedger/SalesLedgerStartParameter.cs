/*
 * Holds a search string for the sales ledger start view, with a plain get and set over a private
 * field.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    public class SalesLedgerStartParameter
    {
        private string _searchString;

        public string SearchString
        {
            get
            {
                return _searchString;
            }
            set
            {
                _searchString = value;
            }
        }
    }
}

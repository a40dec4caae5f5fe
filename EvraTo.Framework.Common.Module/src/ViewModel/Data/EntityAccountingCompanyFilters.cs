/*
 * Holds the search text and the user menu item used to filter accounting companies, as plain
 * readable and writable properties with no change notification.
 */
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class EntityAccountingCompanyFilters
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

        private UserMenuItem _menuItem;
        public UserMenuItem MenuItem
        {
            get
            {
                return _menuItem;
            }
            set
            {
                _menuItem = value;
            }
        }
    }
}

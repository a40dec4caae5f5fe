/*
 * Plain data holder for one client row: a client name, its linked UserMenuItem and a check flag,
 * which DummyMapClientListViewModel wraps for binding.
 */
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyMapClientList
    {
        #region PROPERTIES
        public string ClientName { get; set; }
        public UserMenuItem UserMenuEntity { get; set; }
        public bool IsChecked { get; set; }
        #endregion
    }
}

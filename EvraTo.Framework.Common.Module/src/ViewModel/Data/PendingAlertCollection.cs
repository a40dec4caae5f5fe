/*
 * Collection of port calls with alerts that can notify a listener of the selected item through the
 * OnSelectedAlertChanged delegate.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class PendingAlertCollection : BaseEntityCollection<PortCallwithPortAlertViewModel>
    {
        public PendingAlertCollection(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public Action<PortCallwithPortAlertViewModel> OnSelectedAlertChanged;
        private void RaiseOnSelectedAlertChanged()
        {
            // No notification is sent while nothing is selected.
            if (SelectedItem != null)
            {
                OnSelectedAlertChanged(SelectedItem);
            }
        }
    }
}

/*
 * Collection of account payable group rows. It marks the owner dirty when a selection change
 * leaves at least one row selected; a null or empty selection marks nothing, and the base handler
 * runs in every case.
 */
using System.Linq;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementMaintenance.ViewModel.Start.CompanyMaintainer
{
    public class AccountPayableGroupDetailsCollectionViewModel : SpecialisedObservableCollection<AccountPayableGroupDetailsViewModel>
    {
        public AccountPayableGroupDetailsCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public override void SelectedItemsChanged(ObservableCollection<AccountPayableGroupDetailsViewModel> selectedItems)
        {
            if (selectedItems != null && selectedItems.Any())
            {
                AddIsDirty();
            }
            base.SelectedItemsChanged(selectedItems);
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        #region Filters
        //Permit-payscale related strat
        private void FilterPermitPayscaleItems()
        {
            // The cast to object makes this a plain reference check, so any overloaded == on the
            // collection type is bypassed.
            if (PermitAdjustmentsList != null)
            {
                var unSelectedPayscaleItems = new SpecialisedObservableCollection<PayScaleItemDetailViewModel>(NavigationContext);
                // Capture the items currently flagged as selected before the list is cleared,
                // because Clear would otherwise lose which ones the user picked.
                unSelectedPayscaleItems.AddRange(PermitAdjustmentsList.Where(x => x.IsPayscaleItemSelected));
                PermitAdjustmentsList.Clear();
                //if can load all item from payscale
                if (ShowAllPayScalePermit)
                {
                    //if selected item exist load first
                    if (_selectedPayscaleItems != null && _selectedPayscaleItems.Any())
                    {
                        //load the selected item and unselected item
                        PermitAdjustmentsList.AddRange(_selectedPayscaleItems.OrderByDescending(y => y.IsPayscaleItemSelected).ThenBy(y => y.Name).ToList());
                    }
                    // On the first load, selection marks come from _selectedPayscaleItems. After
                    // that they come from the snapshot taken above, so changes made on screen
                    // survive a toggle.
                    if (_isPayscaleInitialLoad)
                    {
                        if (_selectedPayscaleItems != null && _selectedPayscaleItems.Any())
                        {
                            //fix issue of mis-match IEnumerable type between what currently have in the control and the item we assign, need to map it to the selected items
                            PermitAdjustmentsList.MarkSelectedItems(new ObservableCollection<PayScaleItemDetailViewModel>(_selectedPayscaleItems.Where(x => x.IsPayscaleItemSelected)));
                            PermitAdjustmentsList.TypeCastSelectedItems(_selectedPayscaleItems.Where(x => x.IsPayscaleItemSelected));
                        }
                        // Reset the flag so that later filter calls never reapply the stored
                        // selection over the user's changes.
                        _isPayscaleInitialLoad = false;
                    }
                    else
                    {
                        PermitAdjustmentsList.MarkSelectedItems(unSelectedPayscaleItems);
                    }
                    // Refresh after the list is rebuilt and marked, so the control shows the new
                    // order and marks.
                    PermitAdjustmentsList.Refresh();
                }
                else
                {
                    //if exist Load the selected item only
                    if (unSelectedPayscaleItems.Any())
                    {
                        //Load the selected item
                        PermitAdjustmentsList.AddRange(unSelectedPayscaleItems);
                        //map the items in the control to the selected items
                        PermitAdjustmentsList.MarkSelectedItems(unSelectedPayscaleItems);
                    }
                    PermitAdjustmentsList.Refresh();
                }
            }
        }
        #endregion Filters

        #region Saving Data
        private bool CanSaveAddEditData()
        {
            // A null context counts as nothing to save, so saving is allowed only when there are
            // unsaved changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        #endregion Saving Data

    }

}

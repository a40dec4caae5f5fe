/*
 * Holds the spare suppliers attached to a work order and deletes one after the user confirms. A
 * supplier that has a CadId stays in the list, flagged IsDeleted; any other supplier is removed.
 * In both cases a "RemoveSupplierToken" message is sent and the collection is marked dirty.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AttachSupplier
{
    /// <summary>
    /// Holds Collection of Supplier for a WorkOrder and transient dialogs.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityCollection{EvraTo.Framework.Common.Module.ViewModel.PMSComponent.ComponentSupplierDetailsViewModel}" />
    public class AttachSparesSupplierCollectionViewModel : BaseEntityCollection<ComponentSupplierDetailsViewModel>
    {
        #region Constructor
        public AttachSparesSupplierCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {


        }
        #endregion

        #region Methods

        /// <summary>
        /// The confirmation is handled in a callback, so the returned task is already complete
        /// before the user answers; the deletion acts on SelectedItem.
        /// </summary>
        protected override Task ExecuteDelete(ComponentSupplierDetailsViewModel item)
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected Supplier ?", async confirmDelete =>
            {

                // A null or false answer from the dialog leaves the list unchanged.
                if (confirmDelete.HasValue && confirmDelete.Value)
                {
                    if (SelectedItem != null)
                    {
                        // Suppliers with a CadId stay in the list flagged as deleted; others are
                        // simply removed.
                        if (!string.IsNullOrWhiteSpace(SelectedItem.CadId))
                        {
                            SelectedItem.IsDeleted = true;
                        }
                        else
                        {
                            Remove(SelectedItem);
                        }
                        Messenger.Default.Send(string.Empty, "RemoveSupplierToken");
                        AddIsDirty();
                    }
                }

            });

            return Task.FromResult<CompanySearchResponseViewModel>(null);
        }



        /// <summary>
        /// Deleting requires both an item list and a selected row.
        /// </summary>
        protected override bool CanDelete()
        {
            return Items != null && SelectedItem != null;

        }


        #endregion
    }
}

/*
 * Loads supplier details for the supplier ids handed over at navigation and lets the user pick one
 * to pass back to the screen that opened the dialog. RefreshAsync first copies the parent id and
 * supplier ids from the navigation parameter, then fetches. The fetch reads those fields, so the
 * order matters. Applying a supplier broadcasts it on a messenger token built from the parent id,
 * then closes the dialog. Cleanup releases the supplier collection and the command before the base
 * cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ControlTitles;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.LandingForm;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm
{
    public class SupplierDetailsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Used only to build the messenger token in ApplySupplierDetail, so the reply reaches the
        /// matching opener; it is set by ExtractNavigationParameters.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Ids sent in the request; when this is null or empty, no request is made.
        /// </summary>
        private List<string> _supplierIds;

        #region Bindings

        private SpecialisedObservableCollection<SupplierDetailResponseViewModel> _suppliers;
        public SpecialisedObservableCollection<SupplierDetailResponseViewModel> Suppliers
        {
            get => _suppliers;
            set => Set(() => Suppliers, ref _suppliers, value);
        }

        #endregion

        private RelayCommand<SupplierDetailResponseViewModel> _applyCommand;
        /// <summary>
        /// Created on first access; Cleanup clears the field, so a later access would build a new
        /// command.
        /// </summary>
        public RelayCommand<SupplierDetailResponseViewModel> ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand<SupplierDetailResponseViewModel>(ApplySupplierDetail));

        #region Constructor / Populate

        public SupplierDetailsDialogViewModel() : base("View Supplier Details", "View Supplier Details", (BaseIconViewModel)null)
        {
        }

        #endregion


        public override async Task RefreshAsync(object parameter)
        {
            // This must run before the fetch, which reads _parentId and _supplierIds.
            ExtractNavigationParameters(parameter);
            await GetSupplierDetailsAsync();
        }


        #region Data Functions

        /// <summary>
        /// If the parameter is not a LandingFormNavigationParameter, both fields keep their earlier
        /// values, or stay null on the first refresh.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is LandingFormNavigationParameter lfnp)
            {
                _parentId = lfnp.ParentId;
                _supplierIds = lfnp.SupplierIds;
            }
        }

        private async Task GetSupplierDetailsAsync()
        {
            // With no ids, nothing is fetched and Suppliers keeps whatever it already held, which
            // may be null.
            if (_supplierIds != null && _supplierIds.Any())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                List<SupplierDetailResponse> result = null;

                SupplierDetailRequest request = new SupplierDetailRequest
                {
                    SupplierIds = this._supplierIds
                };

                // A cancelled call leaves result null, so the list below becomes empty; other
                // exceptions propagate once finally has run.
                try
                {
                    result = await VMService.DataService.VesselPMSService.GetSupplierDetailsForLandingItem(request, token);

                }
                catch (OperationCanceledException) { /* Ignore this as we only intend to ignore this sub call cancellation here */ }
                finally
                {
                    // Placed in finally so the AddIsBusy above is always matched, whether the call
                    // completes, is cancelled or throws.
                    RemoveIsBusy();
                }

                // Both a null result (cancelled) and an empty result produce an empty collection
                // rather than null, so the bound list is cleared.
                if (result != null && result.Any())
                {
                    Suppliers = new SpecialisedObservableCollection<SupplierDetailResponseViewModel>(NavigationContext, result.Select(s => new SupplierDetailResponseViewModel(s, NavigationContext)));
                }
                else
                {
                    Suppliers = new SpecialisedObservableCollection<SupplierDetailResponseViewModel>(NavigationContext);
                }
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// The token joins the parent id and a fixed suffix; with parent id "p1" a receiver must
        /// listen on "p1CopySupplierDetails".
        /// </summary>
        private void ApplySupplierDetail(SupplierDetailResponseViewModel selectedSupplier)
        {
            Messenger.Default.Send(selectedSupplier, $"{_parentId}CopySupplierDetails");
            Close();
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// The collection is cleaned up before the reference is dropped, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_suppliers != null)
            {
                _suppliers.Cleanup();
                _suppliers = null;
            }

            _applyCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}

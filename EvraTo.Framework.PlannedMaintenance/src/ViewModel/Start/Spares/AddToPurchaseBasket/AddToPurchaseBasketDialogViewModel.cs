/*
 * Shows spare-part search results in a dialog and saves the ones the user gives a quantity to as a
 * vessel purchase basket. Refresh wraps each incoming SearchSparePartResponse in a row view model.
 * Each row's RequestedQuantityChanged callback re-evaluates the Add command, which is enabled once
 * any row has a quantity. Executing the command builds a SparePurchaseBasketRequest from rows with
 * a positive quantity and calls the vessel service. On success it alerts the user, broadcasts two
 * Messenger tokens so other screens can refresh, and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.AddToPurchaseBasket
{
    /// <summary>
    /// Add To Purchase Basket ViewModel.
    /// </summary>
    public class AddToPurchaseBasketDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Backing field for SparesList; created in the constructor and set to null by Cleanup.
        /// </summary>
        SparesEditableCollectionViewModel _sparesList;

        #endregion

        #region Public Variables

        /// <summary>
        /// Spares Search Collection.
        /// </summary>
        public SparesEditableCollectionViewModel SparesList
        {
            get
            {
                return _sparesList;
            }
            set
            {
                Set(() => SparesList, ref _sparesList, value);
            }
        }

        #endregion

        #region Commands

        RelayCommand _addToPurchaseBasketCommand;
        /// <summary>
        /// Add To Purchase Basket Command.
        /// </summary>
        public RelayCommand AddToPurchaseBasketCommand
        {
            get
            {
                // Created lazily on first access; its enabled state is re-read only when
                // RaiseCommandChanges calls RaiseCanExecuteChanged.
                return _addToPurchaseBasketCommand ?? (_addToPurchaseBasketCommand = new RelayCommand(() => AddToPurchaseBasket(), CanAddToPurchaseBasket));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public AddToPurchaseBasketDialogViewModel()
            : base("Add To Purchase Basket", "Add To Purchase Basket")
        {
            // The collection is built with the NavigationContext first; in design mode it is then
            // replaced by a parameterless instance.
            OnInitialised();

            if (IsInDesignMode)
            {
                SparesList = new SparesEditableCollectionViewModel();
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Refreshes and Initializes the Form.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Rows are appended to the existing SparesList, which is never cleared here, so a
            // second Refresh with another list adds more rows.
            ExtractParameters(parameter);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddToPurchaseBasketCommand != null)
            {
                AddToPurchaseBasketCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the variables and collections on form initialization.
        /// </summary>
        private void OnInitialised()
        {
            SparesList = new SparesEditableCollectionViewModel(NavigationContext);
        }

        /// <summary>
        /// Extracts the parameters passed to the form.
        /// </summary>
        /// <param name="parameter">Parameter data.</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, and a null or empty list adds no rows.
            if (parameter is List<SearchSparePartResponse>)
            {
                List<SearchSparePartResponse> spares = parameter as List<SearchSparePartResponse>;
                if (spares != null && spares.Any())
                {
                    // Hooking RequestedQuantityChanged to RaiseCommandChanges is what lets typing
                    // a quantity enable the Add button.
                    spares.ForEach(spare => SparesList.Add(new SearchSparePartResponseViewModel(spare, NavigationContext) { RequestedQuantityChanged = RaiseCommandChanges, IsAddToPurchaseBasket = true }));
                }
            }
        }

        /// <summary>
        /// Checks whether Add To Purchase Basket is executable or not.
        /// </summary>
        /// <returns>True or False.</returns>
        private bool CanAddToPurchaseBasket()
        {
            // Any row with a quantity, including 0, enables the command, while the request itself
            // keeps only quantities above 0.
            return SparesList != null && SparesList.Any(spare => spare.RequestedQuantity.HasValue);
        }

        /// <summary>
        /// Adds the selected spares to the purchase basket.
        /// </summary>
        private void AddToPurchaseBasket()
        {
            if (SparesList != null)
            { 
                // The task is not awaited, so the command returns at once while the save runs.
                Task task = AddToPurchaseBasketAsync();
            }
        }

        /// <summary>
        /// Saves the spares with a requested quantity to the purchase basket.
        /// </summary>
        private async Task AddToPurchaseBasketAsync()
        {

            if (SparesList == null)
            {
                return;
            }
            AddIsBusy();

            // A lifted comparison on a null quantity is false, so quantities 3, null and 0 give a
            // request with only the first spare.
            List<SearchSparePartResponse> sparesList = SparesList.Where(spare => spare.RequestedQuantity > 0).Select(spare => spare.Entity).ToList();
            // VesselId is the first row's VesId, or its default value when the list is empty.
            var request = new SparePurchaseBasketRequest()
            {
                VesselId = SparesList.Select(x => x.VesId).FirstOrDefault(),
                MlaIdSource = EnumsHelper.GetKeyValue<PurchaseBasketSource>(PurchaseBasketSource.GlobalPartsSearch),
                SpareParts = sparesList
            };

            UpdateResponse<bool> response = null;
            // The previous token is released before a new one is created, so only the latest save
            // holds the current token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled call leaves response null, which skips the success path below.
                response = await VMService.DataService.VesselServiceCoreAPI.SaveSparePurchaseBasket(request, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs even when the call throws, so the busy indicator is always removed.
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Spares added to Purchase Basket successfully.");
                // Listeners registered on these token strings react to the save; the first message
                // carries no payload.
                Messenger.Default.Send<string>(null, "SparesAddedToPurchaseBasketToken");
                Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
                CloseAfterSave();
            }
        }

        #endregion

        #region Dispose Method

        /// <summary>
        /// Overriden Dipose Method.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the child collection before the base class and drops the reference.
            if (SparesList != null)
            {
                SparesList.Cleanup();
                SparesList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

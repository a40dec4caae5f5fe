/*
 * Runs the dialog that loads description rows for a chosen calculation type, lets the user edit
 * their sort order, and saves the order. Refresh fetches the calculation-group lookups into
 * CalculationTypeList. Picking a SelectedCalculationType clears HOBDesOrderList and fills it from
 * GetHOBDescOrder, after blanking zero sort orders and dropping the ad hoc row. SaveOrderCommand
 * is enabled only while the navigation context is dirty. It runs Validate, builds a request from
 * the rows, and on success clears the dirty flag and closes the dialog. Each row gets
 * RaiseCommandChanges as a callback, so editing a row re-evaluates whether Save is enabled.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageDescriptionOrder
{
    #region Using Directives

    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.SalesInvoicing.Model;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Model;





    #endregion Using Directives

    /// <summary>
    /// Determines the View Model for ManageDescriptionOrder Screen.
    /// </summary>
    public class ManageDescriptionOrderDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Holds the lookup whose Identifier is sent as the calculation type, both when loading
        /// rows and when saving.
        /// </summary>
        private Lookup _selectedCalculationType;
        private List<Lookup> _calculationTypeList;
        private RelayCommand _saveOrderCommand;
        private HOBDescDetailCollectionViewModel _hOBDesOrderList;

        #endregion Fields
        #region Public Properties
        public Lookup SelectedCalculationType
        {
            get
            {
                return _selectedCalculationType;
            }
            set
            {
                // Set returns true only when the value actually changes, so choosing the same type
                // again does not reload the rows.
                if (Set(() => SelectedCalculationType, ref _selectedCalculationType, value))
                {
                    OnSelectedCalculationType();
                }
            }
        }
        public List<Lookup> CalculationTypeList
        {
            get
            {
                return _calculationTypeList;
            }
            set
            {
                Set(() => CalculationTypeList, ref _calculationTypeList, value);
            }
        }
        public HOBDescDetailCollectionViewModel HOBDesOrderList
        {
            get
            {
                return _hOBDesOrderList;
            }
            set
            {
                Set(() => HOBDesOrderList, ref _hOBDesOrderList, value);
                // Re-evaluates whether Save is enabled whenever the collection instance is
                // swapped.
                RaiseCommandChanges();
            }
        }
        public RelayCommand SaveOrderCommand
        {
            get
            {
                // Creates the command on first read. RaiseCommandChanges checks the field instead
                // of this property so that it never creates the command just to refresh it.
                return _saveOrderCommand ?? (_saveOrderCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Public Properties

        #region Constructor

        public ManageDescriptionOrderDialogViewModel()
            : base("Manage Decsription Order", "Manage Decsription Order", new ResourceIcon("ScheduleGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Protected Methods

        protected async override void Refresh(object parameter)
        {
            // Releasing the current token before creating a new one gives this lookup fetch its
            // own token. The base refresh runs only after the fetch has finished.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await GetCalculationTypeList(token);
            base.Refresh(parameter);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Gets the Calculation SfnId List from API and Maps it to CalculationTypeList.
        /// </summary>
        /// <param name="token">The CancellationToken to identify specific State for Cancelling Task at any given Time.</param>
        /// <returns>An awaitable task.</returns>
        private async Task GetCalculationTypeList(CancellationToken token)
        {
            // Only the CALCULATIONGROUP lookup code is requested, so the list holds calculation
            // groups only.
            List<FinanceAttributeLookupCode> FnlLookupCode = new List<FinanceAttributeLookupCode> { FinanceAttributeLookupCode.CALCULATIONGROUP };

            AddIsBusy();
            try
            {
                List<FNAttributeLookupCodeDetails> lookups = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new GetFinanceAttributeByLookupCodeRequest() { LookupCodeList = FnlLookupCode }, token);

                if (lookups != null)
                {
                    // Maps each result's FlnId to Identifier and FlnDescription to Description. If
                    // the service returns null, the previous list is kept.
                    CalculationTypeList = lookups.Select(l => new Lookup { Identifier = l.FlnId, Description = l.FlnDescription }).ToList();
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation the method returns quietly. The finally block still removes the
                // busy flag.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs as async void from the SelectedCalculationType setter, so callers do not wait for
        /// it to finish. The old rows are cleaned up and cleared before loading, so rows from the
        /// previous type never stay visible.
        /// </summary>
        private async void OnSelectedCalculationType()
        {
            if (HOBDesOrderList == null)
            {
                HOBDesOrderList = new HOBDescDetailCollectionViewModel(NavigationContext);
            }
            else
            {
                HOBDesOrderList.CleanupItems();
                HOBDesOrderList.ClearList();
            }

            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            List<HOBDescDetail> HOBDesList = null;
            try
            {
                // A null selection or an empty Identifier skips the service call. The list then
                // stays empty.
                if (SelectedCalculationType != null && !string.IsNullOrEmpty(SelectedCalculationType.Identifier))
                {
                    HOBDesList = await VMService.DataService.SSFinanceAPI.GetHOBDescOrder(SelectedCalculationType.Identifier, token);

                    RemoveAdhocFromHobList(HOBDesList);
                }

            }
            catch (OperationCanceledException)
            {
                // A cancelled load returns before any rows are added, which leaves the grid empty.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (HOBDesList != null && HOBDesList.Any())
            {
                // Each row receives RaiseCommandChanges, so any later edit to a row refreshes the
                // Save button's state.
                HOBDesOrderList.AddRange(HOBDesList.Select(x => new HOBDescDetailViewModel(x, NavigationContext, RaiseCommandChanges)));
            }
        }

        private void RemoveAdhocFromHobList(List<HOBDescDetail> hOBDesList)
        {
            if (hOBDesList != null)
            {
                HOBDescDetail adHocModel = null;

                // Every sort order of 0 becomes null, so an unset order shows as blank instead of
                // 0.
                foreach (var item in hOBDesList)
                {
                    if (item.HdoSortOrder == 0)
                    {
                        item.HdoSortOrder = null;
                    }

                    // The comparison is ordinal and case-sensitive. If several rows match, only
                    // the last one found is removed.
                    if (string.Equals(item.AttributeDesc, "AD Hoc Description"))
                    {
                        adHocModel = item;
                    }
                }

                if (adHocModel != null)
                {
                    // The row is removed after the loop because changing a List while enumerating
                    // it with foreach throws InvalidOperationException.
                    hOBDesList.Remove(adHocModel);
                }
            }
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Any failure of Validate returns without calling the service, and Validate has already
        /// shown its own alert.
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                int? result = null;
                HOBDescOrderRequest request = GetHOBDescOrderRequest();
                AddIsBusy();
                try
                {
                    if (request != null)
                    {
                        // The service is called only when a request could be built. Without a
                        // calculation type, result stays null and the failure alert is shown.
                        result = await VMService.DataService.SSFinanceAPI.SaveHOBDescOrder(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A zero or positive result counts as success, for example 0 or 3. A null or
                // negative result shows the failure message and leaves the dialog open and still
                // dirty.
                if (result.HasValue && result >= 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, Messages.ManageDescOrderSuccessfully);
                    // The dirty flag is cleared before closing, so the close is not treated as
                    // leaving unsaved changes.
                    RemoveIsDirty();
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.ManageDescOrderFailed);
                }
            }
        }

        /// <summary>
        /// Sets the value for HOBDescOrderRequest to Save
        /// </summary>
        /// <returns>HOBDescOrderRequest is returned</returns>
        private HOBDescOrderRequest GetHOBDescOrderRequest()
        {
            List<HOBDescOrderDetails> hobDescOrderList = new List<HOBDescOrderDetails>();

            foreach (HOBDescDetailViewModel item in HOBDesOrderList)
            {
                // Copies only the id, description bit value and sort order of each row, in the
                // collection's current order.
                hobDescOrderList.Add(new HOBDescOrderDetails { HdoDescBitVal = item.HdoDescBitVal, HdoId = item.HdoId, HdoSortOrder = item.HdoSortOrder });
            }

            if (hobDescOrderList != null && SelectedCalculationType != null && SelectedCalculationType.Identifier != null)
            {
                // The request carries the selected calculation type's Identifier as FnlCalType.
                return new HOBDescOrderRequest { HOBDescOrderDetails = hobDescOrderList, FnlCalType = SelectedCalculationType.Identifier };
            }

            return null;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Validating the HOBDescDetail collection.
        /// </summary>
        /// <returns>Returns true if validations are valid, else returns false.</returns>
        public override bool Validate()
        {
            bool valResult = true;
            //Below code is added to check whether the sort order entered is valid or not.
            if (HOBDesOrderList != null && HOBDesOrderList.Count > 0)
            {
                // A nullable comparison with null is false, so rows whose sort order is null are
                // not counted as invalid. Only 0 or negative values are counted, and the first one
                // found stops validation with an error.
                int hobDesInvalidCount = HOBDesOrderList.Count(p => p.HdoSortOrder <= 0);
                if (hobDesInvalidCount > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.SortOrderCannotBeZeroOrLessThanZero);
                    return false;
                }

                var hobList = HOBDesOrderList.Select(x => x.HdoSortOrder).ToList();
                // Null orders are dropped before looking for duplicates, so several blank rows are
                // allowed. For example, orders 1, 2, 2 and null give one duplicate group, {2}, and
                // validation fails.
                hobList = hobList.Where(value => value > 0).ToList();
                var duplicateList = hobList.GroupBy(x => x).Where(g => g.Count() > 1).ToList();
                if (duplicateList != null && duplicateList.Any())
                {
                    valResult = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.SortOrderCannotBeDuplicated);
                }
            }

            return valResult;
        }

        /// <summary>
        /// When override provides client-specific command updating when clean or dirty status changes or status is explicitly required to refresh (e.g. during a Refresh)
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Notifies the UI to re-query CanSave, which depends only on the context's IsDirty
            // flag.
            if (_saveOrderCommand != null)
            {
                _saveOrderCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Resetting the Values
        /// </summary>
        public override void Cleanup()
        {
            // Clears and drops the lookup list and cleans up the child collection. Nulling the
            // command makes the next read of SaveOrderCommand create a new one.
            if(_calculationTypeList != null)
            {
                _calculationTypeList.Clear();
                _calculationTypeList = null;
            }
            if (_hOBDesOrderList != null)
            {
                _hOBDesOrderList.Cleanup();
                _hOBDesOrderList = null;
            }
            _saveOrderCommand = null;
            _selectedCalculationType = null;
            base.Cleanup();
        }
        #endregion Public Methods
    }
}

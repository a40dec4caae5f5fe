/*
 * Drives a screen that lists payscale items and filters them by type, code and name. The
 * overridden Refresh builds a new search request with a type filter of -1 and binds that request
 * to a collection view model that loads the rows. Search later rewrites the type filter from the
 * selected lookup and reloads. Type choices are loaded asynchronously from the payroll attribute
 * definitions, with an "All" entry carrying identifier -1 placed first. A messenger subscription
 * lets other code ask for a reload that selects a given item, and Cleanup removes that
 * subscription, the request's change handler and the cached commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayscaleItem
{
    public class PayscaleItemsMaintainerViewModel : BaseNavigationViewModel
    {
        #region Private Property

        /// <summary>
        /// Replaced as a whole on each Refresh, so anything bound to the previous instance no
        /// longer receives updates.
        /// </summary>
        private PayscaleItemsCollectionViewModel _payScaleItemList;
        /// <summary>
        /// Null until InitialiseTypeList gets a non-empty result; Clear and RefreshListById both
        /// check for that.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _typeList;
        private PayScaleItemRequestViewModel _searchRequest;
        private List<MenuItem> _payscaleActions;
        private Lookup _typeSelectedItem;

        #endregion

        #region Public Property

        public PayscaleItemsCollectionViewModel PayScaleItemList
        {
            get { return _payScaleItemList; }
            set { Set(() => PayScaleItemList, ref _payScaleItemList, value); }
        }

        public SpecialisedObservableCollection<Lookup> TypeList
        {
            get { return _typeList; }
            set { Set(() => TypeList, ref _typeList, value); }
        }

        public PayScaleItemRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        public List<MenuItem> PayscaleActions
        {
            // Built on first read and then cached, so the permission check in GetPayscaleActions
            // runs only once for this view model.
            get { return _payscaleActions ?? (_payscaleActions = new List<MenuItem>(GetPayscaleActions())); }
        }

        public Lookup TypeSelectedItem
        {
            get { return _typeSelectedItem; }
            set { Set(() => TypeSelectedItem, ref _typeSelectedItem, value); }
        }

        #endregion

        #region Relay Commands

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddPayScaleItemRecord)); }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData));

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search));

        private RelayCommand _clearCommand;
        /// <summary>
        /// CanClear always returns true, so the Clear button is never disabled.
        /// </summary>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
        #endregion

        #region Constructor

        public PayscaleItemsMaintainerViewModel() : base("Payscale Items", "Payscale Items", new ResourceIcon("PayScaleItemGeometry"))
        {
            // The token string must match the one passed to Unregister in Cleanup, or the
            // messenger keeps this instance registered.
            Messenger.Default.Register<string>(this, "RefreshPayscaleListByPsnIdToken", RefreshListById);

            //Navigation Context
            if (IsInDesignMode)
            {
                // Design mode only: sample rows are created here so a designer can show the grid
                // without calling the data service.
                HookContext(Common.Services.Default.NavigationContext.DesignContext());

                PayScaleItemList = new PayscaleItemsCollectionViewModel(NavigationContext)
                {
                    new PayScaleItemResponseViewModel(new Contracts.Custom.GrossPayroll.PayScaleItemResponse(),NavigationContext) { IsCalculatedPay = true, IsDeduction = false, Code = "<BASIC>", Formula = "(<BASIC>/<PERIOD>)*<OBDAYS>>", Name = "Basic Pay", PaySlipName =  "Basic Pay", IsRateMultiplier = true, PayScaleId = "1" },
                    new PayScaleItemResponseViewModel(new Contracts.Custom.GrossPayroll.PayScaleItemResponse(),NavigationContext) { IsCalculatedPay = true, IsDeduction = true, Code = "<PROVIDENT>", Formula = "(<PROVIDENT>/<PERIOD>)*<OBDAYS>", Name = "Provident Fund", PaySlipName =  "Provident Fund", IsRateMultiplier = true, PayScaleId ="2" },
                    new PayScaleItemResponseViewModel(new Contracts.Custom.GrossPayroll.PayScaleItemResponse(),NavigationContext) { IsCalculatedPay = true, IsDeduction = false, Code = "<LEAVE>", Formula = "(<LEAVE>/<PERIOD>)*<OBDAYS>", Name = "Leave Pay", PaySlipName =  "Leave Pay", IsRateMultiplier = true, PayScaleId = "3" },
                    new PayScaleItemResponseViewModel(new Contracts.Custom.GrossPayroll.PayScaleItemResponse(),NavigationContext) { IsCalculatedPay = true, IsDeduction = false, Code = "<OBDays>", Formula = "", Name = "OBDays", PaySlipName =  "OBDays", IsRateMultiplier = false, PayScaleId = "4" },
                    new PayScaleItemResponseViewModel(new Contracts.Custom.GrossPayroll.PayScaleItemResponse(),NavigationContext) { IsCalculatedPay = false, IsDeduction = true, Code = "<slopchest>", Formula = "", Name = "Slopchest", PaySlipName =  "Slopchest", IsRateMultiplier = false, PayScaleId = "5" },
                    new PayScaleItemResponseViewModel(new Contracts.Custom.GrossPayroll.PayScaleItemResponse(),NavigationContext) { IsCalculatedPay = true, IsDeduction = false, Code = "<KPI Bonus>", Formula = "", Name = "KPI Bonus", PaySlipName =  "KPI Bonus", IsRateMultiplier = false, PayScaleId = "6"}
                };
            }
        }

        #endregion

        #region Private Methods
        private List<MenuItem> GetPayscaleActions()
        {
            var menuList = new List<MenuItem>();

            // The Add entry is included only when the module security key grants permission;
            // otherwise the action list is empty.
            if (VMService.ModuleService.GetSecurityKey("GrossPayroll", "C6B97E65-581F-47BE-BF61-8DA27F77AA82").Permission)
                menuList.Add(new MenuItem() { Command = AddCommand, Label = "Add", Icon = "PlusGeometry", DisplaySize = DisplaySize.All });

            return menuList;
        }

        /// <summary>
        /// Handles the refresh message. Clear resets code and name and selects the first type,
        /// which is "All" once the type list has loaded. The filter is then rebuilt from that item,
        /// so a message arriving after a filtered search reloads with the type filter reset before
        /// the row with the given id is selected.
        /// </summary>
        private void RefreshListById(string payScaleId)
        {
            if (!string.IsNullOrWhiteSpace(payScaleId))
            {
                Clear();

                if (SearchRequest != null && TypeSelectedItem != null)
                {
                    // Convert.ToInt32 needs a numeric Identifier string, such as the "-1" of the
                    // "All" entry.
                    SearchRequest.Entity.PsnType = new List<int?> { Convert.ToInt32(TypeSelectedItem.Identifier) };
                }

                if (PayScaleItemList != null)
                {
                    PayScaleItemList.RefreshAndSetSelectedItemById(payScaleId);
                }
            }
        }

        protected override void Refresh(object parameter)
        {
            // Each refresh discards the earlier filter values and starts with PsnType { -1 }, the
            // same value the "All" lookup gives when searched.
            SearchRequest = new PayScaleItemRequestViewModel(NavigationContext);
            SearchRequest.Entity.PsnType = new List<int?> { -1 };
            // The handler refreshes command availability after each property change on the
            // request; Cleanup detaches it again.
            SearchRequest.PropertyChanged += SearchRequest_PropertyChanged;

            PayScaleItemList = new PayscaleItemsCollectionViewModel(NavigationContext)
            {
                Request = SearchRequest.Entity
            };

            PayScaleItemList.Refresh();
        }

        public override void RaiseCommandChanges()
        {
            SearchCommand?.RaiseCanExecuteChanged();
            ClearCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // Started without awaiting, so the constructor path returns before the lookup call
            // finishes and TypeList fills in later.
            _ = InitialiseTypeList();
        }

        private void SearchRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        private void AddPayScaleItemRecord()
        {
            VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditPayscaleItem(NavigationContext);
        }

        private void Search()
        {
            // With a selection, the existing list is cleared and given one id. For example, "All"
            // gives { -1 } and a lookup with Identifier "3" gives { 3 }. With no selection,
            // PsnType is set to null.
            if (TypeSelectedItem != null)
            {
                // SearchRequest is dereferenced here without a null check, so Search depends on
                // Refresh having created the request first.
                if (SearchRequest.Entity.PsnType == null)
                {
                    SearchRequest.Entity.PsnType = new List<int?>();
                }

                SearchRequest.Entity.PsnType.Clear();
                SearchRequest.Entity.PsnType.Add(Convert.ToInt32(TypeSelectedItem.Identifier));
            }
            else
            {
                SearchRequest.Entity.PsnType = null;
            }


            // The later null check on SearchRequest does not protect the PsnType writes above it.
            if (PayScaleItemList != null && SearchRequest != null)
            {
                PayScaleItemList.Request = SearchRequest.Entity;
                PayScaleItemList.Refresh();
            }
        }

        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Only resets the fields; it does not reload the list. The grid updates after Search or
        /// Refresh is run.
        /// </summary>
        private void Clear()
        {
            if (SearchRequest != null)
            {
                SearchRequest.Code = null;
                SearchRequest.Name = null;

                if (TypeList != null && TypeList.Any())
                {
                    TypeSelectedItem = TypeList.FirstOrDefault();
                }
            }
        }

        private void RefreshData()
        {
            // Refresh reuses the current filter values through Search rather than rebuilding the
            // request the way the overridden Refresh does.
            Search();
        }

        private async Task InitialiseTypeList()
        {
            List<Lookup> result = null;

            // The token is taken before the call so that a cancellation reaches the data service
            // request.
            CancellationToken token = GetCurrentCancellationToken();

            // AddIsBusy and RemoveIsBusy are paired by the finally block, so the busy state is
            // cleared even when the call is cancelled.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.PAYSCALE, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                TypeList = new SpecialisedObservableCollection<Lookup>(result);
                // "All" goes in at index 0, so FirstOrDefault and Clear both pick it by default.
                TypeList.Insert(0, new Lookup() { Identifier = "-1", LongDescription = "All" });
                TypeSelectedItem = TypeList.FirstOrDefault();
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Must use the same token and handler as the Register call in the constructor for the
            // subscription to be removed.
            Messenger.Default.Unregister<string>(this, "RefreshPayscaleListByPsnIdToken", RefreshListById);

            if (PayScaleItemList != null)
            {
                PayScaleItemList.Cleanup();
                PayScaleItemList = null;
            }

            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList = null;
            }

            if (SearchRequest != null)
            {
                // The handler is detached before the request is cleaned up and dropped, so the
                // request no longer refers back to this view model.
                SearchRequest.PropertyChanged -= SearchRequest_PropertyChanged;
                SearchRequest.Cleanup();
                SearchRequest = null;
            }

            if (_payscaleActions != null)
            {
                _payscaleActions.Clear();
                // Setting the cached list to null means a later read of PayscaleActions rebuilds
                // it and runs the permission check again.
                _payscaleActions = null;
            }

            if (_typeSelectedItem != null)
            {
                _typeSelectedItem = null;
            }

            // Nulling the backing fields lets the lazy getters create new commands if the
            // properties are read after cleanup.
            _addCommand = null;
            _refreshCommand = null;
            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }
    }


}

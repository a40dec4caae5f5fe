/*
 * Drives a form for adding or editing one vessel non-trading period. RefreshAsync reads the
 * navigation dictionary and picks add or edit mode from whether a VdiId is present. It then loads
 * the vessel header and the period record in parallel under one busy mark. The loaded or newly
 * built period view model is wired to a port lookup, whose selection is written back as PortId,
 * and to handlers that re-check the save command on every property change and close the screen
 * after a successful save. Cleanup detaches those handlers before releasing the child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    internal class AddEditNonTradingPeriodViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        /// <summary>
        /// Set by ExtractParameters; _parentId is also the Messenger token used to tell the opening
        /// screen that a save succeeded.
        /// </summary>
        private string _parentId;
        private string _vdiId;
        private VesselNonTradingPeriodDetailViewModel _nonTradingPeriod;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// IsEditMode has no setter, so every assignment to this field must be followed by an
        /// explicit RaisePropertyChanged for bindings to update.
        /// </summary>
        private bool _isEditMode;
        private PortLookupControlViewModel _portLookupControl;

        private RelayCommand _saveCommand;

        #region Properties

        public VesselNonTradingPeriodDetailViewModel NonTradingPeriod
        {
            get { return _nonTradingPeriod; }
            set { Set(() => NonTradingPeriod, ref _nonTradingPeriod, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created on first read with CanSave as its guard; RaiseCommandChanges makes bound
            // controls query that guard again.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Outside the designer the constructor leaves every child view model null, and only
        /// RefreshAsync creates them. In design mode it fills the form with sample data for the
        /// designer.
        /// </summary>
        public AddEditNonTradingPeriodViewModel() : base("Add", "Add")
        {
            if (IsInDesignMode)
            {
                var mn = Common.Services.Default.NavigationContext.DesignContext();

                _isEditMode = true;
                RaisePropertyChanged(() => IsEditMode);

                NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(new EvraTo.Contracts.Custom.Vessel.VesselNonTradingPeriodDetail
                {
                    EstimatedStartDate = new DateTime(2020, 6, 1),
                    EstimatedEndDate = new DateTime(2020, 10, 1),
                    MaxPostponementDays = 120,
                    UpdatedBy = "Alex Sample",
                    UpdatedOn = new DateTime(2020, 6, 1)
                }, mn);

                PortLookupControl = new PortLookupControlViewModel(mn, new PortLookupWrapper(), "", null)
                {
                    SelectedItem = new PortLookupWrapper(new DataServices.Shared.Contracts.Common.PortDetail()
                    {
                        PortIdentifier = "PPN",
                        PortName = "Panama",
                        CountryCode = "PAN"
                    })
                };
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Parameters are read before the busy mark and token are set up, so the fetch below sees
        /// this navigation's ids. The previous cancellation token is released and a new one is
        /// created for this refresh. Both loads run at the same time, and the outer busy mark is
        /// removed once both finish or one throws.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                await Task.WhenAll(GetVesselHeaderDetails(), GetNonTradingPeriodDetail(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called from the period's PropertyChanged handler, so every edit makes bound controls
        /// query CanSave again before the base class refreshes its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reads ParentId, VesselId and VdiId from a string-keyed dictionary; a missing key or a
        /// non-string value gives null. Any other parameter type leaves the ids and mode from the
        /// previous call unchanged. Example: VesselId "V1" with VdiId "D7" gives title Edit and
        /// edit mode, while a null or all-whitespace VdiId gives Add.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> navigationParameter)
            {
                _parentId = navigationParameter.ContainsKey("ParentId")
                  ? navigationParameter["ParentId"] as string : null;

                _vesselId = navigationParameter.ContainsKey("VesselId")
                  ? navigationParameter["VesselId"] as string : null;

                _vdiId = navigationParameter.ContainsKey("VdiId")
                  ? navigationParameter["VdiId"] as string : null;

                if (!String.IsNullOrWhiteSpace(_vdiId))
                {
                    Title = "Edit";
                    _isEditMode = true;
                }
                else
                {
                    Title = "Add";
                    _isEditMode = false;
                }

                RaisePropertyChanged(() => IsEditMode);
            }
        }

        /// <summary>
        /// Keeps one header view model across refreshes and only points it at the current vessel id
        /// before reloading it. Its busy mark is nested inside the one RefreshAsync holds.
        /// </summary>
        private async Task GetVesselHeaderDetails()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        /// <summary>
        /// Only a request with both a vessel id and a VdiId reaches the service. Without either id,
        /// or when the token is cancelled, nonTradingPeriodDetail stays null and a new, empty
        /// period is built instead.
        /// </summary>
        private async Task GetNonTradingPeriodDetail(System.Threading.CancellationToken token)
        {
            EvraTo.Contracts.Custom.Vessel.VesselNonTradingPeriodDetail nonTradingPeriodDetail = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_vdiId))
                {
                    nonTradingPeriodDetail = await VMService.DataService.VesselServiceCoreAPI.GetNonTradingPeriodForEdit(
                        new GetNonTradingPeriodForEditRequest()
                        {
                            VesselId = _vesselId,
                            VdiId = _vdiId
                        }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (nonTradingPeriodDetail != null)
            {
                NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(nonTradingPeriodDetail, NavigationContext);
            }
            else
            {
                // The new-record branch copies the vessel id onto the period, because there is no
                // fetched record to supply it.
                NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(NavigationContext, false);
                NonTradingPeriod.VesselId = _vesselId;
                NonTradingPeriod.SetStartMarkDirty();
            }

            // The lookup starts with the stored port only when a record was fetched, built from
            // that record's PortId, PortName and CountryCode; a new record starts with no
            // selection.
            PortLookupWrapper port = nonTradingPeriodDetail != null
                ? new PortLookupWrapper(new DataServices.Shared.Contracts.Common.PortDetail()
                {
                    PortIdentifier = nonTradingPeriodDetail.PortId,
                    PortName = nonTradingPeriodDetail.PortName,
                    CountryCode = nonTradingPeriodDetail.CountryCode
                }) : null;

            // Created after NonTradingPeriod is assigned, so the selection callback always has a
            // period to write PortId to.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, _vesselId, PortLookupControlOnSelectedItemChanged);

            // The handlers attach to the instance this refresh just created; Cleanup removes them
            // from whatever instance the field holds at that time.
            NonTradingPeriod.PropertyChanged += NonTradingPeriod_PropertyChanged;
            NonTradingPeriod.SaveExecuted += NonTradingPeriod_SaveExecuted;
        }

        /// <summary>
        /// A cleared selection, or a wrapper without an entity, sets PortId to null rather than
        /// keeping the previous port.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper selectedItem)
        {
            if (NonTradingPeriod != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    NonTradingPeriod.PortId = selectedItem.Entity.PortIdentifier;
                }
                else
                {
                    NonTradingPeriod.PortId = null;
                }
            }
        }

        void NonTradingPeriod_PropertyChanged(object sender, PropertyChangedEventArgs eventAgrs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only a true result closes the screen. The bool is sent with _parentId as the Messenger
        /// token, so only recipients registered under that token receive it. A false or null
        /// argument keeps the form open.
        /// </summary>
        void NonTradingPeriod_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Messenger.Default.Send<bool>(eventArgs.Data, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Saving is enabled only once a period exists and reports unsaved changes, so the command
        /// stays disabled while loading.
        /// </summary>
        private bool CanSave()
        {
            return NonTradingPeriod != null && NonTradingPeriod.IsDirty;
        }

        /// <summary>
        /// Clears IsDeactivateAndClose so the period saves as a plain update, then starts SaveAsync
        /// without awaiting it. Closing is left to the SaveExecuted handler.
        /// </summary>
        private void Save()
        {
            NonTradingPeriod.IsDeactivateAndClose = false;
            _ = SaveAsync();
        }

        private async Task SaveAsync()
        {
            AddIsBusy();

            try
            {
                await NonTradingPeriod.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handlers are detached before the child's own Cleanup, so no late event reaches this view
        /// model. Fields are cleared directly rather than through the setters, so no
        /// property-change notifications are raised. Dropping _saveCommand lets a later read of
        /// SaveCommand build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_nonTradingPeriod != null)
            {
                _nonTradingPeriod.PropertyChanged -= NonTradingPeriod_PropertyChanged;
                _nonTradingPeriod.SaveExecuted -= NonTradingPeriod_SaveExecuted;
                _nonTradingPeriod.Cleanup();
                _nonTradingPeriod = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Private Methods
    }
}

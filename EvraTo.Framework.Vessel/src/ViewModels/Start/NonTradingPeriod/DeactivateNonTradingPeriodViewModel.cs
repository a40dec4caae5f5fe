/*
 * Drives a screen that closes and deactivates an existing vessel non-trading period. RefreshAsync
 * reads ParentId, VesselId and VdiId from the navigation dictionary. It then loads the vessel
 * header and the period record in parallel under one busy mark, and wires a port lookup whose
 * selection is written back to the period. The Deactivate command is enabled only while the period
 * reports changes. It flags the period for deactivation, validates it, and sends its entity
 * straight to the service rather than through the period's own save. A successful response is
 * broadcast to the parent screen and the screen closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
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
    public class DeactivateNonTradingPeriodViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        /// <summary>
        /// Also used as the Messenger token that tells the opening screen a deactivation succeeded.
        /// </summary>
        private string _parentId;
        private string _vdiId;
        private VesselNonTradingPeriodDetailViewModel _nonTradingPeriod;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private PortLookupControlViewModel _portLookupControl;

        private RelayCommand _deactivateCommand;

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

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }

        public RelayCommand DeactivateCommand
        {
            // Created on first read with CanDeactivate as its guard; RaiseCommandChanges makes
            // bound controls query that guard again.
            get { return _deactivateCommand ?? (_deactivateCommand = new RelayCommand(Deactivate, CanDeactivate)); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The title is fixed and there is no edit-mode flag. In design mode sample data fills the
        /// form for the designer; otherwise the children stay null until RefreshAsync.
        /// </summary>
        public DeactivateNonTradingPeriodViewModel() : base("Close & Deactivate", "Close & Deactivate")
        {
            if (IsInDesignMode)
            {
                var mn = Common.Services.Default.NavigationContext.DesignContext();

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
        /// The previous cancellation token is released and a new one created before the two loads
        /// start, so the fetch uses this refresh's token. The busy mark is removed once both tasks
        /// finish or one throws.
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

        public override void RaiseCommandChanges()
        {
            if (DeactivateCommand != null)
            {
                DeactivateCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// A missing key or a non-string value gives null. A parameter that is not a string-keyed
        /// dictionary leaves the earlier ids in place. The title is never changed here.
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
            }
        }

        /// <summary>
        /// Keeps one header view model across refreshes and points it at the current vessel id
        /// before reloading. Its busy mark is nested inside the one RefreshAsync holds.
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
        /// The service is called only when both ids are non-blank. A missing id or a cancelled
        /// fetch leaves the record null. In that case a new period holding just the vessel id is
        /// built, and the lookup starts with no port.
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
                NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(NavigationContext, false);
                NonTradingPeriod.VesselId = _vesselId;
                NonTradingPeriod.SetStartMarkDirty();
            }

            PortLookupWrapper port = nonTradingPeriodDetail != null
                ? new PortLookupWrapper(new DataServices.Shared.Contracts.Common.PortDetail()
                {
                    PortIdentifier = nonTradingPeriodDetail.PortId,
                    PortName = nonTradingPeriodDetail.PortName,
                    CountryCode = nonTradingPeriodDetail.CountryCode
                }) : null;

            // The callback writes each selection's PortIdentifier to NonTradingPeriod.PortId, or
            // null when the selection is cleared or has no entity.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, _vesselId, PortLookupControlOnSelectedItemChanged);

            // Only PropertyChanged is handled here; success is read from the service response in
            // DeactivateAsync, not from a SaveExecuted event.
            NonTradingPeriod.PropertyChanged += NonTradingPeriod_PropertyChanged;
        }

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
        /// Requires a loaded period whose IsDirty is true; until then the command stays disabled.
        /// </summary>
        private bool CanDeactivate()
        {
            return NonTradingPeriod != null && NonTradingPeriod.IsDirty;
        }

        /// <summary>
        /// The flag is set before Validate is called, and it stays set even when Validate returns
        /// false and no request is sent. The request itself is started without being awaited.
        /// </summary>
        private void Deactivate()
        {
            NonTradingPeriod.IsDeactivateAndClose = true;

            if (NonTradingPeriod.Validate())
            {
                _ = DeactivateAsync();
            }
        }

        /// <summary>
        /// The cancellation token shared with RefreshAsync is released and replaced for this
        /// request. response starts as a new instance, so after a cancelled call it is still
        /// non-null and the outcome rests on its OperationSuccess value.
        /// </summary>
        private async Task DeactivateAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.UpdateResponse<bool> response = new DataServices.Shared.Contracts.UpdateResponse<bool>();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.DeactivateNonTradingPeriod(NonTradingPeriod.Entity, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a successful operation notifies the parent, under the _parentId token, and
            // closes the screen. On failure the screen stays open, with the busy mark already
            // removed by the finally block.
            if (response != null && response.OperationSuccess)
            {
                Messenger.Default.Send<bool>(response.OperationSuccess, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// The change handler is removed before the period's own Cleanup, so no late notification
        /// reaches this view model. Fields are cleared directly and raise no property changes.
        /// Dropping _deactivateCommand lets a later read build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_nonTradingPeriod != null)
            {
                _nonTradingPeriod.PropertyChanged -= NonTradingPeriod_PropertyChanged;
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

            _deactivateCommand = null;

            base.Cleanup();
        }

        #endregion Private Methods
    }
}

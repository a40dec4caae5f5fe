/*
 * A screen model for one vessel's ODS logbook (Annex II) events that serves four modes: sign off,
 * approve, reopen and read-only log view. The flags on the EnvironmentalManagementParameter given
 * to RefreshAsync pick the mode, the title, the status filter and the row handler attached to each
 * row. RefreshAsync sets the date range and then loads the rows, a lock or minimum-open date, the
 * vessel header and the current user in parallel. Row checkbox changes go to SignOffSelected,
 * ApproveSelected or ReopenSelected, which keep the selection in order and refresh counts and
 * command state. Sign off and reopen each take two steps: the command stores a request in a field
 * and navigates away, and a Messenger message keyed on this ID later sends it. Every successful
 * write broadcasts "RefreshEnvBrowsePage" and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;
using Constants = EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.DataServices.Shared.Contracts;
using CommonServiceLocator;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.ComponentModel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class ODSRecordBookActionsNavigationViewModel : BaseNavigationViewModel
    {
        #region Constructor
        /// <summary>
        /// The two strings only hold until RefreshAsync, which sets Title and Description again
        /// from the mode flags.
        /// </summary>
        public ODSRecordBookActionsNavigationViewModel() : base("Log Book Approve - Annex II", "Log Book Approve - Annex II")
        {
            // Every token is built from ID, so only messages addressed to this instance arrive
            // here. CompleteSignOff takes a bool, RefreshList takes a record id on the bare ID,
            // and ReopenList takes a comment. Cleanup unregisters exactly these three pairs, so a
            // token changed here must also change there.
            Messenger.Default.Register<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Register<string>(this, ID, RefreshList);
            Messenger.Default.Register<string>(this, ID + "Reopen", ReopenList);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Tri-state flag. The IsSignOffSelected setter sets it to true while it clears every row,
        /// so SignOffSelected skips its order checks for each row cleared, and the setter sets it
        /// back to null afterwards. Nothing in this class sets it to false.
        /// </summary>
        bool? _isAllSignOffRecordUnselected;
        /// <summary>
        /// Set to true in sign-off or log-view mode by RefreshAsync. This class never sets it back
        /// to false.
        /// </summary>
        private bool _isForLogOrSignOff;
        private bool _isApproverVisible;
        /// <summary>
        /// Exists only while a print export runs. CreateProgess creates it, and CleanupProgess
        /// drops it when the export ends or the indicator reports completion.
        /// </summary>
        ProgressIndicator _progress;
        /// <summary>
        /// Built by Reopen with an empty detail list. ReopenList fills the list when the comment
        /// message arrives and then sends it. Reopen must therefore run before any "Reopen" message
        /// for this ID.
        /// </summary>
        EnvironmentODSLogbookDetailRequest _reopenRequest;
        /// <summary>
        /// Built by SignOff and sent by CompleteSignOff when the "CompleteSignOff" message for this
        /// ID arrives.
        /// </summary>
        EnvironmentODSLogbookDetailRequest _signOffRequest;
        private int _detailCount;
        /// <summary>
        /// Filled by GetLoginUser during RefreshAsync.
        /// </summary>
        EvraTo.DataServices.Shared.Contracts.Common.User _loginBy;
        EnvironmentalManagementParameter _envParameter;
        private bool _isSignOffSelected;
        private bool _isSignOffAllEnable;
        private DateTime? _startDateTime;
        /// <summary>
        /// Backing field for LastSignOffDate, which GetElectronicLogbookLockDate fills.
        /// </summary>
        private DateTime? _lastSignOffDate;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Rows for the current mode. A full fetch replaces the collection, a partial fetch edits
        /// it in place, and Cleanup disposes it.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel> _signOffEvents;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private int _approvalCount;
        private int _readyForApproval;
        private int _openCount;
        #endregion

        #region Properties
        #region Common

        public bool IsForLogOrSignOff
        {
            get
            {
                return _isForLogOrSignOff;
            }
            set
            {
                Set(() => IsForLogOrSignOff, ref _isForLogOrSignOff, value);
            }
        }

        public bool IsApproverVisible
        {
            get
            {
                return _isApproverVisible;
            }
            set
            {
                Set(() => IsApproverVisible, ref _isApproverVisible, value);
            }
        }

        // Returns the progress status
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        /// <summary>
        /// Gets or sets the detail count.
        /// </summary>
        /// <value>
        /// The detail count.
        /// </value>
        public int DetailCount
        {
            get { return _detailCount; }
            set
            {
                Set(() => DetailCount, ref _detailCount, value);
            }
        }

        /// <summary>
        /// Holds the mode flags and the menu item whose Identifier is the vessel id. Most methods
        /// read EnvParameter.MenuItem without a null check, so RefreshAsync must have run with an
        /// EnvironmentalManagementParameter first.
        /// </summary>
        public EnvironmentalManagementParameter EnvParameter
        {
            get
            {
                return _envParameter;
            }
            set
            {
                Set(() => EnvParameter, ref _envParameter, value);
            }
        }

        /// <summary>
        /// Header "select all" checkbox for sign off. The body runs only when Set reports a real
        /// change. SignOffSelected writes _isSignOffSelected directly, so keeping the header in
        /// step with the rows does not re-run this setter and toggle every row.
        /// </summary>
        public bool IsSignOffSelected
        {
            get
            {
                return _isSignOffSelected;
            }
            set
            {
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    bool isSelectAll = _isSignOffSelected;
                    // Unselect path: only visible, non-deleted rows are affected, and they are
                    // cleared newest first with the bulk flag raised. This avoids the "record
                    // selected after current record" rule that SignOffSelected would otherwise
                    // apply to each cleared row.
                    if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted) && !isSelectAll)
                    {
                        _isAllSignOffRecordUnselected = true;
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).OrderByDescending(z => z.StartDate).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    else if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted) && isSelectAll)
                    {
                        // Select path: rows are ticked in list order. Each row checked by
                        // SignOffSelected therefore already has its earlier rows ticked, provided
                        // the list is in start-date order.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    // Reset whichever branch ran, so later single-row clicks go through the normal
                    // order checks again.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }

        /// <summary>
        /// Enables the header checkbox. FetchLogSignOffDetails recomputes it after every load.
        /// </summary>
        public bool IsSignOffAllEnable
        {
            get
            {
                return _isSignOffAllEnable;
            }
            set
            {
                Set(() => IsSignOffAllEnable, ref _isSignOffAllEnable, value);
            }
        }

        /// <summary>
        /// The cut-off date for approval. ApproveSelected sets it to the start of the last
        /// approve-ticked row. The Approve confirmation shows it, and ApproveLogbook sends it as
        /// LogbookSignOffDate.
        /// </summary>
        public DateTime? StartDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                Set(() => StartDateTime, ref _startDateTime, value);
                // RaiseCommandChanges refreshes only SignOffCommand.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Both split views read the same value. Each setter replaces the whole StartDateTime with
        /// the value given and does not merge date and time parts. ApproveSelected raises change
        /// notices for both, because Set here only notifies StartDateTime.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get
            {
                return StartDateTime?.Date;
            }
            set
            {
                this.StartDateTime = value;
            }
        }

        public DateTime? StartOnlyTime
        {
            get
            {
                return StartDateTime;
            }
            set
            {
                this.StartDateTime = value;
            }
        }

        /// <summary>
        /// The date GetElectronicLogbookLockDate returns. When the logbook is not activated, Reopen
        /// and ApproveLogbook send it as InactiveLogbookStartDate.
        /// </summary>
        public DateTime? LastSignOffDate
        {
            get { return _lastSignOffDate; }
            set { Set(() => LastSignOffDate, ref _lastSignOffDate, value); }
        }

        /// <summary>
        /// Print, Clear and Search all depend on the two dates. The backing fields are checked
        /// instead of the properties, so setting a date never creates a command early.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                if (_printCommand != null)
                {
                    _printCommand.RaiseCanExecuteChanged();
                }

                if (_clearCommand != null)
                {
                    _clearCommand.RaiseCanExecuteChanged();
                }

                if (_searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Same command refresh as FromDate, because CanPrint and CanClear read both dates.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                if (_printCommand != null)
                {
                    _printCommand.RaiseCanExecuteChanged();
                }

                if (_clearCommand != null)
                {
                    _clearCommand.RaiseCanExecuteChanged();
                }

                if (_searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Each row gets one handler, chosen by mode in FetchLogSignOffDetails. Log-view rows get
        /// none.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel> SignOffEvents
        {
            get
            {
                return _signOffEvents;
            }
            set
            {
                Set(() => SignOffEvents, ref _signOffEvents, value);
            }
        }

        /// <summary>
        /// Created on first use by GetVesselHeaderDetail and reused on every later refresh.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// ApprovalCount, ReadyForApproval and OpenCount are recomputed from SignOffEvents after
        /// each fetch. ApproveSelected also recomputes the two approval counts.
        /// </summary>
        public int ApprovalCount
        {
            get
            {
                return _approvalCount;
            }
            set
            {
                Set(() => ApprovalCount, ref _approvalCount, value);
            }
        }

        public int ReadyForApproval
        {
            get
            {
                return _readyForApproval;
            }
            set
            {
                Set(() => ReadyForApproval, ref _readyForApproval, value);
            }
        }

        public int OpenCount
        {
            get
            {
                return _openCount;
            }
            set
            {
                Set(() => OpenCount, ref _openCount, value);
            }
        }

        private RelayCommand<EnvironmentODSLogbookResponseViewModel> _navigateToPartViewCommand;

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> NavigateToPartViewCommand
        {
            get
            {
                return _navigateToPartViewCommand ?? (_navigateToPartViewCommand = new RelayCommand<EnvironmentODSLogbookResponseViewModel>(NavigatePart));
            }
        }

        /// <summary>
        /// Opens the row's spare part read-only through the planned maintenance navigation, using
        /// its VivId and PartComponentId.
        /// </summary>
        private void NavigatePart(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext, _envParameter.MenuItem, selectedItem.VivId, selectedItem.PartComponentId, null, isReadOnly: true);
        }

        RelayCommand _signOffCommand;
        /// <summary>
        /// CanSignOff is re-evaluated by RaiseCommandChanges, the StartDateTime setter and
        /// SignOffSelected.
        /// </summary>
        public RelayCommand SignOffCommand
        {
            get
            {
                return _signOffCommand ?? (_signOffCommand = new RelayCommand(SignOff, CanSignOff));
            }
        }

        RelayCommand _reopenCommand;
        /// <summary>
        /// CanReopen is re-evaluated after each row change in ReopenSelected.
        /// </summary>
        public RelayCommand ReopenCommand
        {
            get
            {
                return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));
            }
        }

        RelayCommand _approveCommand;
        /// <summary>
        /// CanApprove is re-evaluated after each row change in ApproveSelected.
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
            }
        }

        RelayCommand _printCommand;
        /// <summary>
        /// CanPrint is re-evaluated by the date setters and at the end of every fetch.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        RelayCommand _searchCommand;
        /// <summary>
        /// Shares CanPrint with printing, so Search is enabled only when both FromDate and ToDate
        /// are set.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanPrint));
            }
        }

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> _editEventCommand;
        /// <summary>
        /// Opens the row in edit mode through NavigateEventView. ViewEventCommand below opens it in
        /// view mode.
        /// </summary>
        public RelayCommand<EnvironmentODSLogbookResponseViewModel> EditEventCommand
        {
            get
            {
                return _editEventCommand ??
                       (_editEventCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(NavigateEditEvent));
            }
        }

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> _viewEventCommand;
        public RelayCommand<EnvironmentODSLogbookResponseViewModel> ViewEventCommand
        {
            get
            {
                return _viewEventCommand ??
                       (_viewEventCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(NavigateViewEvent));
            }
        }


        #endregion
        #endregion

        #region Methods 
        #region Overrides

        /// <summary>
        /// The parameter drives the whole screen. The title takes the first flag that is set, in
        /// the order approve, log view, reopen, sign off, or stays empty if none is set. Only the
        /// title block is guarded against a null parameter; the lines after it read EnvParameter
        /// directly.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            EnvParameter = parameter as EnvironmentalManagementParameter;

            if (EnvParameter != null)
            {
                Title = Description = EnvParameter.IsForApprove ? "Log Book Approve - Annex II" : EnvParameter.IsForLogView ? "Log View - Annex II" : EnvParameter.IsForReopen ? "Log Book Reopen - Annex II" : EnvParameter.IsForSignOff ? "Log Book Sign Off - Annex II" : "";
                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    IsForLogOrSignOff = true;
                }
            }
            // The earlier token is released and a new one created before any load starts, so loads
            // from an earlier refresh do not share this token.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();
            // The range first comes from the parameter. In log view it is then replaced with the
            // range built from the approved lock date. That call is awaited before the fetch
            // below, so the fetch already sees the new range.
            FromDate = EnvParameter.FromDate;
            ToDate = EnvParameter.ToDate;
            if (EnvParameter.IsForLogView)
            {
                await GetElectronicLogbookSignOffDate(token);
            }
            // The four loads run together. Each one adds and removes its own busy mark.
            await Task.WhenAll(FetchLogSignOffDetails(null, token), GetElectronicLogbookLockDate(token), GetVesselHeaderDetail(EnvParameter.MenuItem.Identifier), GetLoginUser(token));
        }

        /// <summary>
        /// Used only in log view. Asks for the lock date of approved Annex II oil-record events
        /// and, if one comes back, shows the month before it. For example, a lock date of 15 Mar
        /// sets the range to 15 Feb – 15 Mar, and 31 Mar gives the last day of February because
        /// AddMonths clamps the day. No vessel id, a cancellation or a null date leaves the
        /// parameter's range in place.
        /// </summary>
        private async Task GetElectronicLogbookSignOffDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentalLogbookDetail request = new EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentalLogbookDetail()
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecord),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2)
                };


                EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // ToDate is set before FromDate, because FromDate is derived from it.
                if (response != null && response.LogbookLockDate != null)
                {
                    ToDate = response.LogbookLockDate;
                    FromDate = ToDate.Value.AddMonths(-1);
                }
            }
        }

        /// <summary>
        /// Only the sign-off command depends on state that this method's callers change. Reading
        /// the property creates the command if it does not exist yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A full reload, because there is no selected id. The task is not awaited, so the click
        /// returns at once.
        /// </summary>
        void SearchEvent()
        {
            var task = FetchLogSignOffDetails(null, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Each setter refreshes the command states, so Clear, Print and Search all turn off once
        /// both dates are null.
        /// </summary>
        void Clear()
        {
            FromDate = null;
            ToDate = null;
        }

        bool CanClear()
        {
            return FromDate != null || ToDate != null;
        }

        /// <summary>
        /// Stores the signed-in user in _loginBy. A cancellation leaves it unchanged.
        /// </summary>
        private async Task GetLoginUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _loginBy = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handler for the "CompleteSignOff" message. The bool it carries is ignored, and it sends
        /// the request SignOff stored.
        /// </summary>
        private void CompleteSignOff(bool obj)
        {
            var task = SignOffAsync(_signOffRequest);
        }

        /// <summary>
        /// Handler for the "Reopen" message, which carries the comment. The comment is copied onto
        /// every reopen-ticked visible row, and each row's entity is added to the request Reopen
        /// built before it is sent.
        /// </summary>
        private void ReopenList(string comment)
        {
            if (CanReopen())
            {
                SignOffEvents.Where(y => y.IsCheckBoxVisible).ToList().ForEach(x =>
               {
                   if (x.IsReopenSelected)
                   {
                       x.ReopenComment = comment;
                       _reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                   }
               });
                var task = ReopenAsync(_reopenRequest);
            }
        }

        /// <summary>
        /// Handler for the message keyed on the bare ID, which carries one record id. The fetch
        /// then refreshes that record instead of the whole list.
        /// </summary>
        private void RefreshList(string selectedId)
        {
            var task = FetchLogSignOffDetails(selectedId, GetCurrentCancellationToken());
        }

        private void NavigateEditEvent(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(false, selectedItem);
            }
        }

        private void NavigateViewEvent(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(true, selectedItem);
            }
        }

        /// <summary>
        /// The parameter always goes out with IsForApprove true and ParentId set to this ID, the
        /// token RefreshList listens on. A null discharge type fills DischargedType with
        /// GasSupplys, but the switch runs only when the row has a type. Only GasSupplys and
        /// GasLanding rows navigate; any other type does nothing.
        /// </summary>
        void NavigateEventView(bool viewMode, EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            EnvironmentalManagementParameter param = new EnvironmentalManagementParameter
            {
                MenuItem = this.EnvParameter.MenuItem,
                VesselId = this.EnvParameter.MenuItem.Identifier,
                WasteDischargeId = selectedItem.RecordId,
                ParentId = ID,
                IsViewMode = viewMode,
                IsForApprove = true,
                IsEditMode = false,
                DischargedType = (DischargeType)(selectedItem.DischargeType == null ? DischargeType.GasSupplys : selectedItem.DischargeType)
            };
            if (selectedItem.DischargeType != null)
            {
                switch (selectedItem.DischargeType)
                {
                    case DischargeType.GasSupplys:
                        this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddODSGasSupplyLog(this.NavigationContext, param);
                        break;
                    // A landing event opens as an edit view, and IsForSearchAndLink follows the
                    // row's CreateEventUsingLandingForm flag.
                    case DischargeType.GasLanding:
                        param.IsForSearchAndLink = selectedItem.CreateEventUsingLandingForm;
                        param.IsEditMode = true;
                        this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, param, Constants.ODSGasLandingLogView);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Fills LastSignOffDate. For an activated logbook it asks for the lock date of Open
        /// events. Otherwise it asks for the earliest open event date, filtering by SignedOff in
        /// approve mode and by Open in reopen or any other mode, since Open is what the initializer
        /// already set. No vessel id, a cancellation or a null date leaves LastSignOffDate
        /// unchanged.
        /// </summary>
        async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentalLogbookDetail request = new EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentalLogbookDetail()
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Open),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecord),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2)
                };

                EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    if(EnvParameter!= null && EnvParameter.IsLogbookActivated)
                    {
                        response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (EnvParameter != null && EnvParameter.IsForApprove)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff);
                        }
                        else if (EnvParameter != null && EnvParameter.IsForReopen)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Open);
                        }
                        response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentMinimumOpenEventDate(request, GetCurrentCancellationToken());
                    }
                    
                   
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (response != null && response.LogbookLockDate != null)
                {
                    LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// VesselId must be set before RefreshDetail so the header loads the vessel for this
        /// refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the rows for the mode. With no selectedId it replaces the whole list. With a
        /// selectedId it reloads just that record and merges it into the current list. The status
        /// filter is Open for sign off and reopen, SignedOff for approve, and Approved for log
        /// view, where the date range is also applied. Deleted records are included only in
        /// sign-off and log-view modes. The counts, the header checkbox state and Print are
        /// recomputed at the end, whichever branch ran.
        /// </summary>
        async Task FetchLogSignOffDetails(string selectedId, CancellationToken token)
        {
            // The dirty flags on this context and on its parent are cleared before the load.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if(NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
            EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentODSLogbookRequest request;
            // A record-only request is used only when the id is already in the list. An unknown id
            // gets the full request, and the response is still filtered by that id below.
            if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null && SignOffEvents.Any(x => x.RecordId == selectedId))
                request = new EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentODSLogbookRequest() { VesselId = _envParameter.MenuItem.Identifier, RecordId = selectedId, LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecord), EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2) };
            else
                request = new EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentODSLogbookRequest() { LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecord), EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2), VesselId = _envParameter.MenuItem.Identifier };
            if(EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }

            if(EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Open);
            }
            else if(EnvParameter.IsForApprove)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff);
            }
            else if(EnvParameter.IsForLogView)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved);
                request.FromDate = FromDate;
                request.ToDate = ToDate;
            }
            List<EnvironmentODSLogbookResponse> response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentODSLogbookReport(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Partial branch. The new rows are those in the response with the selected id, and
            // they get the same mode handler as a full load.
            if (response != null && response.Any() && !string.IsNullOrWhiteSpace(selectedId))
            {
                var signOffEvents = new SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel>(response.Where(y => y.RecordId == selectedId).Select(x => new EnvironmentODSLogbookResponseViewModel(x, NavigationContext)));
                signOffEvents.ToList().ForEach(x =>
                {
                    if (EnvParameter.IsForSignOff)
                    {
                        x.IsSelectionChanged += SignOffSelected;
                    }
                    else if (EnvParameter.IsForApprove)
                    {
                        x.IsApproveChanged += ApproveSelected;
                    }
                    else if (EnvParameter.IsForReopen)
                    {
                        x.IsReopenChanged += ReopenSelected;
                    }
                });

                // The merge runs only when the current list has rows. For example, with A (1 Jan),
                // B (2 Jan) and C (3 Jan) and B refreshed to B', the old B is removed, A and C are
                // appended to [B'], and the list is rebuilt sorted as A, B', C. A and C keep their
                // existing handlers because they are the same objects.
                if (SignOffEvents != null && SignOffEvents.Any() && signOffEvents != null)
                {
                    var removedEvents = SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList();
                    SignOffEvents.RemoveRange(removedEvents);
                    signOffEvents.AddRange(SignOffEvents);

                    // Only the replaced view model is cleaned up. The other items are added back
                    // from signOffEvents and stay in use.
                    removedEvents.ForEach(x => x.Cleanup());
                    SignOffEvents.Clear();
                    SignOffEvents.AddRange(signOffEvents.OrderBy(x => x.StartDate));
                }
            }
            else if (response != null && response.Any() && string.IsNullOrWhiteSpace(selectedId))
            {
                // An empty response in the partial-refresh branch drops only that record, and a
                // cancelled one leaves the list unchanged. In the full branch, the else below
                // replaces it with an empty list, which also disables all the commands that need
                // selected rows.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel>(response.Select(x => new EnvironmentODSLogbookResponseViewModel(x, NavigationContext)));
                SignOffEvents.ToList().ForEach(x =>
                {
                    if (EnvParameter.IsForSignOff)
                    {
                        x.IsSelectionChanged += SignOffSelected;
                    }
                    else if (EnvParameter.IsForApprove)
                    {
                        x.IsApproveChanged += ApproveSelected;
                    }
                    else if (EnvParameter.IsForReopen)
                    {
                        x.IsReopenChanged += ReopenSelected;
                    }
                });
            }
            else if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null)
            {
                if (response != null)
                {
                    SignOffEvents.RemoveRange(SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList());
                }
            }
            else
            {
                // Reached when the response is null or empty and there is either no selectedId or
                // no current list. A cancelled full reload also ends here with an empty list.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel>(NavigationContext);
            }
            // Any row enables the header checkbox, except in sign-off mode, which needs at least
            // one visible, non-deleted row.
            IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any();
            if (EnvParameter.IsForSignOff)
            {
                IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && !y.IsDeleted);
            }
            // Each Any-then-Count pair gives the same number as the Count alone, 0 when nothing
            // matches. For example, 5 visible rows with 2 not SignedOff and 3 SignedOff, of which
            // 1 is approve-ticked, give DetailCount 5, OpenCount 2, ApprovalCount 1 and
            // ReadyForApproval 2.
            DetailCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible);
            OpenCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff)) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff));
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.IsApproveSelected == false) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.IsApproveSelected == false);

            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Keeps the reopen selection as a run that ends at the latest row. Ticking a row ticks it,
        /// any row sharing its StartDate, and every row after the first such match in list order.
        /// Unticking works through the rows newest first and clears the row, its same-date rows and
        /// every earlier row. For example, with R1 (1st), R2 and R3 (both 2nd) and R4 (3rd),
        /// ticking R2 ticks R2 to R4, and unticking R3 clears R1 to R3.
        /// </summary>
        private void ReopenSelected(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                bool isSelected = false;
                if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted))
                {
                    if (selectedItem.IsReopenSelected)
                    {
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).ToList().ForEach(y =>
                        {
                            // && binds tighter than ||, so a row with the same StartDate matches
                            // whatever its tick state is.
                            if (y.IsReopenSelected && y.RecordId == selectedItem.RecordId || y.StartDate == selectedItem.StartDate)
                            {
                                isSelected = true;
                                if (!y.IsReopenSelected && y.StartDate == selectedItem.StartDate && y.RecordId != selectedItem.RecordId)
                                {
                                    y.IsReopenSelected = true;
                                }
                            }
                            else if (isSelected)
                            {
                                y.IsReopenSelected = isSelected;
                            }
                        });
                    }
                    else if (!selectedItem.IsReopenSelected)
                    {
                        bool isUnSelected = false;
                        // Newest first, so the rows reached after the match are the earlier ones,
                        // and those get cleared.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).OrderByDescending(z => z.StartDate).ToList().ForEach(y =>
                        {
                            if (!y.IsReopenSelected && y.RecordId == selectedItem.RecordId || y.StartDate == selectedItem.StartDate)
                            {
                                isUnSelected = true;
                                if (y.IsReopenSelected && y.StartDate == selectedItem.StartDate && y.RecordId != selectedItem.RecordId)
                                {
                                    y.IsReopenSelected = false;
                                }
                            }
                            else if (isUnSelected)
                            {
                                y.IsReopenSelected = false;
                            }
                        });
                    }
                }
                if (ReopenCommand != null)
                {
                    ReopenCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Keeps the approval ticks as a run starting at the earliest row, in list order over
        /// visible, non-deleted rows. A tick is undone with an alert if any earlier row is not
        /// SignedOff or is SignedOff but unticked. An untick is undone with an alert if any later
        /// row is still ticked. For example, with A, B and C all SignedOff, ticking B while A is
        /// unticked is rolled back, and unticking A while B is ticked is rolled back.
        /// </summary>
        private void ApproveSelected(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && !y.IsDeleted))
            {
                bool isSelected = false;
                bool isBetweenUnSelected = false;
                bool isBetweenReopenSelected = false;
                bool isAfterSelected = false;
                SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).ToList().ForEach(x =>
                {
                    // isSelected turns on at the clicked row, so the first check below looks only
                    // at rows before it and the second only at rows from it onward.
                    if (x.RecordId == selectedItem.RecordId)
                    {
                        isSelected = true;
                    }
                    if (!isSelected && !isBetweenUnSelected && !isBetweenReopenSelected && x.IsCheckBoxVisible && selectedItem.IsApproveSelected)
                    {
                        if (!x.IsApproveSelected && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenUnSelected = true;
                        }

                        if (x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenReopenSelected = true;
                        }
                    }
                    if (isSelected && !isAfterSelected && x.IsCheckBoxVisible && x.IsApproveSelected && !selectedItem.IsApproveSelected && x.RecordId != selectedItem.RecordId)
                    {
                        isAfterSelected = true;
                    }
                });

                if ((isBetweenUnSelected || isBetweenReopenSelected) && selectedItem.IsApproveSelected)
                {
                    this.VMService.DialogService.Alert("Cannot approve this record as the previous one is still open.");
                    selectedItem.IsApproveSelected = false;
                }

                if (isAfterSelected && !selectedItem.IsApproveSelected)
                {
                    this.VMService.DialogService.Alert("There is record selected for approve after current record.");
                    selectedItem.IsApproveSelected = true;
                }
            }
            // The cut-off becomes the StartDate of the last ticked row in list order, or null when
            // nothing is ticked. This runs even when selectedItem is null.
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                StartDateTime = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted).LastOrDefault().StartDate;
            }
            else
            {
                StartDateTime = null;
            }
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);
            // Recounted here because ticks change without a fetch. Only the Any checks exclude
            // deleted rows.
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && !x.IsDeleted && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && !x.IsDeleted && !x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) && !x.IsApproveSelected);
            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Deleted rows are not excluded here; only the checkbox state and visibility count.
        /// </summary>
        bool CanSignOff()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Stores the request for CompleteSignOff. LogbookSignOffDate is the StartDate of the last
        /// ticked row in list order, and the details are every ticked visible row. Only the vessel
        /// view moves on, to master verification, with ParentId set to this ID and a cut-off of the
        /// current local time without fractions of a second. Any other view shows an alert instead.
        /// </summary>
        void SignOff()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible))
            {
                _signOffRequest = new EnvironmentODSLogbookDetailRequest();
                _signOffRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.OilRecord;
                _signOffRequest.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2);
                _signOffRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).LastOrDefault().StartDate;
                _signOffRequest.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).Select(y => y.Entity).ToList();
                if (IsVesselView)
                {
                    this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToMasterVerificationNavigationView(this.NavigationContext, new EnvironmentalManagementParameter() { ParentId = ID, CutOffDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second) });
                }
                else
                {
                    this.VMService.DialogService.Alert("Only Master rank can sign off Approved records on vessel.");
                }
            }
        }

        /// <summary>
        /// A cancellation leaves the response null, so nothing after the call runs. On success, the
        /// monthly reports are exported before the confirmation, the browse refresh and the close.
        /// </summary>
        async Task SignOffAsync(EnvironmentODSLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.SignOffEnvironmentalODSLogbook(request, true, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null)
            {
                if(request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // One entry per distinct month, each the first day of that month, in ascending
                    // order. A row without a StartDate maps to default(DateTime). For example, 28
                    // Jan, 3 Feb and 10 Feb give [1 Jan, 1 Feb].
                    List<DateTime> selectedMonths = request.LogbookSignOffDetail.Select(x => x.StartDate.HasValue ? new DateTime(x.StartDate.Value.Year, x.StartDate.Value.Month, 1) : default).Distinct().OrderBy(y => y).ToList();
                    // The lower bound is the earliest StartDate in the whole list, not only in the
                    // signed rows. The upper bound is the latest signed row.
                    await GenerateReportForVerifiedRecords(SignOffEvents.Min(x => x.StartDate).Value, request.LogbookSignOffDetail.Max(x => x.StartDate), selectedMonths);
                }
                this.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} signed off successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OilRecord) + " - " + EnumsHelper.GetDescription(ODSAnnexure.Annex2)));
                Messenger.Default.Send<bool>(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Exports one PDF per month and clamps each month to the given bounds. For example, from
        /// 10 Jan 08:00 to 5 Feb 12:00 over [1 Jan, 1 Feb] gives 10 Jan 08:00–31 Jan 23:59 and 1
        /// Feb 00:00–5 Feb 12:00. The exports run one after another. A cancellation stops the loop
        /// without a message.
        /// </summary>
        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            this.AddIsBusy();
            try
            {
                ReportLight reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ODSLogbookReport), this.GetCurrentCancellationToken());
                if (reportRequest != null && selectedMonths != null && selectedMonths.Any())
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    for (int i = 0; i < selectedMonths.Count; i++)
                    {
                        DateTime monthStartDate = selectedMonths.ElementAt(i);
                        DateTime minDate;
                        // A lifted comparison with a null fromDate is false, so the month start is
                        // used.
                        if (monthStartDate < fromDate)
                        {
                            minDate = fromDate.Value;
                        }
                        else
                        {
                            minDate = monthStartDate;
                        }
                        // The month end is the next month's start minus one minute, so events in
                        // the last minute of a month fall outside the range.
                        DateTime monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        DateTime maxDate;
                        if (monthEndDate < toDate)
                        {
                            maxDate = monthEndDate;
                        }
                        else
                        {
                            maxDate = toDate.Value;
                        }
                        // Parameters are matched by substring of their name. The same report
                        // object is reused, and its values are overwritten for each month before
                        // that month's export.
                        foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                        {
                            if (reportParameter.ParameterName.Contains("@VesselId"))
                            {
                                reportParameter.ValueToSet = new List<object>() { EnvParameter.MenuItem.Identifier };
                            }
                            else if (reportParameter.ParameterName.Contains("@FromDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { minDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@ToDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { maxDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@Status"))
                            {
                                reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved) };
                            }
                            else if (reportParameter.ParameterName.Contains("@RecordId"))
                            {
                                reportParameter.ValueToSet = new List<object>() { null };
                            }
                            else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                            {
                                reportParameter.ValueToSet = new List<object>() { true };
                            }
                        }

                        // FileCreationDate is the first of the month, which tags each export with
                        // its month.
                        await this.VMService.DataService.VesselReporting.ExportVesselReportForMerge(new MergeReportRequest()
                        {
                            ReportRequest = reportRequest,
                            AttributeType = VesselSpecificAttributeType.OilDiscRType,
                            FileCreationDate = new DateTime(monthStartDate.Year, monthStartDate.Month, 1),
                            LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecord),
                            DocumentCategory = DocumentCategory.DailyReports,
                            SubModule = SubModule.EnvironmentalManagement,
                            AnnexureId = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2),
                        }, GetCurrentCancellationToken());
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Deleted rows are not excluded here, although Reopen checks for them.
        /// </summary>
        bool CanReopen()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// The first step of reopening. LogbookSignOffDate is the first reopen-ticked, non-deleted
        /// row in list order, which is the earliest in the run ReopenSelected keeps. The detail
        /// list starts empty, and ReopenList fills it. An inactive logbook also sends
        /// LastSignOffDate. The view opened here uses ParentId, the ID whose "Reopen" token
        /// ReopenList listens on.
        /// </summary>
        void Reopen()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                _reopenRequest = new EnvironmentODSLogbookDetailRequest();
                _reopenRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.OilRecord;
                _reopenRequest.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2);
                _reopenRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.IsDeleted).FirstOrDefault().StartDate;
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentODSLogbookResponse>();
                _reopenRequest.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    _reopenRequest.InactiveLogbookStartDate = LastSignOffDate;
                }

                if (CanReopen())
                {
                    this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(this.NavigationContext, new EnvironmentalManagementParameter() { IsForReopen = true, ParentId = this.ID });
                }
            }
        }

        /// <summary>
        /// The same pattern as SignOffAsync without the report export. Nothing happens after a
        /// cancellation.
        /// </summary>
        async Task ReopenAsync(EnvironmentODSLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.ReopenEnvLogbookODS(request, true, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} reopened successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OilRecord) + " - " + EnumsHelper.GetDescription(ODSAnnexure.Annex2)));
                Messenger.Default.Send<bool>(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        bool CanApprove()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// An activated logbook first asks for confirmation, showing StartDateTime as the new
        /// cut-off. Only an explicit Yes (true) continues; false or null does nothing. An inactive
        /// logbook approves at once.
        /// </summary>
        void Approve()
        {
            if (EnvParameter != null && EnvParameter.IsLogbookActivated)
            {
                this.VMService.DialogService.Confirm(string.Format("Once approved, the cut-off date will be set to {0}.This will prevent entries from being made prior to this date.\nClick Yes to continue.", StartDateTime), (result) =>
                {
                    if (result.HasValue && result.Value == true)
                    {
                        ApproveLogbook();
                    }
                });
            }
            else
            {
                ApproveLogbook();
            }
        }

        /// <summary>
        /// LogbookSignOffDate is StartDateTime as ApproveSelected last set it. The details are the
        /// visible, non-deleted ticked rows. The send is not awaited.
        /// </summary>
        void ApproveLogbook()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                EnvironmentODSLogbookDetailRequest approveRequest = new EnvironmentODSLogbookDetailRequest();
                approveRequest.VesselId = EnvParameter.MenuItem.Identifier;
                approveRequest.LogbookType = EnvironmentalManagerLogbookType.OilRecord;
                approveRequest.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annex2);
                approveRequest.LogbookSignOffDate = StartDateTime;
                approveRequest.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    approveRequest.InactiveLogbookStartDate = LastSignOffDate;
                }
                approveRequest.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted).Select(y => y.Entity).ToList();
                var task = ApproveAsync(approveRequest);
            }
        }

        /// <summary>
        /// The success message adds the line about master review only for an activated logbook.
        /// </summary>
        async Task ApproveAsync(EnvironmentODSLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.ApproveEnvironmentalODSLogbook(request, true, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null)
            {
                // The {0} placeholder is filled with the logbook and annex descriptions joined by
                // " - ".
                this.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} approved successfully." + (EnvParameter != null && EnvParameter.IsLogbookActivated ? " Master will review and sign off these event(s)." : ""), EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OilRecord) + " - " + EnumsHelper.GetDescription(ODSAnnexure.Annex2)));
                Messenger.Default.Send<bool>(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Sign-off version of the ordering rule, without the status test. A tick with an earlier
        /// unticked row is undone, and an untick with a later ticked row is undone, each with an
        /// alert. The checks are skipped while the header checkbox clears all rows. Afterwards the
        /// header shows true when the list has rows and no visible, non-deleted row is unticked. A
        /// list holding only deleted or hidden rows also shows true.
        /// </summary>
        private void SignOffSelected(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && !y.IsDeleted))
            {
                bool isSelected = false;
                bool isBetweenUnSelected = false;
                bool isAfterSelected = false;
                if (_isAllSignOffRecordUnselected != true)
                {
                    SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).ToList().ForEach(x =>
                    {
                        if (x.RecordId == selectedItem.RecordId)
                        {
                            isSelected = true;
                        }
                        if (!isSelected && !isBetweenUnSelected && x.IsCheckBoxVisible && selectedItem.IsEventSelected)
                        {
                            if (!x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                            {
                                isBetweenUnSelected = true;
                            }
                        }
                        if (isSelected && !isAfterSelected && x.IsCheckBoxVisible && !selectedItem.IsEventSelected)
                        {
                            if (x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                            {
                                isAfterSelected = true;
                            }
                        }
                    });
                }

                if (isBetweenUnSelected && selectedItem.IsEventSelected)
                {
                    this.VMService.DialogService.Alert("Cannot sign off this record as the previous one is still open.");
                    selectedItem.IsEventSelected = false;
                }

                if (isAfterSelected && !selectedItem.IsEventSelected)
                {
                    this.VMService.DialogService.Alert("There is record selected for sign off after current record.");
                    selectedItem.IsEventSelected = true;
                }
            }
            if (SignOffEvents != null && SignOffEvents.Any() && !SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted && !x.IsEventSelected))
            {
                // The field is written directly and the change raised by hand, so the
                // IsSignOffSelected setter, which would tick or untick every row, does not run.
                _isSignOffSelected = true;
                RaisePropertyChanged(() => IsSignOffSelected);
            }
            else
            {
                _isSignOffSelected = false;
                RaisePropertyChanged(() => IsSignOffSelected);
            }
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Gates both Print and Search.
        /// </summary>
        bool CanPrint()
        {
            return FromDate != null && ToDate != null;
        }

        void Print()
        {
            var task = PrintLogReportAsync();
        }

        /// <summary>
        /// Exports the Approved, deleted-inclusive report over FromDate to ToDate as a single PDF.
        /// A missing report definition only shows a warning. The progress indicator is created just
        /// before the export and cleaned up in finally, whatever the outcome.
        /// </summary>
        async Task PrintLogReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ODSLogbookReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { EnvParameter.MenuItem.Identifier };
                        }
                        else if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@Status"))
                        {
                            reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved) };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<object>() { true };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates an indicator only if none exists, so a second call does not attach a second
        /// completion handler.
        /// </summary>
        void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Safe to call twice. The finally block and the completion handler may both run it, and
        /// the null check makes the second call do nothing.
        /// </summary>
        void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// The indicator removes itself as soon as it reports completion, before the finally block
        /// runs.
        /// </summary>
        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters the three pairs the constructor registered, then disposes the rows and drops
        /// them before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Unregister<string>(this, ID, RefreshList);
            Messenger.Default.Unregister<string>(this, ID + "Reopen", ReopenList);
            if (SignOffEvents != null)
            {
                SignOffEvents.Cleanup();
                SignOffEvents = null;
            }
            base.Cleanup();
        }
        #endregion
        #endregion

    }
}

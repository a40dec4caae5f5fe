/*
 * View model for the remarks tab of an engine log book screen. It loads the time-slot remarks for
 * a vessel and log date, plus the chief engineer and testing remarks, the reported equipment tests
 * and the linked planned drill campaigns, and saves edits back through the vessel service. Refresh
 * takes the vessel and date from the selected scroll item and calls RefreshData, which runs the
 * loads in a fixed order because later calls need the log book id and the watch date range found
 * by earlier ones. That shared state lives in private fields read by the load, convert and save
 * methods. Messenger registrations link this instance to the update-comment and add-test dialogs
 * until Cleanup unregisters them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    /// <summary>
    /// Tab whose Status is recomputed by SetTabCompletionStatus after each full load, each
    /// time-slot property change and each successful save. The parent callback passed to the
    /// constructor is then invoked.
    /// </summary>
    public class RemarksTabViewModel : TabStatusItemViewModel
    {
        #region Private Members

        /// <summary>
        /// Starts true. ReportedDrillsSelect sets it to false and ReportedDrillsUnSelect sets it
        /// back to true.
        /// </summary>
        private bool _isTestingOfSafetyEquipmentsSelected = true;
        /// <summary>
        /// Start of the watch window, derived in GetLogBookWatchDetails. It stays unchanged when no
        /// watch details come back, and is passed to the comment dialog and to the test and drill
        /// collections.
        /// </summary>
        private DateTime? _fromDate;
        /// <summary>
        /// End of the watch window, derived from the last watch detail the same way the start is
        /// derived from the first.
        /// </summary>
        private DateTime? _toDate;
        /// <summary>
        /// Drill associations from GetLinkedDrillCampaignDetailInVesModuleAssociation, which
        /// replaces the list with an empty one when nothing is returned.
        /// ConvertDrillCampaignHistoryDetails then appends to it or flags entries in place before
        /// Save sends it.
        /// </summary>
        private List<VesModuleAssociationDetail> _drillCampaignHistoryDetails;
        /// <summary>
        /// Log book id for the current vessel and date, set by GetEngineLogbookDetails. When it is
        /// null or blank, both linked-drill lookups are skipped.
        /// </summary>
        private string _engineLogBookTypeId;
        private string _drillHeaderNote;
        private LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel _logBookTimeSlotRemarks;
        private string _chiefEngineersRemarks;
        private string _testingRemarks;
        private string _vesselId;
        private string _vesselName;
        private DateTime _logDate;
        /// <summary>
        /// Compared with each time slot's creator id in RefreshData to decide whether a saved slot
        /// is still editable.
        /// </summary>
        public string LoggedInUserId;
        /// <summary>
        /// Looked up in the super-user key value to decide read-only state and the default chief
        /// engineer display name.
        /// </summary>
        public string LoggedInUserRoleId;
        /// <summary>
        /// Used as the chief engineer display name only when the user is a super user and no name
        /// is stored yet.
        /// </summary>
        public string LoggedInUserDisplayName;
        /// <summary>
        /// Invoked at the end of SetTabCompletionStatus so the parent can re-evaluate its own
        /// commands. Cleanup sets it to null.
        /// </summary>
        private Action _parentRaiseCommandChanges;
        private MapELBDrillCampaignDetailCollectionViewModel _drillCampaignCollection;
        private ELBReportedTestDetailCollectionViewModel _testsCollection;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _chiefEngineerRemarksCommand;
        private RelayCommand _reportedDrillsSelectCommand;
        private RelayCommand _reportedDrillsUnSelectCommand;
        #endregion

        #region Public Properties
        public bool IsTestingOfSafetyEquipmentsSelected
        {
            get { return _isTestingOfSafetyEquipmentsSelected; }
            set
            {
                Set(() => IsTestingOfSafetyEquipmentsSelected, ref _isTestingOfSafetyEquipmentsSelected, value);
            }
        }
        public string DrillHeaderNote
        {
            get { return _drillHeaderNote; }
            set
            {
                Set(() => DrillHeaderNote, ref _drillHeaderNote, value);
            }
        }
        public LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel LogBookTimeSlotRemarks
        {
            get { return _logBookTimeSlotRemarks; }
            set
            {
                Set(() => LogBookTimeSlotRemarks, ref _logBookTimeSlotRemarks, value);
            }
        }

        public string ChiefEngineersRemarks
        {
            get { return _chiefEngineersRemarks; }
            set
            {
                Set(() => ChiefEngineersRemarks, ref _chiefEngineersRemarks, value);
            }
        }

        public string TestingRemarks
        {
            get { return _testingRemarks; }
            set
            {
                Set(() => TestingRemarks, ref _testingRemarks, value);
            }
        }

        public MapELBDrillCampaignDetailCollectionViewModel DrillCampaignCollection
        {
            get { return _drillCampaignCollection; }
            set
            {
                Set(() => DrillCampaignCollection, ref _drillCampaignCollection, value);
            }
        }

        public ELBReportedTestDetailCollectionViewModel TestsCollection
        {
            get { return _testsCollection; }
            set
            {
                Set(() => TestsCollection, ref _testsCollection, value);
            }
        }

        /// <summary>
        /// Gets the Save Command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Built on first access. The RelayCommand queries CanSave, and queries it again
            // whenever RaiseCommandChanges calls RaiseCanExecuteChanged.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Gets the Cancel Command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            // Also built lazily. CanCancel uses the same dirty check as CanSave, so both commands
            // enable and disable together.
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        public RelayCommand ChiefEngineerRemarksCommand
        {
            // Opens the update-comment dialog. The edited text comes back through the messenger,
            // not through a return value.
            get { return _chiefEngineerRemarksCommand ?? (_chiefEngineerRemarksCommand = new RelayCommand(NavigateToChiefEngineerRemarks)); }
        }

        public RelayCommand ReportedDrillsSelectCommand
        {
            get { return _reportedDrillsSelectCommand ?? (_reportedDrillsSelectCommand = new RelayCommand(ReportedDrillsSelect)); }
        }

        public RelayCommand ReportedDrillsUnSelectCommand
        {
            get { return _reportedDrillsUnSelectCommand ?? (_reportedDrillsUnSelectCommand = new RelayCommand(ReportedDrillsUnSelect)); }
        }

        #endregion

        #region Constructor
        public RemarksTabViewModel(INavigationContext navigationContext, string tabTitle, Action parentRaiseCommandChanges)
            : base(navigationContext, tabTitle)
        {
            // Held so that tab status changes here can prompt the parent to refresh its commands.
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
            // The token is ID plus a suffix and matches the ParentId sent in
            // NavigateToChiefEngineerRemarks. The dialog's reply therefore reaches only this
            // instance's UpdateChiefEngineerRemarks.
            Messenger.Default.Register<string>(this, ID + "IsChiefEngineerRemarks", UpdateChiefEngineerRemarks);
            // This token is a fixed string, so every registered instance of this view model
            // receives add-test messages.
            Messenger.Default.Register<object>(this, "ELBAddTestView", NavigateAddTest);
        }

        /// <summary>
        /// Creates the design instance for RemarksTabViewModel.
        /// </summary>
        public RemarksTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "REMARKS")
        {
            // The parameterless constructor builds child view models only in the designer. At run
            // time Initialise is left to the caller.
            if (IsInDesignMode)
            {
                Initialise();
            }
        }
        #endregion

        /// <summary>
        /// Builds the three-level remarks structure: data view model, editable time-slot
        /// collection, then the chief engineer remark. RefreshData is passed as the collection's
        /// reload callback and TimeSlotPropertyChanged as its change hook. RefreshData reads these
        /// objects directly, so this has to run before the first Refresh.
        /// </summary>
        public override void Initialise()
        {
            LogBookTimeSlotRemarks = new LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel(NavigationContext, RaiseCommandChanges);
            LogBookTimeSlotRemarks.TimeSlotRemarks = new Start.EngineLogBook.Remarks.LogBookTimeSlotRemarksEditableCollectionViewModel(NavigationContext, RaiseCommandChanges, RefreshData, TimeSlotPropertyChanged);
            LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks = new EngineLogBookRemarkViewModel(new EngineLogBookRemark(), NavigationContext, RaiseCommandChanges, TimeSlotPropertyChanged);
        }

        #region Overrides
        /// <summary>
        /// Called by the view whenever a refresh is required.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(object parameter)
        {
            // Only a BaseScrollItem<VesselVoyagePreview> with a non-blank VesselId triggers a
            // load. Any other parameter leaves the current vessel, date and data as they are.
            var vesselVoyagePreview = parameter as BaseScrollItem<VesselVoyagePreview>;

            if (vesselVoyagePreview != null && !string.IsNullOrWhiteSpace(vesselVoyagePreview.Entity.VesselId))
            {
                _vesselId = vesselVoyagePreview.Entity.VesselId;
                _logDate = vesselVoyagePreview.Entity.LogDate;
                // The returned task is not awaited, so Refresh returns while the loads are still
                // running.
                RefreshData(_vesselId, _logDate);
            }
        }

        private void ReportedDrillsSelect()
        {
            IsTestingOfSafetyEquipmentsSelected = false;
        }

        private void ReportedDrillsUnSelect()
        {
            IsTestingOfSafetyEquipmentsSelected = true;
        }

        /// <summary>
        /// Pulls the stored chief engineer remark into ChiefEngineersRemarks so the dialog opens
        /// with that text. If any link in the chain is null, whatever ChiefEngineersRemarks held
        /// before is sent.
        /// </summary>
        private void NavigateToChiefEngineerRemarks()
        {
            if (LogBookTimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks != null)
            {
                ChiefEngineersRemarks = LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ChiefEngineerRemarks;
            }
            // ParentId carries this instance's messenger token back to the dialog. FromDate and
            // ToDate may be null if no watch details have been loaded.
            var parameters = new Dictionary<string, object>
                                 {
                                     { "ParentId", ID + "IsChiefEngineerRemarks" },
                                     { "Comment", ChiefEngineersRemarks },
                                     { "FromDate", _fromDate },
                                     { "ToDate", _toDate },
                                     { "VesselId", _vesselId }
                                 };

            base.VMService.ModuleNavigationService.EngineLogBook.NavigateToUpdateCommentView(base.NavigationContext, parameters);
        }

        /// <summary>
        /// Receives the dialog's edited comment and writes it onto the remark view model when that
        /// exists. It then re-evaluates Save and Cancel, since the edit may have dirtied the
        /// navigation context.
        /// </summary>
        private void UpdateChiefEngineerRemarks(string comment)
        {
            if(LogBookTimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks != null)
            {
                LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ChiefEngineerRemarks = comment;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adapter that lets CollectionChanged on the test and drill collections re-evaluate Save
        /// and Cancel.
        /// </summary>
        private void RaiseSaveCommandChanges(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #region Async Load Data Call
        /// <summary>
        /// To GetLinkedDrillCampaignDetails from the cloud
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetLinkedDrillCampaignDetails(CancellationToken cancelToken)
        {
            List<DrillCampaignHistoryDetail> response = null;
            // Busy count goes up here and comes down in finally. A cancelled call leaves response
            // null and nothing is added.
            this.AddIsBusy();

            try
            {
                // With no log book id there is no call, and only the title count refresh below
                // happens.
                if (!string.IsNullOrWhiteSpace(_engineLogBookTypeId))
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetLinkedDrillCampaignDetailToELB(_engineLogBookTypeId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            //To bind selected items in MapDrill Campaign dialog box
            if (response != null && response.Any())
            {
                // Keeps only entries whose GroupId equals the Planned category key. Each new view
                // model is stamped with the current vessel id.
                DrillCampaignCollection.AddRange(response.Where(x => x.GroupId == EnumsHelper.GetKeyValue(DrillCampaignCategory.Planned))
                                                          .Select(x => new DrillCampaignHistoryDetailViewModel(x, base.NavigationContext) { VesselId = _vesselId }));
            }

            // Refresh Drill Title Count
            if (DrillCampaignCollection != null)
            {
                // Runs even when nothing was added, so the title count matches whatever the
                // freshly refreshed collection holds.
                DrillCampaignCollection.UpdateEventCount();
            }
        }

        /// <summary>
        /// To get Engine Log book details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetEngineLogbookDetails(CancellationToken cancelToken)
        {
            EngineLogbookLogDateResponse response = null;
            this.AddIsBusy();

            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetEngineLogbookByLogDate(new EngineLogbookLogDateRequest { VesselId = _vesselId, EngineLogbookDate = _logDate }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Null after a cancellation or an empty response. That switches off both linked-drill
            // lookups for this refresh.
            _engineLogBookTypeId = response?.EngineLogbookId;
        }

        /// <summary>
        /// To get Drill Campaign VesModuleAsociation Details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetLinkedDrillCampaignDetailInVesModuleAssociation(CancellationToken cancelToken)
        {
            List<VesModuleAssociationDetail> response = null;
            this.AddIsBusy();

            try
            {
                // Both ids are required. Without them no call is made and the list below becomes
                // empty.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_engineLogBookTypeId))
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetELBLinkedDrillCampaignDetail(new EngineLogbookLogDateRequest { VesselId = _vesselId, EngineLogbookId = _engineLogBookTypeId }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Every outcome leaves a fresh non-null list, including no ids, cancellation and an
            // empty reply. This keeps ConvertDrillCampaignHistoryDetails from skipping its work on
            // a stale or null list.
            if (response != null && response.Any())
            {
                _drillCampaignHistoryDetails = new List<VesModuleAssociationDetail>();
                _drillCampaignHistoryDetails.AddRange(response);
            }
            else
            {
                _drillCampaignHistoryDetails = new List<VesModuleAssociationDetail>();
            }
        }
        #endregion Load Data Call

        private async Task RefreshData(string vesselId, DateTime logDate)
        {
            // Releases the previous token and creates the one shared by every load in this pass,
            // so a newer refresh takes over the token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // get past timeslot remarks
            await Task.WhenAll(new[]
                                   {
                                       LogBookTimeSlotRemarks.GetEngineLogBookTimeSlotRemarks(vesselId, logDate, cancelToken),
                                       GetVesselHeader(cancelToken),
                                   });
            // The chief engineer remark is editable only when the tab is not read-only and the
            // user's role id is found in the super-user key value.
            LogBookTimeSlotRemarks.TimeSlotRemarks.IsChiefEngineerReadOnly = IsTabReadOnly || !EnumsHelper.GetKeyValue(UserSecurityRole.ExalisSuperUser).Contains(LoggedInUserRoleId);
            // The server may return no chief engineer remark. A blank one is created so the flags
            // below can be set and Save has an object to read.
            if (LogBookTimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks == null)
            {
                LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks = new EngineLogBookRemarkViewModel(new EngineLogBookRemark(), NavigationContext, RaiseCommandChanges, TimeSlotPropertyChanged);
            }
            LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.IsReadOnlyRemarks = IsTabReadOnly;
            // Per-slot read-only rule: read-only if the tab is read-only; or the slot is already
            // saved (has a LogBookId) and the user is neither a super user nor its creator; or the
            // engine room condition equals the Shutdown description. Example: a saved slot created
            // by another user and opened by a non-super user is read-only, while the same slot
            // opened by its creator stays editable unless shut down.
            LogBookTimeSlotRemarks.TimeSlotRemarks.ToList().ForEach(x =>
                                                   {
                                                       var confirmReadOnly = IsTabReadOnly || (!string.IsNullOrWhiteSpace(x.LogBookId) && !EnumsHelper.GetKeyValue(UserSecurityRole.ExalisSuperUser).Contains(LoggedInUserRoleId) && !LoggedInUserId.Equals(x.LogBookCreatedById))
                                                           || (!string.IsNullOrWhiteSpace(x.EngineRoomCondition) && x.EngineRoomCondition.Equals(EnumsHelper.GetDescription(EngineRoomCondition.Shutdown)));
                                                       x.IsReadOnlyRemarks = confirmReadOnly;
                                                       // The handler is attached on each refresh to the
                                                       // slots the collection holds at that point.
                                                       x.OnPropertyChanged += TimeSlotPropertyChanged;
                                                   });
            // Fills the display name only when it is blank: super users get their own name and
            // others get null. The value is set on Entity, then a change is raised on the whole
            // remarks object so bindings re-read it.
            if (LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks != null && string.IsNullOrWhiteSpace(LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ChiefEnggDisplayName))
            {
                LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.Entity.ChiefEnggDisplayName = EnumsHelper.GetKeyValue(UserSecurityRole.ExalisSuperUser).Contains(LoggedInUserRoleId) ? LoggedInUserDisplayName : null;
                RaisePropertyChanged(() => LogBookTimeSlotRemarks);
            }

            this.AddIsBusy();
            try
            {
                // Awaited alone first because the association lookup needs _engineLogBookTypeId.
                // Watch details do not depend on it and run alongside that lookup.
                await GetEngineLogbookDetails(cancelToken);
                await Task.WhenAll(new Task[]
                                       {
                                           GetLogBookWatchDetails(cancelToken),
                                           GetLinkedDrillCampaignDetailInVesModuleAssociation(cancelToken)
                                       });
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Copied only after GetLogBookWatchDetails has set the window, so the collection sees
            // the current dates.
            LogBookTimeSlotRemarks.TimeSlotRemarks.FromDate = _fromDate;
            LogBookTimeSlotRemarks.TimeSlotRemarks.ToDate = _toDate;
            // Rebuilt on each refresh with the current vessel, the name from GetVesselHeader, the
            // log book id and the window. Its changes re-evaluate Save and Cancel.
            TestsCollection = new ELBReportedTestDetailCollectionViewModel(NavigationContext, _vesselId, _vesselName, _engineLogBookTypeId, _fromDate, _toDate, RaiseCommandChanges);
            TestsCollection.CollectionChanged += RaiseSaveCommandChanges;
            TestsCollection.Refresh();
            // The drill collection is recreated for the Planned category.
            // RaiseExternalCommandChnages lets it re-evaluate Save and Cancel from inside.
            DrillCampaignCollection = new MapELBDrillCampaignDetailCollectionViewModel(NavigationContext, _vesselId, _fromDate, _toDate, EnumsHelper.GetKeyValue(DrillCampaignCategory.Planned));
            DrillCampaignCollection.CollectionChanged += RaiseSaveCommandChanges;
            DrillCampaignCollection.RaiseExternalCommandChnages = RaiseCommandChanges;
            DrillCampaignCollection.Refresh();

            // Get Linked Drill Campaign
            if (!string.IsNullOrWhiteSpace(_engineLogBookTypeId))
            {
                this.AddIsBusy();
                try
                {
                    await GetLinkedDrillCampaignDetails(cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // update tab status
            SetTabCompletionStatus();
        }

        /// <summary>
        /// Change hook given to the remark view models, so any edit recomputes the slot and tab
        /// status.
        /// </summary>
        private void TimeSlotPropertyChanged()
        {
            SetTabCompletionStatus();
        }
        /// <summary>
        /// Validates the view model.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Stays true when there are no time slots.
            bool returnValue = true;

            if (LogBookTimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks.Any())
            {
                // Only saved slots (non-blank LogBookId) are checked. Each must pass its own
                // Validate and have Status Completed, which SetTabCompletionStatus assigns only
                // when its remarks are not blank HTML. Example: two saved slots, one of them
                // InProgress, gives false.
                returnValue = LogBookTimeSlotRemarks.TimeSlotRemarks.Where(y => !string.IsNullOrWhiteSpace(y.LogBookId)).All(x => x.Validate() && (!string.IsNullOrWhiteSpace(x.LogBookId) && x.Status == CompletionStatus.Completed));
            }

            return base.Validate() && returnValue;
        }

        /// <summary>
        /// Save data
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                var engineLogBookRemarksToSave = new List<EngineLogBookMain>();
                var listRemarks = new List<ElbLogBookRemark>();
                List<ELBReportedTestDetailResponse> testDetails = new List<ELBReportedTestDetailResponse>();
                // With no time-slot collection, nothing is built or sent at all, drills and tests
                // included.
                if (LogBookTimeSlotRemarks.TimeSlotRemarks != null)
                {
                    // Slots with null Remarks are left out. Each remaining slot becomes its own
                    // EngineLogBookMain entry with a one-element remark list.
                    foreach (var item in LogBookTimeSlotRemarks.TimeSlotRemarks.Where(x => x.Remarks != null))
                    {
                        listRemarks.Add(new ElbLogBookRemark
                        {
                            LogBookRemarksId = item.LogBookRemarkId,
                            Remarks = item.Remarks,
                        });
                        engineLogBookRemarksToSave.Add(new EngineLogBookMain
                        {
                            LogId = item.LogBookId,
                            LogDate = item.LogDate,
                            VesselId = _vesselId,
                            TimeSlotId = item.TimeSlotId,
                            ElbLogBookRemarks = listRemarks,
                        });
                        // A new list is made after each add so that entries do not share one
                        // remark list.
                        listRemarks = new List<ElbLogBookRemark>();
                    }
                    // Copies the tests into testDetails, and the line after applies drill
                    // selections to _drillCampaignHistoryDetails. Both must happen before the
                    // entries below, which attach them.
                    ConvertTestCollection(TestsCollection, ref testDetails);
                    ConvertDrillCampaignHistoryDetails(DrillCampaignCollection, ref _drillCampaignHistoryDetails, EnumsHelper.GetKeyValue(VesselModuleAssociationType.Drill));

                    // Linked drills and tests ride on the chief engineer entry when that remark is
                    // dirty. Otherwise they get a separate entry keyed by the loaded log book id,
                    // and if there are none, no extra entry is added.
                    if (LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks != null && LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.IsDirty)
                    {
                        listRemarks = new List<ElbLogBookRemark>();
                        listRemarks.Add(new ElbLogBookRemark
                        {
                            ChiefEngineerRemarks = LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ChiefEngineerRemarks,
                            TestingRemarks = LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.TestingRemarks,
                            LogBookRemarksId = LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.LogBookRemarkId
                        });
                        engineLogBookRemarksToSave.Add(new EngineLogBookMain
                        {
                            LogId = LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.LogBookId,
                            LogDate = LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.LogDate == null ? _logDate : LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.LogDate,
                            VesselId = _vesselId,
                            ElbLogBookRemarks = listRemarks,
                            LinkedDrillDetail = (_drillCampaignHistoryDetails != null && _drillCampaignHistoryDetails.Any()) ? _drillCampaignHistoryDetails : null,
                            ReportedTestDetail = (testDetails != null && testDetails.Any()) ? testDetails : null

                        });
                    }
                    else if((_drillCampaignHistoryDetails != null && _drillCampaignHistoryDetails.Any())
                           || (testDetails != null && testDetails.Any()))
                    {
                        engineLogBookRemarksToSave.Add(new EngineLogBookMain
                        {
                            LogId = _engineLogBookTypeId,
                            VesselId = _vesselId,
                            LogDate = _logDate,
                            LinkedDrillDetail = (_drillCampaignHistoryDetails != null && _drillCampaignHistoryDetails.Any()) ? _drillCampaignHistoryDetails : null,
                            ReportedTestDetail = (testDetails != null && testDetails.Any()) ? testDetails : null
                        });
                    }
                    UpdateResponse<List<EngineLogBookMain>> engineLogBookSavedData = null;

                    // Releases the token of any running load and creates a new one for the save.
                    this.ReleaseCurrentCancelationToken();
                    this.AddIsBusy();
                    try
                    {
                        engineLogBookSavedData = await VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBook(engineLogBookRemarksToSave, this.CreateCurrentCancelationToken());

                    }
                    catch (OperationCanceledException) { }

                    // New DataService will return null reference when operation is canceled.
                    if (engineLogBookSavedData != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Message, "Remarks saved successfully.");
                        // Reset clears dirty flags and starts a reload. SetTabCompletionStatus
                        // then runs at once, before that reload has finished.
                        ResetRemarksTab();
                        SetTabCompletionStatus();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Remarks save failed.");
                    }
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Shared by Cancel and a successful Save. It clears dirty flags on slots, the chief
        /// remark, drill items and the navigation contexts, which disables Save and Cancel. It then
        /// rebuilds the time-slot collection and reloads from the server.
        /// </summary>
        private void ResetRemarksTab()
        {
            if (LogBookTimeSlotRemarks.TimeSlotRemarks != null)
            {
                foreach (var item in LogBookTimeSlotRemarks.TimeSlotRemarks.Where(x => x.IsDirty))
                {
                    item.ClearIsDirty();
                }
                if (LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks != null)
                {
                    LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ClearIsDirty();
                }
            }
            if (DrillCampaignCollection != null && DrillCampaignCollection.Any())
            {
                foreach (var item in DrillCampaignCollection.Where(x => x.IsDirty))
                {
                    item.ClearIsDirty();
                }
            }
            // The parent context is cleared before this one whenever both are dirty.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                if (NavigationContext.ParentNavigationContext != null && NavigationContext.ParentNavigationContext.IsDirty)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                NavigationContext.ClearIsDirty();
            }
            if (LogBookTimeSlotRemarks.TimeSlotRemarks != null)
            {
                // The old collection is cleaned up before being replaced. The new one is wired
                // like Initialise, so the reload below has a chief engineer remark to fill in.
                LogBookTimeSlotRemarks.TimeSlotRemarks.Cleanup();
                LogBookTimeSlotRemarks.TimeSlotRemarks = null;
                LogBookTimeSlotRemarks.TimeSlotRemarks = new LogBookTimeSlotRemarksEditableCollectionViewModel(NavigationContext, RaiseCommandChanges, RefreshData, TimeSlotPropertyChanged);
                LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks = new EngineLogBookRemarkViewModel(new EngineLogBookRemark(), NavigationContext, RaiseCommandChanges, TimeSlotPropertyChanged);
            }
            // The reload task is not awaited. RaiseCommandChanges runs immediately with the dirty
            // flags already cleared.
            var result = RefreshData(_vesselId, _logDate);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks can Save
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save is possible only while the navigation context is dirty. Edits reach that flag
            // through the child view models.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Cancel the edit.
        /// </summary>
        private void Cancel()
        {
            // Discards edits by resetting and reloading from the server. No local copy is
            // restored.
            ResetRemarksTab();
        }

        /// <summary>
        /// Checks can cancel
        /// </summary>
        /// <returns></returns>
        private bool CanCancel()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
            if (CancelCommand != null) { CancelCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Slot rule: saved with non-blank remarks gives Completed, saved with blank remarks gives
        /// InProgress, and unsaved gives NotStarted. The tab is NotStarted unless some slot is
        /// saved or the chief or testing remark has text. It is then InProgress if any slot is not
        /// Completed or the chief remark is blank, and Completed otherwise.
        /// </summary>
        private void SetTabCompletionStatus()
        {
            LogBookTimeSlotRemarks.TimeSlotRemarks.ToList().ForEach(x => x.Status =
                    (!string.IsNullOrWhiteSpace(x.LogBookId) && !Common.Module.Model.SharedFunctions.CheckHTMLTextBlank(x.Remarks)) ? CompletionStatus.Completed : ((!string.IsNullOrWhiteSpace(x.LogBookId) && Common.Module.Model.SharedFunctions.CheckHTMLTextBlank(x.Remarks)) ? CompletionStatus.InProgress : CompletionStatus.NotStarted));
            var IsRemarksTabInProgress = false;
            // Reads ChiefEngineerTestingRemarks with no null check. Initialise, RefreshData and
            // ResetRemarksTab always create it. Example: all slots saved with text and only a
            // testing remark filled gives InProgress, because the chief remark is blank.
            IsRemarksTabInProgress = ((LogBookTimeSlotRemarks.TimeSlotRemarks.Any(x => !string.IsNullOrWhiteSpace(x.LogBookId)) || !string.IsNullOrWhiteSpace(LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ChiefEngineerRemarks)) || !string.IsNullOrWhiteSpace(LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.TestingRemarks));
            if (IsRemarksTabInProgress)
            {
                Status = (LogBookTimeSlotRemarks.TimeSlotRemarks.Any(x => x.Status == CompletionStatus.InProgress || x.Status == CompletionStatus.NotStarted))
                        || (LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks != null && string.IsNullOrWhiteSpace(LogBookTimeSlotRemarks.TimeSlotRemarks.ChiefEngineerTestingRemarks.ChiefEngineerRemarks))
                        ? CompletionStatus.InProgress : CompletionStatus.Completed;
            }
            else
            {
                Status = CompletionStatus.NotStarted;
            }
            if (_parentRaiseCommandChanges != null)
            {
                _parentRaiseCommandChanges();
            }
        }

        /// <summary>
        /// Derives the watch window from the first and last watch details and writes the drill
        /// header note. When nothing comes back, the dates and note keep their earlier values.
        /// </summary>
        private async Task GetLogBookWatchDetails(CancellationToken cancelToken)
        {
            List<LogBookWatchDetail> logBookWatch = null;
            this.AddIsBusy();
            try
            {
                logBookWatch = await VMService.DataService.VesselServiceCoreAPI.GetLogBookWatchDetail(new EngineLogDetailsRequest { VesselId = _vesselId, LogDate = _logDate }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (logBookWatch != null && logBookWatch.Any())
            {
                // Start hour is the text before the first '-' in the first description, cut at
                // ':'. Example: "00:00-04:00" on log date D gives D plus 0 hours. Only whole hours
                // are used; minutes are dropped.
                var strFromDate = logBookWatch.Select(x => x.TimeSlotDescription).FirstOrDefault();
                string[] timeSlotFromDate = strFromDate.Split('-');
                string[] strFromTime = timeSlotFromDate[0].Split(':');
                _fromDate = (logBookWatch.Select(x => x.LogDate).FirstOrDefault().AddHours(Convert.ToDouble(strFromTime[0].Trim())));
                
                // End hour is the text after the first '-' in the last description. Example:
                // "20:00-24:00" on D gives D plus 24 hours, so the next day at 00:00 is the end.
                var strToDate = logBookWatch.Select(x => x.TimeSlotDescription).LastOrDefault();
                string[] timeSlotToDate = strToDate.Split('-');
                string[] strToTime = timeSlotToDate[1].Split(':');
                _toDate = (logBookWatch.Select(x => x.LogDate).LastOrDefault().AddHours(Convert.ToDouble(strToTime[0].Trim())));
                DrillHeaderNote = string.Format("Drills reported between {0} and {1}.", string.Format("{0:dd MMM yyyy HH:mm}", _fromDate), string.Format("{0:dd MMM yyyy HH:mm}", _toDate));
            }
        }

        /// <summary>
        /// Works on _drillCampaignHistoryDetails, the same list Save passes by reference, and does
        /// nothing when it is null. New, undeleted drills not already pending (blank VmaId with the
        /// same RelatedId) are appended as Drill associations. Saved drills marked deleted flag
        /// their stored entry as deleted; other items are left alone.
        /// </summary>
        private void ConvertDrillCampaignHistoryDetails(MapELBDrillCampaignDetailCollectionViewModel drillCampaignCollection, ref List<VesModuleAssociationDetail> drillCampaignHistoryDetails, string drillCategory)
        {
            if (_drillCampaignHistoryDetails != null)
            {
                foreach (var item in drillCampaignCollection)
                {
                    if (string.IsNullOrWhiteSpace(item.VmaId) && !item.IsDeleted
                        && !_drillCampaignHistoryDetails.Any(x => string.IsNullOrWhiteSpace(x.VmaId) && x.RelatedId == item.VdhId))
                    {
                        _drillCampaignHistoryDetails.Add(new VesModuleAssociationDetail()
                        {
                            VmaId = item.VmaId,
                            VesId = _vesselId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselModuleAssociation),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselDrillHistory),
                            AssociationTypeId = drillCategory,
                            RelatedId = item.VdhId,
                            IsDeleted = false
                        });
                    }
                    else if (!string.IsNullOrWhiteSpace(item.VmaId) && item.IsDeleted)
                    {
                        // Only flags the entry when an undeleted one with this VmaId exists. A
                        // repeat pass therefore changes nothing.
                        if (_drillCampaignHistoryDetails != null && _drillCampaignHistoryDetails.Any(x => x.VmaId == item.VmaId && !x.IsDeleted))
                        {
                            VesModuleAssociationDetail drillDetail = _drillCampaignHistoryDetails.FirstOrDefault(x => x.VmaId == item.VmaId);
                            if (drillDetail != null)
                            {
                                drillDetail.IsDeleted = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one DTO per test view model to testDetails, deleted ones included with their
        /// IsDeleted flag. A null or empty collection adds nothing.
        /// </summary>
        private void ConvertTestCollection(ELBReportedTestDetailCollectionViewModel testsCollection, ref List<ELBReportedTestDetailResponse> testDetails)
        {
            if (testsCollection != null && testsCollection.Any())
            {
                foreach (ELBReportedTestDetailResponseViewModel item in testsCollection)
                {
                    testDetails.Add(new ELBReportedTestDetailResponse
                    {
                        EctId = item.EctId,
                        ElbId = item.ElbId,
                        VesId = item.VesId,
                        EctTitle = item.EctTitle,
                        EctConductedOn = item.EctConductedOn,
                        PtrId = item.PtrId,
                        PtrName = item.PtrName,
                        ResultId = item.ResultId,
                        ResultDescription = item.ResultDescription,
                        ResponsibilityId = item.ResponsibilityId,
                        ResponsibilityShortCode = item.ResponsibilityShortCode,
                        ResponsibilityDescription = item.ResponsibilityDescription,
                        EctRemark = item.EctRemark,
                        IsDeleted = item.IsDeleted
                    });
                }
            }
        }

        /// <summary>
        /// Loads the vessel name used when the tests collection is built. _vesselName keeps its
        /// previous value when the id is blank, the call is cancelled or nothing is returned.
        /// </summary>
        private async Task GetVesselHeader(CancellationToken token)
        {
            this.AddIsBusy();
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                _vesselName = vesselDetail.Name;
            }
        }

        /// <summary>
        /// The messenger payload is passed on as a dictionary. Any other payload type reaches the
        /// dialog as null parameters.
        /// </summary>
        private void NavigateAddTest(object testDetail)
        {
            base.VMService.ModuleNavigationService.EngineLogBook.NavigateToAddEditTestDialog(base.NavigationContext, testDetail as Dictionary<string, object>);
        }
        #endregion

        #region De-constructor
        /// <summary>
        /// Cleans up and drops the child view models, commands and callbacks. It unregisters the
        /// messenger handlers with the same tokens used at registration, so this instance stops
        /// receiving dialog replies, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_logBookTimeSlotRemarks != null)
            {
                _logBookTimeSlotRemarks.Cleanup();
                _logBookTimeSlotRemarks = null;
            }
            if (_drillCampaignCollection != null)
            {
                _drillCampaignCollection.Cleanup();
                _drillCampaignCollection = null;
            }
            if (_testsCollection != null)
            {
                _testsCollection.Cleanup();
                _testsCollection = null;
            }
            _saveCommand = null;
            _cancelCommand = null;
            _reportedDrillsSelectCommand = null;
            _reportedDrillsUnSelectCommand = null;
            _chiefEngineerRemarksCommand = null;
            _parentRaiseCommandChanges = null;
            _drillCampaignHistoryDetails = null;
            Messenger.Default.Unregister<string>(this, ID + "IsChiefEngineerRemarks", UpdateChiefEngineerRemarks);
            Messenger.Default.Unregister<object>(this, "ELBAddTestView", NavigateAddTest);
            base.Cleanup();
        }
        #endregion
    }
}

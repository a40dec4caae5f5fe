/*
 * Shows the port alerts for one vessel that the signed-in user has to acknowledge, and turns the
 * user's ticks and answers into acknowledgement log requests. Refresh builds the alert collection
 * once, loads the user's permissions and then refreshes the list. When the refresh completes,
 * OnRefreshComplete hooks every alert's HasAcknowledge change back into OnHasAcknowledgeChanged,
 * so the tab-level flag and the ExternalChanges event follow each tick. The host calls Validate
 * before saving, then GetRequest to build the requests, then UploadAttachments with the saved
 * result so that checklist files get their answer ids. PrintReports exports the port alert report
 * as a PDF for the same vessel and port ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using Newtonsoft.Json;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class PortServicesAcknowledgeAlertTabViewModel : TabItemViewModel<string>
    {
        #region Events

        /// <summary>
        /// Event to notify the hosting object of any changes
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Event to notify the hosting object of the tab being selected
        /// </summary>
        public Action<TabItemViewModel> OnTabSelected;

        #endregion

        #region Members

        /// <summary>
        /// Kept only in this field, and sent to the alert collection, the report and the requests;
        /// changing it through VesselId later does not reach a collection that already exists.
        /// </summary>
        private string _vesselId;
        private bool _isFromAddEditPortCall;

        /// <summary>
        /// Port ids for this tab; the collection gets the whole list, the report gets every id, and
        /// requests and answers use only the first one.
        /// </summary>
        private List<string> _posIds;
        private DateTime? _startDate;
        private DateTime? _endDate;

        #endregion


        #region Properties

        /// <summary>
        /// The progess comtrol (if any) in use while exporting
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Flag denoting whether the vessel user has permission to acknowledge alerts
        /// </summary>
        private bool _hasAcknowledgePermission;
        public bool HasAcknowledgePermission
        {
            get { return _hasAcknowledgePermission; }
            set { Set(() => HasAcknowledgePermission, ref _hasAcknowledgePermission, value); }
        }

        /// <summary>
        /// Port Alerts List
        /// </summary>
        private PortAlertCollection _alertsList;
        public PortAlertCollection AlertsList
        {
            get { return _alertsList; }
            set { Set(() => AlertsList, ref _alertsList, value); }
        }

        /// <summary>
        /// Flag denoting whether any alert is not yet acknowledged
        /// </summary>
        private bool _hasUnAcknowledgeAlert;
        public bool HasUnAcknowledgeAlert
        {
            get { return _hasUnAcknowledgeAlert; }
            set { Set(() => HasUnAcknowledgeAlert, ref _hasUnAcknowledgeAlert, value); }
        }

        /// <summary>
        /// HasAcknowledge
        /// </summary>
        private bool _hasAcknowledge;
        public bool HasAcknowledge
        {
            get { return _hasAcknowledge; }
            // The setter calls OnHasAcknowledgeChanged only when the value really changes, and
            // that method sets the property again from the alerts, so the nested call stops once
            // the value stops changing.
            set { if (Set(() => HasAcknowledge, ref _hasAcknowledge, value)) OnHasAcknowledgeChanged(); }
        }

        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get { return VMService.ModuleService.VesselUserDetail.UserDisplayName; } }

        /// <summary>
        /// UserRank
        /// </summary>
        public string UserRank { get { return VMService.ModuleService.VesselUserDetail.RoleName; } }

        /// <summary>
        /// Date
        /// </summary>
        public DateTime? Date { get { return DateTime.Now.Date; } }

        /// <summary>
        /// Is In View Mode
        /// </summary>
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        /// Is PortPlanningVesselView
        /// </summary>
        private bool _isPortPlanningVesselView;
        public bool IsPortPlanningVesselView
        {
            get { return _isPortPlanningVesselView; }
            set { Set(() => IsPortPlanningVesselView, ref _isPortPlanningVesselView, value); }
        }

        /// <summary>
        /// Is From Port Planning Header
        /// </summary>
        private bool _isFromPortPlanningHeader;
        public bool IsFromPortPlanningHeader
        {
            get { return _isFromPortPlanningHeader; }
            set { Set(() => IsFromPortPlanningHeader, ref _isFromPortPlanningHeader, value); }
        }

        /// <summary>
        /// ISSPEvent
        /// </summary>
        private bool _isSPEvent;
        public bool ISSPEvent
        {
            get { return _isSPEvent; }
            set { Set(() => ISSPEvent, ref _isSPEvent, value); }
        }

        private RelayCommand _printReportsCommand;
        /// <summary>
        /// Created on first access; Cleanup clears the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand PrintReportsCommand { get { return _printReportsCommand ?? (_printReportsCommand = new RelayCommand(PrintReports, CanPrintReports)); } }

        #endregion

        #region Constructor
        public PortServicesAcknowledgeAlertTabViewModel(INavigationContext context, string vesselId, bool isInViewMode, List<string> posIds,
                                                        DateTime? startDate, bool isFromAddEditPortCall,
                                                        DateTime? endDate)
            : base(context, "ALERTS", false)
        {
            _vesselId = vesselId;
            IsInViewMode = isInViewMode;

            _posIds = posIds;
            _startDate = startDate;
            _endDate = endDate;
            _isFromAddEditPortCall = isFromAddEditPortCall;

            // In design mode Refresh is never called, so an empty collection is set to give the
            // designer something to bind to.
            if (IsInDesignMode)
            {
                AlertsList = new PortAlertCollection();
            }

        }
        #endregion

        #region Methods (public)
        /// <summary>
        /// Update UI
        /// </summary>
        public override void Refresh(string parameter)
        {

            // The collection is built only on the first Refresh and reused after that. The view
            // flags and ISSPEvent are copied into it at that moment, so they have to be set before
            // the first Refresh.
            InitialiseAlertsList();
            // Not awaited; the permission lookup runs in the background and then starts the list
            // refresh itself.
            GetAcknowledgePermission();
        }

        /// <summary>
        /// On Selected
        /// </summary>
        protected override void OnSelected()
        {
            // The host is told only when the tab becomes selected, not when it is deselected.
            if (IsSelected)
                this.RaiseOnTabSelected();

            base.OnSelected();
        }

        /// <summary>
        /// Validates all of the child items in the tab, only returning true if all of the children are valid
        /// </summary>
        public override bool Validate()
        {
            //flag denoting if the tab is valid
            bool isValid = true;

            //check if the tab has any alert not acknowledged
            if (AlertsList != null && AlertsList.Any(alert => !alert.IsAcknowledged))
            {
                //check if any alert not acknowledged has mapped ranks

                if (AlertsList.Any(alert => !alert.IsAcknowledged && alert.Entity != null && alert.Entity.MappedRank != null && alert.Entity.MappedRank.Any()))
                {
                    //check if the ralert is valid for all tab items 
                    isValid = AlertsList.Where(alert => !alert.IsAcknowledged && alert.Entity != null && alert.Entity.MappedRank != null && alert.Entity.MappedRank.Any()).All(alert => alert.HasAcknowledge);

                    if (!isValid)
                    {
                        //display alert,if is not valid
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Kindly acknowledge port alerts.");
                    }
                }

                // This block runs only when some ticked, unacknowledged alert still has questions
                // that are not valid, so the user can get two warnings from one Validate call.
                if (AlertsList.Any(x => !x.IsAcknowledged && x.HasAcknowledge && !x.CheckQuestionsValid()))
                {
                    AlertsList.ForEach(x =>
                    {
                        // Each alert's result is ANDed into isValid across the whole list, so a
                        // false from the rank check above stays false and one failing alert turns
                        // the whole result false.
                        isValid = (!x.IsAcknowledged && x.HasAcknowledge && x.CheckQuestionsValid()) && isValid;

                    });

                    if (!isValid)
                    {
                        //display alert,if is not valid
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Kindly complete all actions before acknoweldgement.");
                    }
                }

            }

            return base.Validate() && isValid;
        }



        #endregion

        #region Methods (private)
        private void CreateProgess()
        {
            // Only one indicator exists at a time. It subscribes to its own completion so that it
            // removes itself once the export finishes.
            if (Progress == null)
            {
                //set the backing child
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private async Task PrintReportsAsync()
        {
            AddIsBusy();

            // The previous current token is released before a new one is made, and the permission
            // lookup uses the same pair of calls.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {

                // The report definition is looked up by the file name key of the marine port alert
                // report; when nothing is found, or the vessel id is blank, the user sees a
                // warning instead.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.MarinePortAlertReport), token);

                if (reportRequest != null && !string.IsNullOrWhiteSpace(_vesselId))
                {

                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring. A name that contains "@Ves_ID" gets
                        // the vessel id, "@PortCallInDays" gets an empty value list, and "@Pos_id"
                        // gets every port id.
                        if (reportParameter.ParameterName.Contains("@Ves_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        else if (reportParameter.ParameterName.Contains("@PortCallInDays"))
                        {
                            reportParameter.ValueToSet = new List<object>();
                        }
                        else if (reportParameter.ParameterName.Contains("@Pos_id") && _posIds != null && _posIds.Any())
                        {
                            reportParameter.ValueToSet = new List<object>();
                            _posIds.ForEach(id => reportParameter.ValueToSet.Add(id));
                        }
                    }

                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                // Cleanup runs here even if the completion handler has already run; the null check
                // in CleanupProgess makes a second call do nothing.
                CleanupProgess();

            }
        }
        /// <summary>
        /// Raises the OnTabSelected event on selected
        /// </summary>
        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
                OnTabSelected(this);
        }



        #region External Changes

        /// <summary>
        /// Raise the External Changes event
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }
        #endregion

        /// <summary>
        /// HasAcknowledge Changed
        /// </summary>
        private void OnHasAcknowledgeChanged()
        {
            // The aggregate is rebuilt from the alerts whatever value was just set: it is true
            // when at least one alert is ticked. For example, with three alerts and only the
            // second ticked, the result is true.
            HasAcknowledge = AlertsList != null ? AlertsList.Any(x => x.HasAcknowledge) : false;
            RaiseExternalChanges();
        }

        private void InitialiseAlertsList()
        {
            if (AlertsList == null)
            {
                // Parameter comes from the base tab and is set by the time Refresh runs. The null
                // argument is passed to the collection as it stands.
                AlertsList = new PortAlertCollection(NavigationContext, Parameter, _vesselId, null, _posIds, _startDate, ISSPEvent, _endDate)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    IsInViewMode = _isInViewMode,
                    IsFromPortPlanningHeader = _isFromPortPlanningHeader,
                    IsPortPlanningVesselView = _isPortPlanningVesselView,
                };
            }
        }
        private async Task GetAcknowledgePermission()
        {
            AddIsBusy();
            List<ControlPermission> permissions = null;

            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                //get the list of permissions
                permissions = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                //to prevent from freezing the UI in the case that it possibly needs to busy indicate for another task
                RemoveIsBusy();
            }

            // An empty or failed permission lookup leaves HasAcknowledgePermission at its prior
            // value; the alert list refresh runs even when the permission call was cancelled.
            if (permissions != null && permissions.Any())
            {
                // The control id is upper-cased before the text comparison so that the case of its
                // string form does not matter; the permission counts only when that control's
                // Permission flag is true.
                HasAcknowledgePermission = permissions.Any(x => x.ControlId.ToString().ToUpper() == "C417E7AD-50E5-4D77-A778-D41BC1EF4F4C" && x.Permission);
            }
            // A null list is skipped, which happens only in design mode before any Refresh.
            RefreshAlertsList();

        }

        public List<PortAlertAcknowledgementLogRequest> GetRequest()
        {
            //list of alert Ids
            var alertsIds = _alertsList != null && _alertsList.Any(alert => alert.HasAcknowledge) ? _alertsList.Where(alert => alert.HasAcknowledge).Select(alert => alert.AldId).ToList() : null;

            return alertsIds != null ? alertsIds.Select(f => new PortAlertAcknowledgementLogRequest()
            {
                AlertId = f,
                VesselId = _vesselId,
                IsVesselView = IsVesselView,
                RnkId = VMService.ModuleService.VesselUserDetail.RankId,
                PosId = _posIds != null && _posIds.Any() ? _posIds.FirstOrDefault() : null,
                AnswerList = GetAnswerList(f)

            }).ToList() : null;
        }

        /// <summary>
        /// Returns the question entities of the alert with the given id, or null when that alert is
        /// not found or has no questions.
        /// </summary>
        private List<QuestionDetailsResponse> GetAnswerList(string alertId)
        {

            if (_alertsList != null && _alertsList.Any(x => x.AldId == alertId))
            {
                PortAlertDetailViewModel alert = _alertsList.FirstOrDefault(x => x.AldId == alertId);

                if (alert != null && alert.QuestionsList != null && alert.QuestionsList.Any())
                {
                    // Only questions with no MqaId get a source id and an MqaParam1 before the
                    // entities are read. This changes the question view models themselves, so
                    // calling GetRequest again writes the same values again.
                    alert.QuestionsList.Where(x => string.IsNullOrWhiteSpace(x.MqaId)).ForEach(x =>
                    {
                        x.SourceId = _posIds != null && _posIds.Any() ? _posIds.FirstOrDefault() : null;
                        x.MqaParam1 = ConvertDataToJson(alertId);
                    });

                    // Every question is returned, including ones that already have an MqaId.
                    return alert.QuestionsList.Select(x => x.Entity).ToList();
                }
            }
            return null;

        }

        /// <summary>
        /// Returns null for a blank alert id; otherwise the JSON of an AnswerAdditionalDetail that
        /// holds that alert id.
        /// </summary>
        private string ConvertDataToJson(string alertId)
        {
            string json = null;
            if (!string.IsNullOrWhiteSpace(alertId))
            {
                AnswerAdditionalDetail answer = new AnswerAdditionalDetail()
                {
                    AldId = alertId
                };
                json = JsonConvert.SerializeObject(answer);
            }

            return json;
        }
        private void RefreshAlertsList()
        {
            if (_alertsList != null)
            {
                AlertsList.Refresh();
            }
        }



        /// <summary>
        /// Runs through the collection's OnRefreshComplete callback after each refresh of the list.
        /// </summary>
        private void OnRefreshComplete()
        {
            HasUnAcknowledgeAlert = _alertsList != null && _alertsList.Any(alert => !alert.IsAcknowledged);

            if (!_hasUnAcknowledgeAlert)
            {
                // The backing field is written directly, which skips OnHasAcknowledgeChanged.
                // Going through the setter would rebuild the flag from the ticks and turn it false
                // again when nothing is ticked.
                _hasAcknowledge = true;
                RaisePropertyChanged(() => HasAcknowledge);
            }

            // Assigning the callback, not adding to it, means repeated refreshes leave each alert
            // with a single handler.
            if (AlertsList != null && AlertsList.Any()) AlertsList.ToList().ForEach(x => x.OnHasAcknowledgeChanged = OnHasAcknowledgeChanged);

            RaiseExternalChanges();

        }

        /// <summary>
        /// Expects the response returned for the requests built by GetRequest. Uploads run one
        /// after another for every question that has attached items.
        /// </summary>
        public async Task UploadAttachments(List<PortAlertAcknowledgementLogRequest> response)
        {
            AddIsBusy();

            try
            {
                if (AlertsList != null)
                {
                    foreach (var alert in AlertsList)
                    {
                        if (alert.QuestionsList != null && alert.QuestionsList.Any(x => x.Items != null && x.Items.Any()))
                        {
                            foreach (var checklist in alert.QuestionsList.Where(x => x.Items != null && x.Items.Any()))
                            {
                                string sourceId = null;

                                // A question that was already answered uses its own MqaId.
                                // Otherwise the id is taken from the saved answer in the response
                                // for the same alert and question id.
                                if (!string.IsNullOrWhiteSpace(checklist.MqaId))
                                {
                                    sourceId = checklist.MqaId;
                                }
                                else if (response.Any(x => x.AlertId == alert.AldId &&
                                   x.AnswerList.Any(y => y.QudId == checklist.QudId && !string.IsNullOrWhiteSpace(y.MqaId))))
                                    sourceId = response.FirstOrDefault(x => x.AlertId == alert.AldId).AnswerList.
                                        FirstOrDefault(x => x.QudId == checklist.QudId).MqaId;

                                // When no id is found, sourceId is passed as null.
                                await checklist.Items.UploadAttachments(checklist.VesId, sourceId, DocumentCategory.MarineModule, null);
                                sourceId = null;
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        #endregion

        #region Cleanup
        private void CleanupProgess()
        {
            //cleanup progess
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }

        }

        /// <summary>
        /// Cleanup anything we are hosting
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();

            //cleanup List
            if (_alertsList != null)
            {
                _alertsList.Cleanup();
                // The field is cleared after the collection's own cleanup, so a later Refresh
                // would build a new collection.
                _alertsList = null;
            }

            //cleanup events            
            ExternalChanges = null;
            OnTabSelected = null;

            _printReportsCommand = null;

            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// The alert report is printed for the vessel once the tab has alerts to show.
        /// </summary>
        private bool CanPrintReports()
        {
            // Gates the print command: there must be a vessel id and at least one alert in the
            // list.
            return !string.IsNullOrWhiteSpace(_vesselId) && AlertsList != null && AlertsList.Any();
        }

        private void PrintReports()
        {
            // Fire-and-forget; the busy indicator inside PrintReportsAsync covers the export while
            // it runs.
            var task = PrintReportsAsync();
        }

        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Unsubscribes from the indicator and clears it, the same as the finally block of the
            // export does.
            CleanupProgess();
        }
    }
}

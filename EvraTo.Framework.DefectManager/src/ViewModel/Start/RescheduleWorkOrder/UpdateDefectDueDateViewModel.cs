using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    /// <summary>
    /// This view model is used to update the defect due date.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class UpdateDefectDueDateViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Vessel Identifier.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Defect Workorder Identifier.
        /// </summary>
        private string _defectWorkOrderId;

        /// <summary>
        /// System Area Identifier.
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Component Identifier.
        /// </summary>
        private string _componentId;

        /// <summary>
        /// The parent identifier.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// The vessel name.
        /// </summary>
        private string _vesselName;
        private string _parentComponentId;

        /// <summary>
        /// The vessel header detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// The defect attribute
        /// </summary>
        private DefectHeaderDetail _defectAttribute;

        /// <summary>
        /// The component path
        /// </summary>
        private List<ComponentHierarchyResponse> _componentPathList;

        private List<RescheduleDefectWorkOrderViewModel> _logs;

        /// <summary>
        /// The change defect due date
        /// </summary>
        private ChangeDefectDueDateViewModel _changeDefectDueDate;

        /// <summary>
        /// The reasons list
        /// </summary>
        private List<Lookup> _reasonsList;

        /// <summary>
        /// The reschedulable date
        /// </summary>
        private DateTime? _reschedulableDate;
        private RelayCommand _saveDefectDueDate;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets or sets the component details.
        /// </summary>
        /// <value>
        /// The component details.
        /// </value>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        /// <summary>
        /// Gets or sets the defect attributes.
        /// </summary>
        /// <value>
        /// The defect attribute.
        /// </value>
        public DefectHeaderDetail DefectAttribute
        {
            get => _defectAttribute;
            set => Set(() => DefectAttribute, ref _defectAttribute, value);
        }

        /// <summary>
        /// Gets the component path list.
        /// </summary>
        /// <value>
        /// The component path list.
        /// </value>
        public List<ComponentHierarchyResponse> ComponentPathList
        {
            get => _componentPathList;
            set => Set(() => ComponentPathList, ref _componentPathList, value);
        }

        /// <summary>
        /// Gets or sets the logs.
        /// </summary>
        public List<RescheduleDefectWorkOrderViewModel> Logs
        {
            get => _logs;
            set => Set(() => Logs, ref _logs, value);
        }

        /// <summary>
        /// Gets or sets the change defect due date.
        /// </summary>
        /// <value>
        /// The change defect due date.
        /// </value>
        public ChangeDefectDueDateViewModel ChangeDefectDueDate
        {
            get => _changeDefectDueDate;
            set => Set(() => ChangeDefectDueDate, ref _changeDefectDueDate, value);
        }

        /// <summary>
        /// Gets or sets the reasons list.
        /// </summary>
        /// <value>
        /// The reasons list.
        /// </value>
        public List<Lookup> ReasonsList
        {
            get => _reasonsList;
            set => Set(() => ReasonsList, ref _reasonsList, value);
        }

        /// <summary>
        /// Gets or sets the reschedulable date.
        /// </summary>
        /// <value>
        /// The reschedulable date.
        /// </value>
        public DateTime? ReschedulableDate
        {
            get => _reschedulableDate;
            set => Set(() => ReschedulableDate, ref _reschedulableDate, value);
        }

        /// <summary>
        /// Gets the save defect due date.
        /// </summary>
        /// <value>
        /// The save defect due date.
        /// </value>
        public RelayCommand SaveDefectDueDate
        {
            get
            {
                return _saveDefectDueDate ?? (_saveDefectDueDate = new RelayCommand(SaveDeuDate, CanSaveDueDate));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateDefectDueDateViewModel" /> class.
        /// </summary>
        public UpdateDefectDueDateViewModel() : base(String.Empty, String.Empty, null)
        {
            //This code is only for design-time experience in visual studio designer.
            if (IsInDesignMode)
            {
                ReasonsList = new List<Lookup>()
                {
                    new Lookup()
                    {
                        Description = "1. Initial Inspection",
                        Identifier="101"
                    }
                };

                ComponentPathList = new List<ComponentHierarchyResponse>
                {
                    new ComponentHierarchyResponse()
                    {
                        Name="Main Propulsion"
                    },
                    new ComponentHierarchyResponse()
                    {
                        Name="Main Engine"
                    }
                };

                ComponentDetails = new ComponentSearchResponseViewModel(new ComponentSearchResponse(), NavigationContext.DesignContext())
                {
                    ComponentName = "Air Duster",
                    MakerName = "Shengen",
                    Model = "FN-10",
                    Designer = "A&C Ltd.",
                    WarrantyDate = DateTime.Today,
                    AlternativeNumberType = "BGN",
                    AlternativeNumber = "1245BG",
                };

                DefectAttribute = new DefectHeaderDetail()
                {
                    DefectName = "Main Engine sparking",
                    DefectNumber = "V/17/2018",
                    Priority = "High",
                    SiteType = "At Port",
                    StaffType = "Shore Staff"
                };

                ChangeDefectDueDate = new ChangeDefectDueDateViewModel(new ChangeDefectDueDate()
                {
                    PreviousDueDate = new DateTime(2018, 07, 15),
                    NewDueDate = new DateTime(2018, 08, 02),
                    PwrId = ReasonsList.FirstOrDefault().Identifier,
                    ApproverComment = "Testing approver comment"
                }, NavigationContext.DesignContext());

                Logs = new List<RescheduleDefectWorkOrderViewModel>
                {
                    new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder()
                    {
                        PreviousDueDate = new DateTime(2018,07,15),
                        NewDueDate = new DateTime(2018,08,01),
                        RequestedDueDate = new DateTime(2018,07,31),
                        ApproverComment ="",
                        RequesterComment = "",
                        RequestedBy = "Jordan Sample",
                        RequesterRole = "Chief Engineer",
                        RequestedOn =  new DateTime(2018,07,26),
                        ApprovedBy = "Jordan Sample",
                        ApproverRole = "Chief Engineer",
                        ApprovedOn = new DateTime(2018,07,26)
                    }, NavigationContext.DesignContext()),
                    new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder()
                    {
                        PreviousDueDate = new DateTime(2018,07,15),
                        NewDueDate = new DateTime(2018,08,01),
                        RequestedDueDate = new DateTime(2018,07,31),
                        ApproverComment ="",
                        RequesterComment = "",
                        RequestedBy = "Jordan Sample",
                        RequesterRole = "Chief Engineer",
                        RequestedOn =  new DateTime(2018,07,26),
                        ApprovedBy = "Jordan Sample",
                        ApproverRole = "Chief Engineer",
                        ApprovedOn = new DateTime(2018,07,26)
                    }, NavigationContext.DesignContext()),
                };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the defect details.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetDefectDetails(CancellationToken token)
        {
            DefectDetail defectDetail = null;

            AddIsBusy();

            try
            {
                // A cancelled call leaves defectDetail null. The block below is then skipped, and
                // the previous detail and editor stay on screen.
                defectDetail = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (defectDetail != null && defectDetail.HeaderDetail != null)
            {
                DefectAttribute = defectDetail.HeaderDetail;
                // PreviousDueDate comes from Convert.ToDateTime, so a null DueDate gives
                // DateTime.MinValue and a text date is parsed with the current culture. A new
                // editor is built and subscribed on every refresh, while Cleanup unsubscribes only
                // the last one.
                ChangeDefectDueDate = new ChangeDefectDueDateViewModel(new ChangeDefectDueDate { DwoId = _defectWorkOrderId, PreviousDueDate = Convert.ToDateTime(defectDetail.DueDate) }, NavigationContext);
                ChangeDefectDueDate.PropertyChanged += ChangeDefectDueDate_PropertyChanged;
                ChangeDefectDueDate.SaveExecuted += ChangeDefectDueDate_SaveExecuted;

                //get parent component id
                _parentComponentId = DefectAttribute.ParentComponentId;

                //if due date is less than today, then reschedule date should be tomorrow else due date+1 day.
                ReschedulableDate = ChangeDefectDueDate.PreviousDueDate < DateTime.Now.Date ? DateTime.Now.Date.AddDays(1) : ChangeDefectDueDate.PreviousDueDate.AddDays(1);

                // A partner id wins over the parent component. In that case _systemAreaId keeps
                // whatever an earlier refresh left in it.
                if (!string.IsNullOrWhiteSpace(DefectAttribute.PtrId))
                {
                    _componentId = DefectAttribute.PtrId;    //Set the ComponentID with PartnorId from API so that app considers it as Partner Case
                }
                else
                {
                    _componentId = DefectAttribute.ParentComponentId;
                    _systemAreaId = DefectAttribute.PgrId;   //Set the ComponentID with ParentComponentId and SystemAreaId is set for SystemArea Case
                }
            }
        }

        /// <summary>
        /// Gets the component details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                // An empty _componentId skips the call, and ComponentDetails is then set to null
                // rather than left as it was.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId,cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
            else
            {
                ComponentDetails = null;
            }
        }

        /// <summary>
        /// Gets the system area path.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // This runs in parallel with the other loads and relies on _componentId and
                // _systemAreaId. Those are set by GetDefectDetails, which RefreshAsync awaits
                // first.
                ComponentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId
                },token);
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (ComponentPathList != null && ComponentPathList.Any())
            {
                // The service returns the path in its own order. It is sorted by descending Index
                // for display, so the highest index comes first.
                ComponentPathList = ComponentPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            // No try/finally here, so a throwing refresh leaves the busy count raised.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        /// <summary>
        /// Loads the reschedule history for the work order. With no id, or no rows returned, Logs
        /// keeps its previous value.
        /// </summary>
        private async Task GetLogs(CancellationToken cancelToken)
        {
            List<RescheduleDefectWorkOrder> logs = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    logs = await VMService.DataService.VesselServiceCoreAPI.GetDefectWORescheduleLog(_defectWorkOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (logs != null && logs.Any())
            {
                Logs = new List<RescheduleDefectWorkOrderViewModel>(logs.Select(x => new RescheduleDefectWorkOrderViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Handles the SaveExecuted event of the ChangeDefectDueDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs{bool}"/> instance containing the event data.</param>
        private void ChangeDefectDueDate_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Only a save reporting true notifies the parent grid and closes. On false the screen
            // stays open.
            if (eventArgs != null && eventArgs.Data)
            {
                //Send flag to update the parent grid.
                Messenger.Default.Send<bool>(true, _parentId);

                //close after completion. 
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Changes the defect due date property changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ChangeDefectDueDate_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can save due date].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can save due date]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSaveDueDate()
        {
            // Save is enabled only after the editor reports a change. Its PropertyChanged handler
            // re-raises CanExecute.
            return ChangeDefectDueDate != null && ChangeDefectDueDate.IsDirty;
        }

        /// <summary>
        /// Saves the deu date.
        /// </summary>
        private void SaveDeuDate()
        {
            if (ChangeDefectDueDate != null && ChangeDefectDueDate.Validate())
            {
                // The save runs fire-and-forget, and closing is driven by the SaveExecuted event,
                // not by this task.
                var task = UpdateDefectDueDate();
            }
        }

        /// <summary>
        /// Updates the defect due date.
        /// </summary>
        /// <returns></returns>
        private async Task UpdateDefectDueDate()
        {
            AddIsBusy();
            await ChangeDefectDueDate.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Gets the work order reasons.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetWorkOrderReasons(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(true,token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Refresh the data asyncronously
        /// </summary>
        /// <param name="parameter">parameter to refresh.</param>
        /// <returns>
        /// Return Task
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            var refreshParameter = parameter as Dictionary<string, object>;

            if (refreshParameter != null)
            {
                // The indexer throws KeyNotFoundException if any of the four keys is missing from
                // the dictionary.
                _vesselId = refreshParameter["VesselId"] as string;
                _defectWorkOrderId = refreshParameter["DefectWorkOrderId"] as string;
                _parentId = refreshParameter["ParentId"] as string;
                _vesselName = refreshParameter["VesselName"] as string;
            }

            //Set Title
            Title = Constant.ChangeDueDateTitle;

            //Release already exist cancel token and create new one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The detail must load before the parallel calls, because it sets the component and
            // system area ids they use.
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                await GetDefectDetails(token);
            }

            // Without a vessel id nothing but the defect detail is loaded.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                await Task.WhenAll(
                    GetSystemAreaPath(token),
                    GetVesselHeaderDetail(_vesselId),
                    GetComponentDetails(token),
                    GetLogs(token), //  Get logs
                    GetWorkOrderReasons(token)
                    );
            }

        }

        /// <summary>
        /// Raise the command changes.
        /// </summary>
        /// <remarks> This method could be extended to modified properties raises.</remarks>
        public override void RaiseCommandChanges()
        {
            if (_saveDefectDueDate != null)
            {
                _saveDefectDueDate.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
       

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks> Estrablish the close criteria when page is busy.</remarks>
        public override bool CanClose()
        {
            // Closing is blocked while the editor is saving. Busy state from the loads does not
            // block it.
            return ChangeDefectDueDate == null || !ChangeDefectDueDate.IsBusy;
        }

        /// <summary>
        /// Cleanup the resouces
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (DefectAttribute != null)
            {
                DefectAttribute = null;
            }

            if (ComponentPathList != null)
            {
                ComponentPathList.Clear();
                ComponentPathList = null;
            }

            if (Logs != null)
            {
                Logs.Clear();
                Logs = null;
            }

            if (ChangeDefectDueDate != null)
            {
                // Unsubscribes before dropping the editor so the handlers no longer root this view
                // model.
                ChangeDefectDueDate.PropertyChanged -= ChangeDefectDueDate_PropertyChanged;
                ChangeDefectDueDate.SaveExecuted -= ChangeDefectDueDate_SaveExecuted;
                ChangeDefectDueDate.Cleanup();
                ChangeDefectDueDate = null;
            }

            if (_saveDefectDueDate != null)
            {
                _saveDefectDueDate = null;
            }

            if (ReasonsList != null)
            {
                ReasonsList.Clear();
                ReasonsList = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }
            base.Cleanup();
        }
        public RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Public methods
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        /// <summary>
        /// Opens the component screen with the same ids that chose the component here, either
        /// partner or parent plus system area.
        /// </summary>
        private void NavigateComponentDetail()
        {
            var vesselTemp = new UserMenuItem();
            vesselTemp.Identifier = _vesselId;
            vesselTemp.DisplayText = _vesselName;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, _parentComponentId, vesselTemp);
        }
        #endregion
    }
}

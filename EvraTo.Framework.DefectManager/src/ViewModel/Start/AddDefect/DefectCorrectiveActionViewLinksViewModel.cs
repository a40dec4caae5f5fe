/*
 * Shows the links of a marine corrective action that was opened from a defect. RefreshAsync first
 * copies the action out of the start parameter into a new view model and records its vessel id and
 * defect work-order id. It then loads the header data in parallel: the vessel header, the defect
 * work-order header, and the defect details. The defect details step goes on to load the component
 * hierarchy and the component header in sequence. After the header batch finishes, the five linked
 * lists are fetched in parallel and the total link count is recomputed. Each service call is
 * bracketed by AddIsBusy/RemoveIsBusy, and cancellation exceptions are swallowed so that partial
 * results stay visible.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using Entities = EvraTo.Contracts.Custom;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

#endregion Using Directives

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class DefectCorrectiveActionViewLinksViewModel : BaseNavigationViewModel
    {
        #region Public Properties

        /// <summary>
        /// Defect work-order id, taken from the corrective action's SourceId in ExtractParameter.
        /// GetDefectDetails and GetDefectWorkOrderDetail do nothing while it is blank.
        /// </summary>
        private string _defectWorkOrderId;
        /// <summary>
        /// Vessel id, taken from the corrective action's VesId in ExtractParameter. It is given to
        /// the vessel header, the hierarchy request and the requisition, finding, work-order and
        /// drill link requests and view models.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Component id chosen by GetDefectDetails: the defect header's PtrId, or ParentComponentId
        /// when PtrId is blank. It drives the hierarchy lookup, the component header fetch and
        /// NavigateComponentDetail.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// System area id. GetDefectDetails sets it from PgrId only when the defect header has no
        /// PtrId, so otherwise it keeps its earlier value.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// GetSystemAreaPath sends this value as the component id, together with _systemAreaId,
        /// when _componentId is blank.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// Exposes _isViewMode, which is initialised to true.
        /// </summary>
        public bool IsViewMode => _isViewMode;

        /// <summary>
        /// Created on first use in GetVesselHeaderDetail and reused on later refreshes, with only
        /// its VesselId replaced before each refresh.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Filled by GetSystemAreaPath in descending Index order. It keeps its previous value when
        /// the service returns null or an empty list.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        /// <summary>
        /// Header of the component chosen in GetDefectDetails. It is reset to null when no
        /// component id is known, when the fetch is cancelled, or when nothing comes back.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Raw defect entity from GetWODetailForReportDefect. Its HeaderDetail supplies the PtrId,
        /// ParentComponentId and PgrId used to pick the component and system area.
        /// </summary>
        private Entities.DefectManager.DefectDetail _defectDetails;
        public Entities.DefectManager.DefectDetail DefectDetails
        {
            get { return _defectDetails; }
            set { Set(() => DefectDetails, ref _defectDetails, value); }
        }

        /// <summary>
        /// Wraps the defect work-order returned by GetDefectWorkOrderDetail. It keeps its previous
        /// value when the response is null or the call is cancelled.
        /// </summary>
        private DefectWorkOrderViewModel _defectHeaderDetail;
        public DefectWorkOrderViewModel DefectHeaderDetail
        {
            get { return _defectHeaderDetail; }
            set { Set(() => DefectHeaderDetail, ref _defectHeaderDetail, value); }
        }

        /// <summary>
        /// A fresh view model rebuilt on every refresh from the action in the start parameter. The
        /// link loaders fill its lists, and SetCount writes its LinksCount.
        /// </summary>
        private MarineCorrectiveActionDetailViewModel _marineCorrectiveAction;
        public MarineCorrectiveActionDetailViewModel MarineCorrectiveAction
        {
            get { return _marineCorrectiveAction; }
            set { Set(() => MarineCorrectiveAction, ref _marineCorrectiveAction, value); }
        }

        #endregion Public Properties

        #region Command Declarations
        /// <summary>
        /// Backing field for the lazily created command. Cleanup sets it to null, so the next
        /// access to the accessor builds a new RelayCommand.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        #endregion Command Declarations

        #region Command accessors

        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        #endregion Command accessors

        private bool _isViewMode = true;

        #region Constructor

        /// <summary>
        /// Passes the same text as both base constructor arguments.
        /// </summary>
        public DefectCorrectiveActionViewLinksViewModel() : base("View Links", "View Links")
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// A null parameter leaves everything unchanged. ExtractParameter must run first because
        /// both loads read _vesselId, _defectWorkOrderId and MarineCorrectiveAction. The link batch
        /// starts only after the whole header batch has completed.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                ExtractParameter(parameter);
                await LoadHeaderData();
                await LoadLinksData();
            }
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Any parameter that is not a DefectManagerStartParameter is ignored. In that case the
        /// current MarineCorrectiveAction and ids stay as they were.
        /// </summary>
        private void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is DefectManagerStartParameter)
            {
                var param = (DefectManagerStartParameter)parameter;

                // Cleared first so that a parameter without a corrective action leaves none
                // behind. In that case _vesselId and _defectWorkOrderId below keep their previous
                // values.
                MarineCorrectiveAction = null;

                var localMarineCorrectiveAction = (param?.MarineCorrectiveAction as MarineCorrectiveActionDetailViewModel);
                if (localMarineCorrectiveAction is MarineCorrectiveActionDetailViewModel)
                {
                    var actionDetail = localMarineCorrectiveAction;
                    if (actionDetail != null)
                    {
                        // Copies the scalar fields into a new entity, so the view model built
                        // below does not wrap the caller's entity. Responsibility-specific fields
                        // and linked lists are set separately in the initializer.
                        var entity = new MarineCorrectiveActionDetail();
                        entity.MacId = actionDetail.MacId;
                        entity.ActionTitle = actionDetail.ActionTitle;
                        entity.Description = actionDetail.Description;
                        entity.DueDate = actionDetail.DueDate;
                        entity.CreatedDate = actionDetail.CreatedDate;
                        entity.VlkIdResponsibility = actionDetail.VlkIdResponsibility;
                        entity.VlkIdStatus = actionDetail.VlkIdStatus;
                        entity.Status = actionDetail.Status;
                        entity.ClosureComments = actionDetail.ClosureComments;
                        entity.ClosureDate = actionDetail.ClosureDate;
                        entity.ClosedBy = actionDetail.ClosedBy;
                        entity.LinksCount = actionDetail.LinksCount;
                        entity.VesId = actionDetail.VesId;
                        entity.SourceId = actionDetail.SourceId;

                        // Responsibility picks one branch. For example, if VlkIdResponsibility
                        // equals the Ship key, IsRankSelected is true and RankId/RankName are
                        // copied, while the Role and ThirdParty fields are null. Each linked list
                        // that exists is rebuilt through its Get*List helper. A null list stays
                        // null, which is the signal for the matching loader in LoadLinksData to
                        // fetch it from the service.
                        MarineCorrectiveAction = new MarineCorrectiveActionDetailViewModel(entity, NavigationContext, false)
                        {
                            IsRankSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Ship) == actionDetail.VlkIdResponsibility,
                            IsRoleSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Office) == actionDetail.VlkIdResponsibility,
                            IsPositionSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == actionDetail.VlkIdResponsibility,

                            RankId = EnumsHelper.GetKeyValue(ResponsibilitySource.Ship) == actionDetail.VlkIdResponsibility ? actionDetail.RankId : null,
                            RankName = EnumsHelper.GetKeyValue(ResponsibilitySource.Ship) == actionDetail.VlkIdResponsibility ? actionDetail.RankName : null,
                            RoleId = EnumsHelper.GetKeyValue(ResponsibilitySource.Office) == actionDetail.VlkIdResponsibility ? actionDetail.RoleId : null,
                            RoleName = EnumsHelper.GetKeyValue(ResponsibilitySource.Office) == actionDetail.VlkIdResponsibility ? actionDetail.RoleName : null,
                            ThirdPartyPosition = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == actionDetail.VlkIdResponsibility ? actionDetail.ThirdPartyPosition : null,

                            LinkedRequisition = actionDetail.LinkedRequisition != null ? GetRequitionList(actionDetail.LinkedRequisition.ToList()) : null,
                            LinkedFinding = actionDetail.LinkedFinding != null ? GetFindingList(actionDetail.LinkedFinding.ToList()) : null,
                            LinkedWorkOrder = actionDetail.LinkedWorkOrder != null ? GetWorkOrderList(actionDetail.LinkedWorkOrder.ToList()) : null,
                            LinkedDrills = actionDetail.LinkedDrills != null ? GetDrillsList(actionDetail.LinkedDrills.ToList()) : null,
                            LinkedTechnicalCircular = actionDetail.LinkedTechnicalCircular != null ? GetTechnicalCircularList(actionDetail.LinkedTechnicalCircular.ToList()) : null,
                            Responsibility = actionDetail.Responsibility,
                        };
                    }
                }

                // When no action was built, the ids are not overwritten.
                if (MarineCorrectiveAction != null)
                {
                    _vesselId = MarineCorrectiveAction.VesId;
                    _defectWorkOrderId = MarineCorrectiveAction.SourceId;
                }

            }
        }

        /// <summary>
        /// Runs the three header fetches concurrently with one shared cancellation token; the
        /// vessel header does not take the token. The busy count taken here spans the whole batch
        /// on top of the counts taken inside each fetch. Only cancellation is swallowed, so any
        /// other failure propagates out of RefreshAsync after the busy count is released.
        /// </summary>
        private async Task LoadHeaderData()
        {
            AddIsBusy();

            try
            {
                var token = GetCurrentCancellationToken();
                await Task.WhenAll(GetVesselHeaderDetail(), GetDefectDetails(token), GetDefectWorkOrderDetail(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs the five link loaders concurrently. SetCount is placed after the try block, so it
        /// still runs after a cancellation and counts whatever lists were filled. Any other
        /// exception skips SetCount and propagates.
        /// </summary>
        private async Task LoadLinksData()
        {
            AddIsBusy();

            try
            {
                var token = GetCurrentCancellationToken();
                await Task.WhenAll(GetLinkedFinding(token), GetLinkedRequisition(token), GetLinkedWorkOrderList(token), GetLinkedDrills(token), GetLinkedTechnicalCircularList(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            SetCount();
        }

        /// <summary>
        /// Builds the vessel menu item from the loaded header; its Identifier and DisplayText are
        /// null if the header or its VesselDetail is missing. Navigation happens only when
        /// _componentId is non-blank. _systemAreaId is passed as it stands and may be null or stale
        /// when the defect header had a PtrId.
        /// </summary>
        private void NavigateComponentDetail()
        {
            var vessel = new UserMenuItem()
            {
                Identifier = (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null) ? _vesselHeaderDetail.VesselDetail.Id : null,
                DisplayText = (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null) ? _vesselHeaderDetail.VesselDetail.Name : null
            };

            if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_componentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, vessel, null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Creates the header view model on the first call only and always refreshes it with the
        /// current _vesselId. Any exception from the refresh, including cancellation, is swallowed
        /// so it cannot fail the parallel header batch.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            try
            {
                // Any failure while refreshing the header is swallowed. The busy count taken here
                // is released in finally, even if the refresh throws.
                VesselHeaderDetail.VesselId = _vesselId;
                AddIsBusy();
                try
                {
                    await VesselHeaderDetail.RefreshDetail();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            catch (Exception)
            {
                // Suppress
            }
        }

        /// <summary>
        /// Does nothing when the work-order id is blank. If the fetch is cancelled, DefectDetails
        /// keeps its previous value and the steps below run on that value. The hierarchy and
        /// component header are then loaded in sequence because both read the _componentId chosen
        /// here.
        /// </summary>
        private async Task GetDefectDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                AddIsBusy();
                try
                {
                    DefectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (_defectDetails == null)
                {
                    return;
                }

                // Example: a PtrId of "C1" gives _componentId "C1" and leaves _systemAreaId
                // unchanged. A blank PtrId with ParentComponentId "P1" and PgrId "S1" gives
                // _componentId "P1" and _systemAreaId "S1".
                if (!string.IsNullOrWhiteSpace(_defectDetails.HeaderDetail.PtrId))
                {
                    _componentId = _defectDetails.HeaderDetail.PtrId;
                }
                else
                {
                    _componentId = _defectDetails.HeaderDetail.ParentComponentId;
                    _systemAreaId = _defectDetails.HeaderDetail.PgrId;
                }

                await GetSystemAreaPath(token);
                await GetComponentDetails(token);
            }
        }

        /// <summary>
        /// When _componentId is set, the request carries only that component with a null system
        /// area. Otherwise it carries _systemAreaId and _parentComponentId. A cancelled call leaves
        /// componentHierarchy null, so the current ComponentHierarchy is kept.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<Entities.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = null;
            string systemAreaId = null;
            string componentId;

            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            else
            {
                systemAreaId = _systemAreaId;
                componentId = _parentComponentId;
            }

            AddIsBusy();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.
                    GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = systemAreaId }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            

            // The list is wrapped and then reordered by descending Index. Because the property is
            // assigned twice, two change notifications are raised. A null or empty result leaves
            // the previous hierarchy in place.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// Takes no busy count. A blank _componentId or a cancelled call leaves componentDetail
        /// null, which resets ComponentDetails to null rather than keeping the old header.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
        {
            Entities.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }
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
        /// Skipped when the work-order id is blank. A null or cancelled response leaves
        /// DefectHeaderDetail as it was.
        /// </summary>
        private async Task GetDefectWorkOrderDetail(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                Entities.DefectManager.DefectWorkOrder response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(_defectWorkOrderId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                

                if (response != null)
                {
                    DefectHeaderDetail = new DefectWorkOrderViewModel(response, NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Fetches only when the list was not copied from the parameter and the action has a MacId.
        /// The empty collection is set before the request, so the list is non-null even if the
        /// fetch is cancelled or returns nothing.
        /// </summary>
        private async Task GetLinkedRequisition(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                // reset the list to blank
                MarineCorrectiveAction.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();

                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;

                // Looks up associations where the corrective action is the source and vessel
                // requisitions are the related table, filtered by the
                // requisition-to-defect-manager association type.
                var request = new LinkedModuleDetailRequest()
                {
                    VesselId = _vesselId,
                    IsSource = false,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                    SourceId = MarineCorrectiveAction.MacId,
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselRequisition),
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VslReqLinkedToDefectManager)
                };

                AddIsBusy();

                try
                {
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // The list is checked again after the await because the action's collection could
                // have been replaced meanwhile. Each added view model is stamped with _vesselId.
                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any() && MarineCorrectiveAction.LinkedRequisition != null)
                {
                    MarineCorrectiveAction.LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext) { VesselId = _vesselId }));
                }
            }
        }

        /// <summary>
        /// Works like GetLinkedRequisition, but the request filters by the action's MacId as a
        /// linked key with the inspection-findings association type.
        /// </summary>
        private async Task GetLinkedFinding(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedFinding == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                // reset the list to blank
                MarineCorrectiveAction.LinkedFinding = new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>();

                List<LinkedInspectionFindingsResponse> linkedFindingDetails = null;
                var request = new LinkedInspectionFindingsRequest()
                {
                    VesselId = _vesselId,
                    LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MarineCorrectiveActionInspectionsFindingsAssociation),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction)
                };

                AddIsBusy();
                try
                {
                    linkedFindingDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedInspectionFindingDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (linkedFindingDetails != null && linkedFindingDetails.Any() && MarineCorrectiveAction.LinkedFinding != null)
                {
                    // Calls Cleanup on the collection before the results are added.
                    MarineCorrectiveAction.LinkedFinding.Cleanup();
                    MarineCorrectiveAction.LinkedFinding.AddRange(linkedFindingDetails.Select(x => new LinkedInspectionFindingsResponseViewModel(x, NavigationContext) { VesselId = _vesselId }));
                }
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one takes no busy count and sets no empty list first.
        /// LinkedTechnicalCircular therefore stays null when nothing comes back, and SetCount skips
        /// it. The vessel id comes straight from the action's VesId, which ExtractParameter also
        /// copied into _vesselId.
        /// </summary>
        private async Task GetLinkedTechnicalCircularList(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedTechnicalCircular == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                var request = new LinkedDocumentManagerRequest()
                {
                    VesselId = MarineCorrectiveAction.VesId,
                    LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MarineCorrectiveActionTechnicalCircularLinkedTo),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction)
                };

                List<LinkedDocumentManagerResponse> responses = null;

                try
                {
                    responses = await VMService.DataService.DocumentManagerAPI.GetLinkedDocumentManagerDetails(request, token);
                }
                catch (OperationCanceledException) { }

                if (responses != null && responses.Any())
                {
                    MarineCorrectiveAction.LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);
                    MarineCorrectiveAction.LinkedTechnicalCircular.AddRange(responses.Select(x => new LinkedDocumentManagerResponseViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Gives the action an empty work-order collection only when it has none, so an existing
        /// list is never replaced.
        /// </summary>
        private void InitialiseWorkOrderList()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null)
            {
                MarineCorrectiveAction.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The busy count is taken before the request is built, and the finally block releases it
        /// on every path. The inner MacId test repeats the outer condition, so when it is reached
        /// the service is always called.
        /// </summary>
        private async Task GetLinkedWorkOrderList(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                InitialiseWorkOrderList();
                AddIsBusy();
                var request = new Entities.Common.LinkedModuleDetailRequest()
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VslPlannedJobDefMgrMCA),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselPlannedJobDefinition),
                    SourceId = MarineCorrectiveAction.MacId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                    VesselId = _vesselId
                };

                List<Entities.Common.LinkedWorkOrderDetail> result = null;

                try
                {
                    if (!string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
                    {
                        result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any() && MarineCorrectiveAction.LinkedWorkOrder != null)
                {
                    MarineCorrectiveAction.LinkedWorkOrder.AddRange(result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext) { VesselId = _vesselId }));
                }
            }
        }

        /// <summary>
        /// Gives the action an empty drill collection only when it has none.
        /// </summary>
        private void InitialiseDrillsList()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills == null)
            {
                MarineCorrectiveAction.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Works like GetLinkedFinding, but queries the drill campaign service with the
        /// corrective-action-to-drill association type. The empty list is set up before the request
        /// so it is non-null on cancellation.
        /// </summary>
        private async Task GetLinkedDrills(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                InitialiseDrillsList();

                List<LinkedDrillCampaignResponse> result = null;

                var request = new LinkedDrillCampaignRequest()
                {
                    VesselId = _vesselId,
                    LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MarineCorrectiveActionToMDC),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction)
                };

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SSDrillCampaignMaintainerAPI.GetLinkedDrillCampaignDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any() && MarineCorrectiveAction.LinkedDrills != null)
                {
                    MarineCorrectiveAction.LinkedDrills.Cleanup();
                    MarineCorrectiveAction.LinkedDrills.AddRange(result.Select(drill => new LinkedDrillCampaignResponseViewModel(drill, NavigationContext) { VesselId = _vesselId }));
                }
            }
        }

        /// <summary>
        /// Recomputes LinksCount from scratch by counting only the non-deleted items of each list;
        /// null lists add nothing. Example: 2 requisitions (one deleted), 3 findings and no other
        /// lists give 1 + 3 = 4. RaiseCommandChanges runs even when there is no action.
        /// </summary>
        private void SetCount()
        {
            if (MarineCorrectiveAction != null)
            {
                MarineCorrectiveAction.LinksCount = 0;

                if (MarineCorrectiveAction.LinkedRequisition != null && MarineCorrectiveAction.LinkedRequisition.Any())
                {
                    MarineCorrectiveAction.LinksCount += MarineCorrectiveAction.LinkedRequisition.Where(x => !x.IsDeleted).Count();
                }

                if (MarineCorrectiveAction.LinkedFinding != null && MarineCorrectiveAction.LinkedFinding.Any())
                {
                    MarineCorrectiveAction.LinksCount += MarineCorrectiveAction.LinkedFinding.Where(x => !x.IsDeleted).Count();
                }

                if (MarineCorrectiveAction.LinkedWorkOrder != null && MarineCorrectiveAction.LinkedWorkOrder.Any())
                {
                    MarineCorrectiveAction.LinksCount += MarineCorrectiveAction.LinkedWorkOrder.Where(x => !x.IsDeleted).Count();
                }

                if (MarineCorrectiveAction.LinkedDrills != null && MarineCorrectiveAction.LinkedDrills.Any())
                {
                    MarineCorrectiveAction.LinksCount += MarineCorrectiveAction.LinkedDrills.Where(x => !x.IsDeleted).Count();
                }

                if (MarineCorrectiveAction.LinkedTechnicalCircular != null && MarineCorrectiveAction.LinkedTechnicalCircular.Any())
                {
                    MarineCorrectiveAction.LinksCount += MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => !x.IsDeleted).Count();
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds each requisition from a new entity holding the listed fields, then carries over
        /// IsDeleted and VesselId. The copied action gets its own view models instead of sharing
        /// the parameter's.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> GetRequitionList(List<LinkedOrderRequisitionDetailViewModel> linkedOrders)
        {
            return new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(
                        linkedOrders.Select(x => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail
                        {
                            VmaId = x.VmaId,
                            OrderId = x.OrderId,
                            OrderNumber = x.OrderNumber,
                            OrderDate = x.OrderDate,
                            RequestedDate = x.RequestedDate,
                            PurchaseOrderPriority = x.PurchaseOrderPriority,
                            Status = x.Status,
                            OrderType = x.OrderType,
                            OrderTitle = x.OrderTitle,
                            CoyId = x.CoyId
                        }, NavigationContext)
                        { IsDeleted = x.IsDeleted, VesselId = x.VesselId }));
        }

        /// <summary>
        /// Copies every listed work-order field into a new entity. The JSA, reschedule, deletion
        /// and vessel values are set on the view model itself, since they are not part of the
        /// entity copy.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> GetWorkOrderList(List<LinkedWorkOrderDetailViewModel> linkedWorkOrder)
        {
            return new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(
                linkedWorkOrder.Select(wo => new LinkedWorkOrderDetailViewModel(new Entities.Common.LinkedWorkOrderDetail
                {
                    VmaId = wo.VmaId,
                    WorkOrderName = wo.WorkOrderName,
                    ComponentName = wo.ComponentName,
                    JobTypeShortCode = wo.JobTypeShortCode,
                    DueDate = wo.DueDate,
                    ResponsibilityRankDescription = wo.ResponsibilityRankDescription,
                    StatusShortCode = wo.StatusShortCode,

                    WorkOrderId = wo.WorkOrderId,
                    DwoId = wo.DwoId,
                    PstId = wo.PstId,
                    PtrId = wo.PtrId,
                    IndicationTypeId = wo.IndicationTypeId,
                    IntervalTypeId = wo.IntervalTypeId,
                    IntervalTypeShortCode = wo.IntervalTypeShortCode,
                    IntervalValue = wo.IntervalValue,
                    JobId = wo.JobId,
                    JobTypeDescription = wo.JobTypeDescription,
                    JobTypeId = wo.JobTypeId,
                    ParentPtrId = wo.ParentPtrId,
                    PgrId = wo.PgrId,
                    RescheduleCount = wo.RescheduleCount,
                    ResponsibilityRankShortCode = wo.ResponsibilityRankShortCode,
                    StatusDescription = wo.StatusDescription,
                    StatusId = wo.StatusId,
                    IntervalTypeDescription = wo.IntervalTypeDescription
                }, NavigationContext)
                { JsaPermitRequired = wo.JsaPermitRequired, MappedJsaId = wo.MappedJsaId, JsaRequired = wo.JsaRequired, RescheduleType = wo.RescheduleType, IsDeleted = wo.IsDeleted, VesselId = wo.VesselId }));
        }

        /// <summary>
        /// Rebuilds each finding from a new entity holding the listed fields, including the
        /// responsibility details. IsDeleted and VesselId are then set on the new view model.
        /// </summary>
        private SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> GetFindingList(List<LinkedInspectionFindingsResponseViewModel> linkedInspections)
        {
            return new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>(
                linkedInspections.Select(x => new LinkedInspectionFindingsResponseViewModel(new LinkedInspectionFindingsResponse
                {
                    VmaId = x.VmaId,
                    InspectionId = x.InspectionId,
                    FindingId = x.FindingId,
                    InspectionReferenceNo = x.InspectionReferenceNo,
                    VesselReferenceNo = x.VesselReferenceNo,
                    CategoryName = x.CategoryName,
                    Description = x.Description,
                    AssignedToName = x.AssignedToName,
                    DueDate = x.DueDate,
                    InspectionTypeName = x.InspectionTypeName,
                    ManageActionCount = x.ManageActionCount,
                    ClearedActionCount = x.ClearedActionCount,

                    VlkIdResponsibility = x.VlkIdResponsibility,
                    RankId = x.RankId,
                    RankName = x.RankName,
                    RoleName = x.RoleName,
                    ThirdPartyPosition = x.ThirdPartyPosition
                }, NavigationContext, false)
                { IsDeleted = x.IsDeleted, VesselId = x.VesselId }));
        }

        /// <summary>
        /// Unlike the other helpers, this one passes each source's Entity object to the new view
        /// model instead of building a new entity. It then sets the listed display, date and
        /// deletion properties on the new view model directly.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> GetDrillsList(List<LinkedDrillCampaignResponseViewModel> linkedDrills)
        {
            return new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(
                linkedDrills.Select(drill => new LinkedDrillCampaignResponseViewModel(drill.Entity, NavigationContext)
                {
                    VmaId = drill.VmaId,
                    Category = drill.Category,
                    GroupName = drill.GroupName,
                    GroupId = drill.GroupId,
                    RefNo = drill.RefNo,
                    CurrentdueDate = drill.CurrentdueDate,
                    RescheduledDate = drill.RescheduledDate,
                    ReqRescheduledDate = drill.ReqRescheduledDate,
                    ResponsibilityShortCode = drill.ResponsibilityShortCode,
                    IsStanding = drill.IsStanding,
                    VdcDescription = drill.VdcDescription,
                    IsCritical = drill.IsCritical,
                    DueDateBeforeResc = drill.DueDateBeforeResc,
                    LastDoneDate = drill.LastDoneDate,
                    DcdId = drill.DcdId,
                    Remark = drill.Remark,
                    TypeName = drill.TypeName,
                    Reason = drill.Reason,
                    ReasonToDelete = drill.ReasonToDelete,
                    CategoryDeleted = drill.CategoryDeleted,
                    GroupDeleted = drill.GroupDeleted,
                    TypeDeleted = drill.TypeDeleted,
                    MappingDeleted = drill.MappingDeleted,
                    DcdDeleted = drill.DcdDeleted,
                    VesselId = drill.VesselId,
                    StatusEnum = drill.StatusEnum
                }));
        }

        /// <summary>
        /// Rebuilds each technical circular from a new entity with its file and audit fields.
        /// IsDeleted is carried on the view model.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> GetTechnicalCircularList(List<LinkedDocumentManagerResponseViewModel> linkedDocumentManagerResponseViewModels)
        {
            return new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(
                linkedDocumentManagerResponseViewModels.Select(x => new LinkedDocumentManagerResponseViewModel(new LinkedDocumentManagerResponse
                {
                    VmaId = x.VmaId,
                    VesselId = x.VesselId,
                    FileName = x.FileName,
                    DmfId = x.DmfId,
                    UpdatedBy = x.UpdatedBy,
                    UpdatedOn = x.UpdatedOn
                }, NavigationContext, false)
                { IsDeleted = x.IsDeleted }));
        }

        /// <summary>
        /// Calls Cleanup on the owned child view models and drops every reference through the
        /// backing fields, so no property-change notifications are raised. The nulled command is
        /// rebuilt on next access, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_defectHeaderDetail != null)
            {
                _defectHeaderDetail.Cleanup();
                _defectHeaderDetail = null;
            }

            if (_defectDetails != null)
            {
                _defectDetails = null;
            }

            if (_marineCorrectiveAction != null)
            {
                _marineCorrectiveAction.Cleanup();
                _marineCorrectiveAction = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            base.Cleanup();
        }

        #endregion Private Methods
    }
}

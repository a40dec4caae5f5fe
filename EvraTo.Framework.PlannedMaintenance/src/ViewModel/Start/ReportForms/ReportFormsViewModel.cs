/*
 * Drives a screen that lists the report forms mapped to one vessel's system-area tree, and lets
 * the user view, reassign, locate, delete or map them. Refresh settles which vessel to show,
 * builds the side filter once and calls GetVesselReportForms. That call loads the vessel's
 * position, header and two vessel-specific attributes, then replaces the tree with a single root
 * node named after the vessel and selects it. Selecting any node runs GetChildComponents, which
 * refreshes the mapped-form list for that node and loads its child nodes. Locate walks down from
 * the root using a hierarchy fetched from the server, and _isLocatingComponent stays set until
 * that walk ends. Each long operation releases the current cancellation token before it creates
 * its own, and RaiseCommandChanges re-evaluates the commands whenever the vessel, the node or the
 * selected form changes.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class ReportFormsViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Starts true and changes only through IsSystemAreaTreeOpen; nothing else in this class
        /// writes it.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        /// <summary>
        /// During a locate, this is the node whose OnChildCategoryComponentLoaded event is hooked
        /// to SetSelectedCategoryComponentTree. It is kept so the handler can be detached before
        /// the next node is hooked, so only one node at a time drives the walk.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;
        /// <summary>
        /// Set by Refresh from the module's vessel details and by GetReportFormDetails from the
        /// selected vessel. GetVesselSpecificAttributes reads this field, not SelectedVessel, so it
        /// uses whichever value was stored before it runs.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds the last result of GetSystemAreaHierarchy. SetSelectedCategoryComponentTree
        /// matches child nodes against it at every level of a locate walk.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Captured from the selected node when a locate walk is not running. It is one of the two
        /// ids that let GetComponentAreaHierarcyPath query at all.
        /// </summary>
        private string _selectedParentComponentId;
        /// <summary>
        /// The filter parameter shared with SideListFilter. Refresh creates it once when it builds
        /// the filter; on later refreshes it is taken back from SideListFilter.Filter.
        /// </summary>
        private Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter _param;
        private string _selectedComponentId;
        /// <summary>
        /// The id sent to GetSystemAreaHierarchy. On a normal selection it comes from the node's
        /// CategoryId; on locate it comes from the selected form's PgrId.
        /// </summary>
        private string _selectedSystemAreaId;
        /// <summary>
        /// True while a locate walk is running. It stops GetChildComponents from refreshing the
        /// form list at each intermediate level. It is cleared when the walk finds no further match
        /// or no hierarchy comes back.
        /// </summary>
        private bool _isLocatingComponent;
        /// <summary>
        /// Read from the vessel attribute for the report-form hierarchy template, and passed in
        /// every tree search request.
        /// </summary>
        private string _hierarchyTemplateId;
        /// <summary>
        /// Read from the vessel attribute for hierarchy tree enhancements. It is false whenever
        /// that attribute is missing or has no bit value.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        private string _reportFormName;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ReportFormsSideFilterViewModel _sideListFilter;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        /// <summary>
        /// Created on first need, either by SearchReportForms or by GetReportFormDetails, each time
        /// with OnMappedReportFormChanged as its change callback.
        /// </summary>
        private MappedReportFormsCollectionViewModel _mappedReportForms;
        private List<MenuItem> _contextMenu;
        private List<SystemAreaHierarchyResponseViewModel> _componentAreaHierarchyList;
        private VesselPostionViewModel _vesselNextPosition;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        #endregion

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _viewReportFormsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _reassignReportFormsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _locateReportFormsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _deleteReportFormsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _mapFormCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Sent as FormName in every search request. Changing it does not search by itself;
        /// SearchCommand or a node selection does.
        /// </summary>
        public string ReportFormName
        {
            get { return _reportFormName; }
            set { Set(() => this.ReportFormName, ref _reportFormName, value); }
        }
        /// <summary>
        /// CanMapForm depends on the vessel, so a real change re-evaluates the commands.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        public ReportFormsSideFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => this.SideListFilter, ref _sideListFilter, value); }
        }
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }
        public MappedReportFormsCollectionViewModel MappedReportForms
        {
            get { return _mappedReportForms; }
            set
            {
                Set(() => MappedReportForms, ref _mappedReportForms, value);
            }
        }
        /// <summary>
        /// Built on first read. The four command getters are called at that moment, so reading the
        /// menu also creates those commands.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => this.IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }
        public List<SystemAreaHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set
            {
                Set(() =>ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }
        /// <summary>
        /// RemainingDaysStatus is derived from this value, so a change raises that property as
        /// well.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }
        /// <summary>
        /// Gives "Arrived" for zero or negative days, "1 Day to go" for exactly 1, and, for
        /// example, "14 Days to go" for 14. It gives an empty string when there is no position or
        /// no entity.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null) {
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : (VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go",VesselNextPosition.Entity.RemainingDaysforArrival));
                }
                    return "";
            }
        }
        
        /// <summary>
        /// Only an actual change starts child loading. Assigning the node that is already selected
        /// does not reload anything.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {

                    OnSelectedCategoryComponentChange();
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registers for the refresh message before the design-mode check, so runtime instances
        /// receive it; Cleanup unregisters it. In design mode the rest fills a sample tree, vessel,
        /// position and one mapped form so the designer has data to show.
        /// </summary>
        public ReportFormsViewModel() : base("Report Forms", "Report Forms",new ResourceIcon("ReportFromGeometry"))
        {
          
            // Any bool sent with this token calls RefreshData, whatever the bool's value.
            Messenger.Default.Register<bool>(this, "RefreshReportFormToken", RefreshData);
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                ReportFormName = @"Report Form Name";
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                ComponentCategoryTreeResponseViewModel item = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "SAMPLE VESSEL",
                }, context);
                item.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "PROPULSION PLANTS"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "ELECTRICAL POWER PLANTS"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "CARGO HANDLING EQUIPMENT"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "HULL, DECK, ACCOMMODATION & STRUCTURES"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "OPERATIONS PLANTS & MACHINERY"
                }, context));


                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "HANDLING & NAVIGATION"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "VESSEL SAFETY & MARPOL"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES"
                }, context));

                item.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS"
                }, context));
                CategoryComponent.Add(item);

                SelectedVessel = new UserMenuItem
                {
                    DisplayText = "SAMPLE VESSEL",
                   
                };
                // With 14 remaining days, RemainingDaysStatus shows "14 Days to go" in the
                // designer.
                VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                {
                    VesId = "GLAS00008683",
                    VesName = "SAMPLE VESSEL",
                    CountryName = "Australia",
                    RemainingDaysforArrival = 14,
                    FromPort = "Port Walcott",
                    DateOfArrival = DateTime.Now,
                    Status = "ACT"
                }, context);
                SideListFilter = new ReportFormsSideFilterViewModel();
                // The designer collection gets an empty vessel id and no change callback.
                MappedReportForms = new MappedReportFormsCollectionViewModel(context, "", null);
                MappedReportForms.Add(new ReportFormDetailViewModel(new ReportFormDetail() { FormName = "Report Form Name", SystemAreaName = "System Area" }, context));
                // Selects the sample form so views bound to SelectedItem show it.
                MappedReportForms.SelectedItem = MappedReportForms.FirstOrDefault();
            }
        }
        #endregion

        #region Command Properties
        /// <summary>
        /// Each command below is created on first read. RaiseCommandChanges touches only the
        /// backing fields, so commands that were never read are not created there.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewReportFormsCommand
        {
            get
            {
                return _viewReportFormsCommand
                    ?? (_viewReportFormsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () => ViewReportForm(),
                                          () => CanViewReportForm()));
            }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand ReassignReportFormsCommand
        {
            get
            {
                return _reassignReportFormsCommand
                    ?? (_reassignReportFormsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () => ReassignReportForm(),
                                          () => CanReassignReportForm()));
            }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand LocateReportFormsCommand
        {
            get
            {
                return _locateReportFormsCommand
                    ?? (_locateReportFormsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () => LocateReportForm(),
                                          () => CanLocateReportForm()));
            }
        }
        /// <summary>
        /// Delete is enabled only for a selected form that has a PjlId and no mapped jobs, and only
        /// once the header detail carries a vessel id. Any missing part disables it.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand DeleteReportFormsCommand
        {
            get
            {
                return _deleteReportFormsCommand
                    ?? (_deleteReportFormsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () => DeleteReportForm(),
                                          () => CanDeleteReportForm()));
            }
        }
        /// <summary>
        /// Enabled once both a vessel and a tree node are selected.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand MapFormCommand
        {
            get
            {
                return _mapFormCommand
                    ?? (_mapFormCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () => MapForm(),
                                          () => CanMapForm()));
            }
        }
        /// <summary>
        /// This command has no CanExecute, so search is always available. SearchReportForms does
        /// nothing when no vessel or tree node is selected.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () => SearchReportForms()));
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Ignores the bool. Refresh first sets _param to null and then, once the side filter
        /// exists, takes it back from SideListFilter.Filter.
        /// </summary>
        private void RefreshData(bool refresh)
        {
            Refresh(_param);
        }
        /// <summary>
        /// Reloads only when a vessel is selected. GetVesselReportForms does not use the parameter
        /// passed to it.
        /// </summary>
        private void OnSystemAreaSelectionChange()
        {
            if (SelectedVessel != null)
            {
                GetVesselReportForms(_param);
            }
        }
        /// <summary>
        /// Passed to the form collection as its change callback. The view, reassign, locate and
        /// delete commands all depend on the collection's SelectedItem.
        /// </summary>
        private void OnMappedReportFormChanged()
        {
            RaiseCommandChanges();
        }
        #endregion

        #region private Methods
        private bool CanViewReportForm()
        {
            return MappedReportForms != null && MappedReportForms.SelectedItem != null;
        }
        private bool CanReassignReportForm()
        {
            return MappedReportForms != null && MappedReportForms.SelectedItem != null;
        }
        private bool CanLocateReportForm()
        {
            return MappedReportForms != null && MappedReportForms.SelectedItem != null;
        }
        /// <summary>
        /// Example: a selected form with PjlId "J1" and MappedJobsCount 0, on a header whose
        /// VesselId is set, enables delete. The same form with MappedJobsCount 2 disables it.
        /// </summary>
        private bool CanDeleteReportForm()
        {
            return MappedReportForms != null && MappedReportForms.SelectedItem != null
                && !string.IsNullOrWhiteSpace(MappedReportForms.SelectedItem.PjlId)
                  && MappedReportForms.SelectedItem.MappedJobsCount == 0 && _vesselHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId);
        }
        private bool CanMapForm()
        {
            return SelectedVessel != null && SelectedCategoryComponent != null;
        }
        /// <summary>
        /// IsDataMigrationRequired is true only when a form is selected and that form has no
        /// FormId. VesselId becomes an empty string, not null, when no vessel is selected.
        /// </summary>
        private void ViewReportForm()
        {
            ReportFormParameters reportFormParamater = new ReportFormParameters() { ParentTable = FormParentTable.Job, GroupingId = MappedReportForms?.SelectedItem?.PjlId, GroupTable = FormGroupTable.SystemArea, IsDataMigrationRequired = (MappedReportForms !=null && MappedReportForms.SelectedItem !=null && MappedReportForms.SelectedItem.FormId == null),
                 VesselName = VesselHeaderDetail?.VesselDetail?.Name, SystemAreaId = MappedReportForms?.SelectedItem?.PgrId };
            if(SelectedVessel != null)
            {
                reportFormParamater.VesselId = SelectedVessel.Identifier;
            }
            else
            {
                reportFormParamater.VesselId = string.Empty;
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, reportFormParamater);
        }
        /// <summary>
        /// Reads SelectedItem.Entity directly, so it depends on CanReassignReportForm having
        /// required a selected item.
        /// </summary>
        private void ReassignReportForm()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReassignReportFormsView(NavigationContext, SelectedVessel, MappedReportForms.SelectedItem.Entity.PjlId, MappedReportForms.SelectedItem.Entity.PgrId,MappedReportForms.SelectedItem.Entity.FormName);
        }
        /// <summary>
        /// Asks for confirmation first. object.Equals treats a null or non-bool dialog result as
        /// "No", and only a boxed true starts the deletion, which is not awaited.
        /// </summary>
        private void DeleteReportForm()
        {
            DialogParameters dp = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    if (object.Equals(value, true))
                    {
                        System.Threading.Tasks.Task delete = DeleteReportFormAsync();
                    }
                },
            };
            VMService.DialogService.Confirm(dp);
        }
        /// <summary>
        /// Releases any running operation's token before it creates its own. The busy counter is
        /// balanced in finally. If the call is cancelled the response stays null and nothing is
        /// shown. A false Result also shows nothing. Success reruns the search so the deleted row
        /// leaves the list.
        /// </summary>
        private async Task DeleteReportFormAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                UnmapReportFormRequest request = new UnmapReportFormRequest
                {
                    VesselId = _vesselHeaderDetail.VesselId,
                    JobLayoutId = MappedReportForms.SelectedItem.PjlId
                };
                response = await VMService.DataService.VesselServiceCoreAPI.UnmapReportForm(request, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report form deleted successfully.");
                    SearchReportForms();
                }
            }
        }
        private void MapForm()
        {
            // SelectedCategoryComponent is read without a null check. CanMapForm checks the
            // vessel and the selected node.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapFormMasterSystemTree(NavigationContext, SelectedVessel, ID,SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.SyaId);
        }
        /// <summary>
        /// GetChildComponents is started without waiting, so the commands are re-evaluated at once
        /// and again when it finishes.
        /// </summary>
        private void OnSelectedCategoryComponentChange()
        {
            System.Threading.Tasks.Task getChildComponent = GetChildComponents();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Does nothing unless both a vessel and a node are selected. The first search creates the
        /// collection for the vessel and subscribes OnRefreshComplete so the commands update after
        /// each reload.
        /// </summary>
        private void SearchReportForms()
        {
            if (SelectedVessel != null && SelectedCategoryComponent != null)
            {
                MappedReportFormRequest mappedReportFormRequest = GetSearchRequestForReportForms();
                if (MappedReportForms == null)
                {
                    MappedReportForms = new MappedReportFormsCollectionViewModel(this.NavigationContext, this.SelectedVessel.Identifier, OnMappedReportFormChanged);
                    MappedReportForms.OnRefreshComplete += RaiseCommandChanges;
                }
                MappedReportForms.RefreshComponentdetails(mappedReportFormRequest);
            }
            
        }
        /// <summary>
        /// Requires a selected node. A node with no SyaId is sent by its CategoryId. For example,
        /// SyaId "" and CategoryId "C1" give PgrId "C1", while SyaId "S1" gives PgrId null and
        /// TopSystemAreaId "S1".
        /// </summary>
        private MappedReportFormRequest GetSearchRequestForReportForms()
        {
            MappedReportFormRequest mappedPositions = new MappedReportFormRequest
            {
                FormName = ReportFormName,
                PgrId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null,
                VesId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                TopSystemAreaId = SelectedCategoryComponent.SyaId,
            };
            return mappedPositions;
        }

        /// <summary>
        /// Uses the current token instead of creating one, so a later Release call can stop it.
        /// Outside a locate walk it records the node's ids and refreshes the form list; this needs
        /// MappedReportForms, which GetReportFormDetails creates before it selects the root. It
        /// then loads the node's children when the vessel has an identifier.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent !=null) {
                var token = GetCurrentCancellationToken();
                if (!_isLocatingComponent)
                {
                    _selectedComponentId = SelectedCategoryComponent.ComponentId;
                    _selectedSystemAreaId = SelectedCategoryComponent.CategoryId;
                    _selectedParentComponentId = SelectedCategoryComponent.ParentComponentId;
                    MappedReportFormRequest requestReportForm = GetSearchRequestForReportForms();
                    MappedReportForms.RefreshComponentdetails(requestReportForm);
                }
                // Reads SelectedVessel.Identifier directly, so a vessel must already be selected
                // when any node is selected.
                if (!string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                    {
                        VesselId = SelectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                    };
                    await SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token).ConfigureAwait(true);
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets _isLocatingComponent before it selects the root, so the child load started by that
        /// selection does not refresh the form list. If the root is already selected, the setter
        /// starts no reload. The hierarchy fetch runs under a fresh token and is not awaited.
        /// </summary>
        private void LocateReportForm()
        {
            _selectedComponentId = null;
            if (MappedReportForms != null && MappedReportForms.SelectedItem != null)
            {
                _isLocatingComponent = true;
                _selectedSystemAreaId = MappedReportForms.SelectedItem.Entity.PgrId;
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                SelectedCategoryComponent.IsSelected = true;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var task1 = GetComponentAreaHierarcyPath(token);
            }
            else { _selectedSystemAreaId = null; }
        }
        /// <summary>
        /// Queries only when there is a vessel identifier and either a parent component id or a
        /// system area id, yet it sends only _selectedSystemAreaId. On cancellation
        /// _componentHierarchy stays null. Outside a locate walk the result becomes the path list,
        /// ordered by Index descending; for example, indices 0, 1, 2 become 2, 1, 0.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken) {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && (!string.IsNullOrWhiteSpace(_selectedParentComponentId) || !string.IsNullOrWhiteSpace(_selectedSystemAreaId)))
            {
                _componentHierarchy = null;
                try
                {
                    _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                }
                if (_isLocatingComponent)
                {
                    SetSelectedCategoryComponentTree();
                }
                else
                {
                    if (_componentHierarchy != null && _componentHierarchy.Any())
                    {
                        ComponentAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(_componentHierarchy.Select(x => new SystemAreaHierarchyResponseViewModel(x, NavigationContext)));
                        ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                    }
                    else { ComponentAreaHierarchyList = null; }
                }
            }
            else {
                ComponentAreaHierarchyList = null;
            }
        }
        /// <summary>
        /// Runs once after the hierarchy fetch and again whenever the hooked node raises
        /// OnChildCategoryComponentLoaded. A child of the current node matches if its SyaId is a
        /// TopSystemAreaId in the hierarchy or its CategoryId is a SystemAreaId there. The first
        /// match is hooked and selected, and selecting it loads its own children for the next step.
        /// With no match, or no hierarchy, the walk ends and the list is refreshed for the node
        /// reached.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            _isLocatingComponent = true;
            if (_componentHierarchy != null && _componentHierarchy.Any())
            {
                if (_previousSelectedCategoryComponent != null)
                {
                    _previousSelectedCategoryComponent.OnChildCategoryComponentLoaded -= SetSelectedCategoryComponentTree;
                }
                // Blank ids in the hierarchy are skipped, so a child with an empty SyaId or
                // CategoryId cannot match a blank hierarchy entry.
                var systemAreaCategoryResult = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.TopSystemAreaId)).Select(b => b.TopSystemAreaId).ToList().Contains(x.SyaId) || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId).ToList().Contains(x.CategoryId));
                var systemArea = systemAreaCategoryResult.FirstOrDefault();
                if (systemArea != null)
                {
                    _previousSelectedCategoryComponent = systemArea;
                    systemArea.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
                    SelectedCategoryComponent = systemArea;
                    SelectedCategoryComponent.IsSelected = true;
                }
                else
                {
                    // No child matches at this depth, so the current node is taken as the located
                    // one and the saved ids are cleared.
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                    _isLocatingComponent = false;
                    MappedReportFormRequest mappedReportFormRequest = GetSearchRequestForReportForms();
                    MappedReportForms.RefreshComponentdetails(mappedReportFormRequest);
                }
            }
            else
            {
                _isLocatingComponent = false;
                MappedReportFormRequest mappedReportFormRequest = GetSearchRequestForReportForms();
                MappedReportForms.RefreshComponentdetails(mappedReportFormRequest);
            }
        }
        /// <summary>
        /// Each item is bound to one of the four form commands, so whether an item is enabled
        /// follows that command's CanExecute.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>() {new MenuItem { Label = "View", Command = ViewReportFormsCommand, Icon = new ResourceIcon("ViewGeometry")},
                                         new MenuItem { Label = "Reassign", Command = ReassignReportFormsCommand, Icon = new ResourceIcon("ReassignReportFromGeometry")},
                                         new MenuItem { Label = "Locate", Command = LocateReportFormsCommand, Icon = new ResourceIcon("LinkSupplier")},
                                         new MenuItem { Label = "Delete", Command = DeleteReportFormsCommand,Icon = new ResourceIcon("DeleteGeometry"),EllipseSize = 16} };
        }
        /// <summary>
        /// The parameter is not used; the signature matches the filter's ApplyFilterAction. The
        /// load is started without waiting.
        /// </summary>
        private void GetVesselReportForms(Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            System.Threading.Tasks.Task getReportFormDetail = GetReportFormDetails();
        }
        /// <summary>
        /// Runs only once the side filter has its vessel list. It closes the vessel picker, takes
        /// the vessel from the filter and then loads data in this order.
        /// </summary>
        private async Task GetReportFormDetails()
        {
            if (SideListFilter != null && SideListFilter.Vessels != null)
            {
                SideListFilter.IsVesselsOpen = false;
                if (SideListFilter.Filter != null)
                {
                    SelectedVessel = SideListFilter.Filter.MenuItem;
                }
                // Awaited on its own before the parallel loads, because it releases and replaces
                // the current cancellation token itself.
                await GetVesselPosition().ConfigureAwait(true);
                if (MappedReportForms == null)
                {
                    // Reads SelectedVessel.Identifier, so a vessel must be chosen by this point.
                    MappedReportForms = new MappedReportFormsCollectionViewModel(NavigationContext, SelectedVessel.Identifier, OnMappedReportFormChanged);
                }
                if (SelectedVessel != null && !String.IsNullOrWhiteSpace(SelectedVessel.Identifier) && MappedReportForms != null)
                {
                    _vesselId = MappedReportForms.VesselId = SelectedVessel.Identifier;
                    MappedReportForms.OnRefreshComplete += RaiseCommandChanges;
                }
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();
                try
                {
                    var task1 = GetVesselHeaderDetail(SelectedVessel.Identifier, cancelationToken);
                    var task2 = GetVesselSpecificAttributes(cancelationToken);
                    var task3 = CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, cancelationToken);
                    // The three loads share one token. The header load fills VesselHeaderDetail,
                    // which the root node below is built from.
                    await Task.WhenAll(task1, task2, task3);
                }      
                finally
                {
                    RemoveIsBusy();
                }
                if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                {
                    ComponentCategoryTreeResponseViewModel item = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                    {
                        Name = this.VesselHeaderDetail.VesselDetail.Name
                    }, this.NavigationContext);
                    if (CategoryComponent == null)
                    {
                        CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                    }
                    // The old nodes are cleaned up before they are removed, and the tree is
                    // rebuilt with just the vessel's root node.
                    CategoryComponent.CleanupItems();
                    this.CategoryComponent.Clear();
                    this.CategoryComponent.Add(item); //Root
                    // This assignment goes through the property setter, which starts
                    // GetChildComponents for the root.
                    this.SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
                    item = null;
                }
                cancelationToken = default;
            }
        }

        /// <summary>
        /// Asks for the one selected vessel's positions and keeps the one with the earliest
        /// DateOfArrival. If none comes back or the call is cancelled, it builds a placeholder from
        /// the vessel's identifier and display text, so SelectedVessel must be set.
        /// </summary>
        private async Task GetVesselPosition()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            VesselPosition vesselNextPosition = null;
            if (SelectedVessel != null)
            {
                try
                {
                    //Getting Vessels Data from Server
                    vesselNextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.Identifier }, cancelToken).ConfigureAwait(true)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
                catch (OperationCanceledException)
                {
                }
            }
            VesselNextPosition = vesselNextPosition != null ? new VesselPostionViewModel(vesselNextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }

        /// <summary>
        /// Reuses the existing header view model and only swaps its vessel id before refreshing. A
        /// vessel built by Refresh from the module details has only an Identifier, so a blank
        /// DisplayText is filled with the vessel name here.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail().ConfigureAwait(true);
            RemoveIsBusy();
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }
        /// <summary>
        /// Skips the request when _vesselId is blank. A null or empty result clears
        /// _hierarchyTemplateId. A non-empty result without the template attribute, or with no
        /// detail, leaves the previous value in place.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.ReportFormHierarchyTemplatePerVessel,
            };
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = vesselSpecificAttributeTypes
                    }, token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                VesselSpecificAttribute vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ReportFormHierarchyTemplatePerVessel));
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else { _hierarchyTemplateId = null; }
        }

        /// <summary>
        /// Sets the flag from the attribute's ValueBit. A missing attribute, a missing bit, a blank
        /// vessel id or a cancelled call all leave the flag false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId,CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.HierarchyTreeEnhancementsforMaintenanceandReportForms
                        }
                    }, token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HierarchyTreeEnhancementsforMaintenanceandReportForms)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HierarchyTreeEnhancementsforMaintenanceandReportForms));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else { _useTreeWithComponentHierarchy =false; }
            }
            else { _useTreeWithComponentHierarchy = false; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Picks the vessel in this order. In vessel view it uses the module's vessel details.
        /// Otherwise it uses the "UserMenuItemParam" navigation entry, or keeps the current vessel
        /// when no parameters are passed.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _param = null;
            UserMenuItem u = null;
            var parameters = parameter as Dictionary<string, object>;
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // Writes the backing field directly, so no change notification or command
                    // update comes from this assignment.
                    _selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    u = SelectedVessel;
                }
            }
            else
            {
                if (parameters != null)
                {
                    u = parameters.ContainsKey("UserMenuItemParam") ? parameters["UserMenuItemParam"] as UserMenuItem : null;
                }
                else
                {
                    u = SelectedVessel;
                }
            }

            // The filter is built once and its ApplyFilterAction is hooked to
            // GetVesselReportForms. Later refreshes reuse the filter's own parameter.
            if (SideListFilter == null)
            {
                if (_param == null)
                {
                    _param = new Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter();
                }
                SideListFilter = new ReportFormsSideFilterViewModel(_param, NavigationContext);
                SideListFilter.ApplyFilterAction += GetVesselReportForms;
            }
            else
            {
                _param = SideListFilter.Filter;
            }

            if (_param != null)
            {
                _param.MenuItem = u;
            }
            // With a vessel, loading starts and is not awaited. Without one, the vessel list opens
            // so the user can choose.
            if (u != null)
            {
                GetVesselReportForms(null);
            }
            else
            {
                SideListFilter.IsVesselsOpen = true;
            }
            SideListFilter.Refresh(_param);

            // Reruns the search for the current node and form name when both already exist, for
            // example after the refresh message.
            if (SelectedCategoryComponent != null && MappedReportForms != null)
            {
                MappedReportFormRequest requestReportForm = GetSearchRequestForReportForms();
                MappedReportForms.RefreshComponentdetails(requestReportForm);
            }
        }
        #endregion
        /// <summary>
        /// Only commands already created are raised. SearchCommand has no CanExecute, so it is left
        /// out.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_viewReportFormsCommand != null)
            {
                _viewReportFormsCommand.RaiseCanExecuteChanged();
            }
            if (_reassignReportFormsCommand != null)
            {
                _reassignReportFormsCommand.RaiseCanExecuteChanged();
            }
            if (_locateReportFormsCommand != null)
            {
                _locateReportFormsCommand.RaiseCanExecuteChanged();
            }
            if (_deleteReportFormsCommand != null)
            {
                _deleteReportFormsCommand.RaiseCanExecuteChanged();
            }
            if (_mapFormCommand != null)
            {
                _mapFormCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Cleanup
        /// <summary>
        /// Unregisters the message first so no refresh arrives while the object is being torn down,
        /// then drops the commands and cleans up the child view models.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshReportFormToken", RefreshData);
            _viewReportFormsCommand = null;
            _reassignReportFormsCommand = null;
            _locateReportFormsCommand = null;
            _deleteReportFormsCommand = null;
            _mapFormCommand = null;
            _searchCommand = null;
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();

                CategoryComponent = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (MappedReportForms != null)
            {
                // Detaches the handler before cleanup so the collection no longer refers back to
                // this view model.
                MappedReportForms.OnRefreshComplete -= RaiseCommandChanges;
                MappedReportForms.Cleanup();
                MappedReportForms = null;
            }
            if (SideListFilter != null)
            {
                // Detaches the filter action so applying the filter can no longer start a load.
                SideListFilter.ApplyFilterAction -= GetVesselReportForms;
                SideListFilter.Cleanup();
                SideListFilter = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            // Setting the node to null still runs OnSelectedCategoryComponentChange.
            // GetChildComponents then skips its body because no node is selected, and only
            // re-evaluates the commands.
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();

                SelectedCategoryComponent = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            // Each path entry is cleaned up before the list is cleared and released.
            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.ForEach(x => x.Cleanup());
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            // The shared filter parameter is cleaned up last, after the filter that also held it
            // has been released.
            if (_param != null)
            {
                _param.Cleanup();
                _param = null;
            }
            
            base.Cleanup();
        }
        #endregion
    }
}

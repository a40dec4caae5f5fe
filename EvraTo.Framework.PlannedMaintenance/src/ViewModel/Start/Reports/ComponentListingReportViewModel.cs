/*
 * Drives a report screen that shows a vessel's planned-maintenance component tree, restores a
 * selection in it from navigation parameters and prints a component listing as PDF. RefreshAsync
 * loads the root tree and fetches the ancestry of the requested component or system area.
 * SetSelectedCategoryComponentTree then selects one level at a time, resuming whenever the chosen
 * node's children have loaded. A node selected by hand goes through the SelectedCategoryComponent
 * setter, which loads that node's children and rebuilds SystemAreaPath in parallel. The
 * _isSelectSystemArea flag keeps the setter quiet while the automated descent runs those loads
 * itself, and PrintAsync sends the vessel, the current selection and the displayed path as report
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using Unity;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Threading;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class ComponentListingReportViewModel : BaseNavigationViewModel
    {

        #region private members
        /// <summary>
        /// Vessel whose tree, hierarchy and report are loaded; it is set only from the RefreshAsync
        /// parameters.
        /// </summary>
        private string _vesselId;
        private string _systemAreaId;
        /// <summary>
        /// Component the descent aims for; it is set to null once the descent selects a node with
        /// this id, so later passes no longer match it.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Used together with _systemAreaId for the hierarchy lookup, but only when no component id
        /// was passed.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// While true, assigning SelectedCategoryComponent does not start
        /// GetSelectedCategoryComponentDetails, because the descent runs the same loads itself
        /// under its own token.
        /// </summary>
        bool _isSelectSystemArea;
        private ProgressIndicator _progress;
        private ComponentCategoryTreeResponseViewModel _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Names of the selected node's ancestors joined with " &gt; ", shown on screen and sent as
        /// the report's SystemArea parameter.
        /// </summary>
        private string _systemAreaPath;
        #endregion

        #region public properties

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public ComponentCategoryTreeResponseViewModel CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns false when the same node is assigned again, so reselecting it does
                // not reload anything.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // The discard starts the load without awaiting it, since a property setter
                    // cannot await.
                    if (!_isSelectSystemArea)
                        _ = GetSelectedCategoryComponentDetails();
                }
            }
        }

        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }
        #endregion

        #region constructor
        public ComponentListingReportViewModel() : base("Component Listing Report", "Component Listing Report")
        {
            // The sample tree is built only for the designer; at run time the constructor leaves
            // the tree empty and RefreshAsync builds it.
            if (IsInDesignMode == true)
            {
                CategoryComponent = new ComponentCategoryTreeResponseViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                var desingCategory = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "ALL" }, NavigationContext);
                desingCategory.ChildCategoryComponent =
                                    new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                desingCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse { Name = "PROPULSION PLANTS" }, NavigationContext));
                desingCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse { Name = "ELECTRICAL POWER PLANTS" }, NavigationContext));
                desingCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse { Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES" }, NavigationContext));
                desingCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse { Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS" }, NavigationContext));
                CategoryComponent = desingCategory;
            }
        }

        #endregion

        #region command

        RelayCommand _printCommand;
        /// <summary>
        /// The command is created on first access; Cleanup clears the field, so a later access
        /// creates a new one.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        #endregion

        /// <summary>
        /// _isInitialLoad makes the first descent step match the root's children by top system
        /// area; _componentHierarchyList holds the ancestry fetched in RefreshAsync and is read by
        /// every step of the descent.
        /// </summary>
        bool _isInitialLoad = false;
        List<ComponentHierarchyResponse> _componentHierarchyList = null;
        public override async Task RefreshAsync(object parameter)
        {
            _isInitialLoad = true;
            var token = GetCurrentCancellationToken();
            var param = parameter as Dictionary<string, object>;

            // A non-null dictionary must hold all four keys, since the indexer throws
            // KeyNotFoundException for a missing one.
            if (param != null)
            {
                _vesselId = Convert.ToString(param["VesselId"]);
                _systemAreaId = Convert.ToString(param["CategoryId"]);
                _componentId = Convert.ToString(param["ComponentId"]);
                _parentComponentId = Convert.ToString(param["ParentComponentIdKey"]);
            }


            AddIsBusy();


            // A fresh root is built for each refresh and filled with the vessel's master tree
            // before any selection is restored.
            var categoryComponent = new ComponentCategoryTreeResponseViewModel
            (new ComponentCategoryTreeResponse(), NavigationContext, new ComponentCategoryTreeParameters
            {
                IsComponentView = true,
                IsFinalSystemAreaCheckRequired = false
            }, false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new ComponentCategoryTreeResponseViewModel();
            }
            CategoryComponent = categoryComponent;

            // ShowMasterTree true and RefreshTree false match the request GetChildComponents sends
            // for each subtree.
            var searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = true,
                RefreshTree = false,

            };


            await categoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);

            // A component id takes precedence and is sent alone; otherwise the system area and
            // parent component are sent together, e.g. ComponentId empty, CategoryId "A",
            // ParentComponentIdKey "P" requests ComponentId "P" with SystemAreaId "A".
            string systemAreaId = null;
            string componentId;

            if (!string.IsNullOrWhiteSpace(_componentId))
                componentId = _componentId;
            else
            {
                systemAreaId = _systemAreaId;
                componentId = _parentComponentId;
            }


            try
            {
                // With neither id set no request is made and _componentHierarchyList is left as it
                // is.
                if (!string.IsNullOrWhiteSpace(componentId) || !string.IsNullOrWhiteSpace(systemAreaId))
                {
                    var _vesselServiceCoreAPI = VMService.DataService.VesselServiceCoreAPI;

                    _componentHierarchyList = await _vesselServiceCoreAPI.GetComponentHierarchy(
                         new GetComponentHierarchyRequest
                         {
                             VesselId = _vesselId,
                             ComponentId = componentId,
                             SystemAreaId = systemAreaId
                         }, token);
                }
                // Restores the selection down the tree using the hierarchy just loaded. The flag
                // is reset here too, once that method has finished.
                await SetSelectedCategoryComponentTree();
                _isSelectSystemArea = false;
            }
            finally
            {
                // This RemoveIsBusy balances the AddIsBusy above even when the hierarchy request
                // throws or is cancelled.
                RemoveIsBusy();
            }

        }


        public override void RaiseCommandChanges()
        {


            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Runs when a node is selected by hand: it calls ReleaseCurrentCancelationToken, takes a
        /// new token, and loads the node's children and its path in parallel under that token.
        /// </summary>
        private async Task GetSelectedCategoryComponentDetails()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetChildComponents(token), GetComponentAreaHierarcyPath(token));


            RemoveIsBusy();
        }

        /// <summary>
        /// Fetches the selected node's ancestry and turns it into SystemAreaPath; a missing vessel,
        /// selection or CategoryId clears the path instead.
        /// </summary>
        async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
            {
                var _systemAreaPathAppending = "";
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
                try
                {
                    // A node with a ComponentId is looked up by that id alone; a node without one
                    // is looked up by its ParentComponentId, with its CategoryId as the system
                    // area.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                         new GetComponentHierarchyRequest
                         {
                             VesselId = _vesselId,
                             ComponentId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.ParentComponentId : SelectedCategoryComponent.ComponentId,
                             SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.CategoryId : null
                         }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                // A cancelled request leaves the empty list in place, so the path becomes empty
                // rather than keeping the previous text.
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    int hirerachialCount = componentHierarchy.Count;
                    // Higher Index comes first, so entries Engine (Index 2), Cooling (1) and Pump
                    // (0) give "Engine > Cooling > Pump".
                    _systemAreaPathAppending = string.Join(" > ", componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                }
                SystemAreaPath = _systemAreaPathAppending;
            }
            else
            {
                SystemAreaPath = "";
            }
        }

        void Print()
        {
            // PrintAsync is started without awaiting, so the command returns at once and the busy
            // state is handled inside PrintAsync.
            var t = PrintAsync();
        }

        async Task PrintAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var componentId = "";
            var categoryId = "";
            // Only a node with a ComponentId sends a component filter; otherwise the component is
            // null and the category comes from the selection, or is null when nothing is selected.
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                componentId = SelectedCategoryComponent.ComponentId;
                categoryId = SelectedCategoryComponent.CategoryId;
            }
            else
            {
                componentId = null;
                categoryId = SelectedCategoryComponent?.CategoryId;
            }
            try
            {
                // The report definition is looked up by the file-name key of the component listing
                // entry; a null result shows an information alert instead of exporting.
                var reportRequest = await VMService.DataService.ReportMaintainerService
                .GetReportLightByFilename(EnumsHelper.GetKeyValue(
                    ReportMaster.ComponentListingReport), token);

                if (reportRequest != null)
                {
                    // Export is requested as PDF whatever format the stored definition carries.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Parameters are matched by substring, so every parameter whose name contains
                    // one of these markers receives that value.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { componentId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { categoryId };
                        }
                        if (reportParameter.ParameterName.Contains("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object> { SystemAreaPath };
                        }
                    }
                    // The indicator lives only for the export; it is removed by the finally block,
                    // or earlier when ProgressComplete fires.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found.");
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates and subscribes only when no indicator exists, so the handler is attached once
        /// per indicator.
        /// </summary>
        void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Loads the selected node's subtree with the same master-tree request as the root; nothing
        /// is loaded when no vessel id is set.
        /// </summary>
        async Task GetChildComponents(CancellationToken token)
        {
            if (SelectedCategoryComponent != null)
            {
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = true,
                    RefreshTree = false,

                };

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Selects one tree level per call. It first looks among the current selection's children
        /// for _componentId. Failing that, the first step after RefreshAsync matches the root's
        /// children by SyaId against the hierarchy's TopSystemAreaId values. Later steps match
        /// children whose ComponentId is a hierarchy ParentId or whose CategoryId is a hierarchy
        /// PgrId.
        /// </summary>
        async Task SetSelectedCategoryComponentTree()
        {
            _isSelectSystemArea = true;
            // Each call, including those made from the load handler, pairs this AddIsBusy with the
            // RemoveIsBusy at its end.
            AddIsBusy();
            if (_componentHierarchyList != null && _componentHierarchyList.Any())
            {
                ComponentCategoryTreeResponseViewModel selectedCategoryComponent = null;

                if (SelectedCategoryComponent != null)
                    selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent
                                  .Where(x => x.ComponentId == _componentId).FirstOrDefault();

                if (selectedCategoryComponent == null)
                {
                    if (_isInitialLoad)
                    {
                        // Hierarchy ids are trimmed before comparison, so an entry with
                        // TopSystemAreaId " S1 " matches a root child whose SyaId is "S1".
                        selectedCategoryComponent = CategoryComponent.ChildCategoryComponent.Where(x =>
                         _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.TopSystemAreaId))
                                                                 .Select(y => y.TopSystemAreaId.Trim()).ToList().Contains(x.SyaId)).FirstOrDefault();
                        // Cleared so that deeper levels use the ParentId and PgrId match instead.
                        _isInitialLoad = false;
                    }
                    else
                    {
                        selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.Where(
                        x => _componentHierarchyList.Where(a => !string.IsNullOrWhiteSpace(a.ParentId))
                                                     .Select(b => b.ParentId.Trim()).ToList().Contains(x.ComponentId) ||
                        _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.PgrId))
                                              .Select(y => y.PgrId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();
                    }
                }
                // When no child matches, the descent stops at the current selection.
                if (selectedCategoryComponent != null)
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();


                    // Reaching the target ends the descent: no handler is attached here, so
                    // loading its children does not call this method again.
                    if (selectedCategoryComponent.ComponentId == _componentId)
                    {
                        _componentId = null;
                        SelectedCategoryComponent = selectedCategoryComponent;
                        SelectedCategoryComponent.IsSelected = true;

                        await Task.WhenAll(GetChildComponents(token), GetComponentAreaHierarcyPath(token));
                    }
                    else
                    {
                        SelectedCategoryComponent = selectedCategoryComponent;

                        SelectedCategoryComponent.IsSelected = true;
                        // The handler is added each time a level is passed through. It detaches
                        // itself and continues the descent once this node's children arrive.
                        var levelCategoryComponent = SelectedCategoryComponent;
                        levelCategoryComponent.OnChildCategoryComponentLoaded += async () =>
                        {
                            levelCategoryComponent.OnChildCategoryComponentLoaded = null;
                            await SetSelectedCategoryComponentTree();
                        };

                        await Task.WhenAll(GetChildComponents(token), GetComponentAreaHierarcyPath(token));
                    }
                    _isSelectSystemArea = false;
                }
            }

            // Both flags are cleared on every exit, including when the hierarchy list is empty or
            // no child matched.
            _isInitialLoad = false;
            _isSelectSystemArea = false;
            RemoveIsBusy();
        }
        /// <summary>
        /// Does nothing when Progress is already null, so both the completion handler and
        /// PrintAsync's finally block can call it.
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
        /// Clearing OnChildCategoryComponentLoaded on the selected node keeps a pending children
        /// load from resuming the descent after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.OnChildCategoryComponentLoaded = null;
                SelectedCategoryComponent.Cleanup();
                // Assigning null goes through the setter; when no descent is running, it starts
                // GetSelectedCategoryComponentDetails, which finds no selection and only sets
                // SystemAreaPath to empty.
                SelectedCategoryComponent = null;
            }

            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
    }
}

/*
 * Drives a work basket listing report: the user picks a node in a vessel's PMS component/system
 * area tree and a date range, and the report is exported as a PDF. RefreshAsync reads navigation
 * parameters and reads a vessel attribute that decides which tree search is used. It then loads
 * the root tree and fetches a component hierarchy. SetSelectedCategoryComponentTree uses that
 * hierarchy to select one tree level at a time until the requested component is reached. Each
 * selection loads the node's children and builds SystemAreaPath, which PrintAsync passes, with the
 * vessel id and dates, as report parameters.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Resource.Contracts;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    /// <summary>
    /// WorkBasketListingReportViewModel is the ViewModel for WorkBasketListingReport
    /// </summary>
    public class WorkBasketListingReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        // Contains the vessel id
        private string _vesselId;
        /// <summary>
        /// System area id from the navigation parameters; sent to GetComponentHierarchy only when
        /// no component id was passed.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Target component of the tree walk; set to null once SetSelectedCategoryComponentTree
        /// selects the node with this id, so later passes no longer match on it.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Used as the component id of the hierarchy request when no component id was passed,
        /// together with _systemAreaId.
        /// </summary>
        private string _parentComponentId;

        // Check wheter the System Area/Component Tree selection is being done
        private bool _isInitialLoad = false;
        /// <summary>
        /// While true, the SelectedCategoryComponent setter skips its own detail load, because
        /// SetSelectedCategoryComponentTree loads children and path itself.
        /// </summary>
        private bool _isSelectSystemArea;
        /// <summary>
        /// Chain of ancestors returned for the requested component or system area;
        /// SetSelectedCategoryComponentTree matches tree nodes against its TopSystemAreaId,
        /// ParentId and PgrId values.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchyList = null; //to hold the component hierarchy list
        /// <summary>
        /// Read from the vessel-specific attribute in CheckNewSysteamAreaComponentTreeApplicable
        /// and copied into every tree search request, so it must be set before the root tree is
        /// loaded.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;

        // Report download progress bar
        private ProgressIndicator _progress;                                                                    // Manage progress indication for report download/upload

        // Holds the PMS Component/SystemArea tree view items
        private ComponentCategoryTreeResponseViewModel _categoryComponent;                                      // Category component detail

        // Holds the selected PMS Component/SystemArea tree view item
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;                              // Selected category component

        /// <summary>
        /// Report date range; both are required and ToDate may not be earlier than FromDate (see
        /// CreateValidationRules).
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _vesselName;
        /// <summary>
        /// Names from the top of the selected node's hierarchy down to the node, joined with " &gt;
        /// ", and sent as the SystemArea report parameter.
        /// </summary>
        private string _systemAreaPath;

        /// <summary>
        /// Created on first read of PrintCommand and cleared in Cleanup.
        /// </summary>
        private RelayCommand _printCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Progress.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                this.Set(() => this.Progress, ref _progress, value);
            }
        }

        /// <summary>
        /// Gets or sets CategoryComponent.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }

            set
            {
                this.Set(() => this.CategoryComponent, ref _categoryComponent, value);
            }
        }

        /// <summary>
        /// Gets or sets SelectedCategoryComponent.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }

            set
            {
                // Any real change, including a change to null, starts a child and path load unless
                // a programmatic selection is running. Re-assigning the same node does nothing,
                // because Set returns false.
                if (this.Set(() => this.SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (!_isSelectSystemArea)
                    {
                        // Not awaited, so the setter returns at once while the load runs.
                        var t = this.GetSelectedCategoryComponentDetails();
                    }
                }
            }
        }

        /// <summary>
        /// Validated by the FromDate rule; the ToDate rule also reads it.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }

            set
            {
                this.Set(() => this.FromDate, ref _fromDate, value);
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                this.Set(() => this.ToDate, ref _toDate, value);
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }

            set
            {
                this.Set(() => this.VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// Set by GetComponentAreaHierarcyPath; an empty string when no node, vessel or category id
        /// is available or the lookup is cancelled.
        /// </summary>
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }

            set
            {
                this.Set(() => this.SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        #endregion


        /// <summary>
        /// Initializes a new instance of the WorkBasketListingReportViewModel class.
        /// </summary>
        public WorkBasketListingReportViewModel() : base("Work Basket Listing Report", "Work Basket Listing Report")
        {
            // Only in the designer: builds a fixed sample tree, vessel name and dates so the view
            // has data to show; no service calls are made.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                CategoryComponent = new ComponentCategoryTreeResponseViewModel();

                ComponentCategoryTreeResponseViewModel cat = new ComponentCategoryTreeResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "ALL"
                }, NavigationContext);

                cat.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                cat.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "PROPULSION PLANTS",
                }, NavigationContext));

                cat.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "ELECTRICAL POWER PLANTS",
                }, NavigationContext));

                cat.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES",
                }, NavigationContext));

                cat.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS",
                }, NavigationContext));

                CategoryComponent = cat;

                VesselName = "DEMO VESSEL";
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;

            }
        }



        /// <summary>
        /// Gets PrintCommand.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Has no CanExecute predicate, so the command is always enabled; validation
                // happens inside Print.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }



        #region Methods

        /// <summary>
        /// Loads the screen for the vessel and, if given, a component or system area to preselect.
        /// The parameter must be a dictionary with the keys VesselId, ComponentId,
        /// ParentComponentIdKey, CategoryId and VesselName; the indexer throws if a key is missing.
        /// If the parameter is not a dictionary, the ids from the previous refresh are kept.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Makes the first pass of SetSelectedCategoryComponentTree search the root's children
            // by top system area instead of the selected node's children.
            _isInitialLoad = true;
            // Uses the current token rather than creating one, so later token swaps in
            // SetSelectedCategoryComponentTree do not affect these calls.
            var cancelToken = GetCurrentCancellationToken();

            var p = parameter as Dictionary<string, object>;

            if (p != null)
            {
                // Convert.ToString turns a null value into an empty string, which the
                // IsNullOrWhiteSpace checks below treat as absent.
                _vesselId = Convert.ToString(p["VesselId"]);
                _componentId = Convert.ToString(p["ComponentId"]);
                _parentComponentId = Convert.ToString(p["ParentComponentIdKey"]);
                _systemAreaId = Convert.ToString(p["CategoryId"]);
                VesselName = Convert.ToString(p["VesselName"]);
            }

            // Paired with RemoveIsBusy in the finally block.
            AddIsBusy();

            // Must run before the search request below is built, because it sets
            // _useTreeWithComponentHierarchy.
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, cancelToken);

            // A fresh root node in component view replaces the old tree on every refresh.
            ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(), NavigationContext, new ComponentCategoryTreeParameters() { IsComponentView = true, IsFinalSystemAreaCheckRequired = false }, false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new ComponentCategoryTreeResponseViewModel();
            }

            CategoryComponent = categoryComponent;

            // Build the search contract
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                ShowMasterTree = true,
                RefreshTree = false,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
            };

            // Fills the root node's tree for the vessel; the preselection below searches the
            // root's children.
            await categoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, cancelToken);


            string systemAreaId = null;
            string componentId = null;

            // A component id takes priority: only it is sent. Without one, the system area id and
            // the parent component id are sent together.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            else
            {
                systemAreaId = _systemAreaId;
                componentId = _parentComponentId;
            }


            try
            {
                // When neither id is set, no request is made and _componentHierarchyList keeps its
                // earlier value, which is null on the first refresh, so no node is preselected.
                if (!string.IsNullOrWhiteSpace(componentId) || !string.IsNullOrWhiteSpace(systemAreaId))
                {
                    _componentHierarchyList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = componentId,
                        SystemAreaId = systemAreaId
                    }, cancelToken);
                }

                // Walks the tree one level here; deeper levels are reached later from the
                // OnChildCategoryComponentLoaded handler.
                await SetSelectedCategoryComponentTree();
                // Cleared here too, once SetSelectedCategoryComponentTree has finished.
                _isSelectSystemArea = false;
            }
            finally
            {
                RemoveIsBusy();
            }

        }


        /// <summary>
        /// Attaches the validation rules
        /// </summary>
        protected override void Initialise()
        {

            // Attach validation rules
            CreateValidationRules();
        }

        #region Component/System Area Tree

        /// <summary>
        /// GetSelectedCategoryComponentDetails
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetSelectedCategoryComponentDetails()
        {
            // Loads the children and the hierarchy path of a node the user selected.
            AddIsBusy();

            // Swaps in a new cancellation token before starting, so these loads run with a token
            // of their own.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Both calls read SelectedCategoryComponent and run at the same time; neither depends
            // on the other's result.
            await Task.WhenAll(GetChildComponents(cancelToken), GetComponentAreaHierarcyPath(cancelToken));

            RemoveIsBusy();
        }

        #endregion


        #region Print
        private void Print()
        {
            // Runs every registered property rule; nothing is printed while a date is missing or
            // ToDate is before FromDate.
            if (Validate())
            {
                // Not awaited; PrintAsync handles busy state and cleanup itself.
                var t = PrintAsync();
            }
        }
        /// <summary>
        /// Print
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            VesselReportServices vesselReportServices = new VesselReportServices();

            try
            {
                // Looks up the report definition by the key of the WorkBasketListingReport entry;
                // a null result leads to the "No details found." alert.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.WorkBasketListingReport.GetKeyValue<ReportMaster>(), cancelToken);

                if (reportRequest != null)
                {
                    // The export is always requested as a PDF.
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    // Parameters are matched by substring of their name, not by equality. A
                    // parameter whose name matches several patterns gets the value of the last
                    // matching check.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                _vesselId,
                            };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                FromDate,
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                ToDate,
                            };
                        }
                        // The report receives the display path text, not a system area id.
                        if (reportParameter.ParameterName.Contains("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                SystemAreaPath,
                            };
                        }

                    }

                    // Created only if no indicator exists; ExportVesselReport reports its progress
                    // through it.
                    CreateProgess();
                    await vesselReportServices.ExportVesselReport(reportRequest, Progress, cancelToken);
                }
                else
                {
                    // Shown on the UI when the report definition is not found.
                    this.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // No action required
                // Task was cancelled
            }
            finally
            {
                // Runs on success, cancellation and failure. CleanupProgess does nothing if the
                // ProgressComplete handler has already removed the indicator.
                RemoveIsBusy();
                CleanupProgess();
            }
        }



        /// <summary>
        /// Subscribes to ProgressComplete only when a new indicator is made, so the handler is
        /// never attached twice to the same instance.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// Removes the indicator as soon as the export reports completion, before PrintAsync's
        /// finally block runs.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Creates validation rules
        /// </summary>
        private void CreateValidationRules()
        {
            // Each rule returns an empty string when valid or a message otherwise; Validate in
            // Print evaluates them.
            AddPropertyValidation(() => FromDate, () =>
            {

                var errorMessage = string.Empty;
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    errorMessage = "From date cannot be blank";
                }

                return errorMessage;
            });

            // Checks blank first, then order. For example, a ToDate one day before FromDate gives
            // the "greater than or equal" message, while equal dates pass.
            AddPropertyValidation(() => ToDate, () =>
            {
                var errorMessage = string.Empty;

                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    errorMessage = "To date cannot be blank";
                }
                else if (FromDate != null && ToDate != null && ToDate < FromDate)
                {
                    errorMessage = "To Date should be greater than or equal to From Date";
                }

                return errorMessage;
            });
        }

        #endregion
        /// <summary>
        /// GetComponents
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetChildComponents(CancellationToken token)
        {
            // Does nothing without a selected node or a vessel id.
            if (SelectedCategoryComponent != null)
            {
                // Build the search contract
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = _vesselId,
                    ShowMasterTree = true,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                // The search request carries the same settings as the root load in RefreshAsync,
                // so subtrees match the root's tree kind.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);

                    // Command availability can depend on the newly loaded children, so it is
                    // re-evaluated after each load.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Sets the selected category Component in the PMS Component/System Area Tree.
        /// </summary>
        private async Task SetSelectedCategoryComponentTree()
        {
            // Stops the SelectedCategoryComponent setter from starting a second detail load while
            // this method assigns nodes.
            _isSelectSystemArea = true;

            AddIsBusy();

            // Without a hierarchy nothing is selected, and only the flags and busy state are
            // reset.
            if (_componentHierarchyList != null && _componentHierarchyList.Any())
            {
                // First looks for the target component directly among the selected node's
                // children; this is null on the first pass, when nothing is selected yet.
                var selectCategoryComponent = SelectedCategoryComponent?.ChildCategoryComponent
                        .Where(x => x.ComponentId == _componentId)
                        .FirstOrDefault();

                if (selectCategoryComponent == null)
                {
                    // First pass: chooses the root child whose SyaId equals a trimmed
                    // TopSystemAreaId from the hierarchy. For example, an entry with
                    // TopSystemAreaId "A1 " matches a node with SyaId "A1".
                    if (_isInitialLoad)
                    {
                        // Clears the initial-load flag so that later passes search below the
                        // selected node.
                        selectCategoryComponent = CategoryComponent?.ChildCategoryComponent.Where(x => _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.TopSystemAreaId)).Select(y => y.TopSystemAreaId.Trim()).Contains(x.SyaId)).FirstOrDefault();

                        _isInitialLoad = false;
                    }
                    else
                    {
                        // Later passes: chooses the first child whose ComponentId is a parent id
                        // in the hierarchy, or whose CategoryId is a PgrId in it. This picks the
                        // next level on the way down to the target.
                        selectCategoryComponent = SelectedCategoryComponent?
                                .ChildCategoryComponent
                                .FirstOrDefault(x =>
                                    _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.ParentId)).Select(b => b.ParentId.Trim()).ToList()
                                    .Contains(x.ComponentId) ||
                                     _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId.Trim()).ToList()
                                    .Contains(x.CategoryId));
                    }
                }

                // If no child matches, the walk stops at the current node.
                if (selectCategoryComponent != null)
                {
                    // Replaces the token that RefreshAsync or an earlier pass used.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // Reaching the target clears _componentId and attaches no handler, which ends
                    // the walk at this node.
                    if (selectCategoryComponent.ComponentId == _componentId)
                    {
                        _componentId = null;
                        SelectedCategoryComponent = selectCategoryComponent;
                        SelectedCategoryComponent.IsSelected = true;
                        await Task.WhenAll(GetChildComponents(cancelToken), GetComponentAreaHierarcyPath(cancelToken));
                    }
                    else
                    {
                        // An intermediate level: after it is selected, its children load and the
                        // handler below runs the next pass.
                        SelectedCategoryComponent = selectCategoryComponent;
                        SelectedCategoryComponent.IsSelected = true;
                        // The handler detaches itself from the node the first time it fires.
                        SelectedCategoryComponent.OnChildCategoryComponentLoaded += async () =>
                        {
                            selectCategoryComponent.OnChildCategoryComponentLoaded = null;
                            // Runs once the node reports its children loaded, repeating the search
                            // one level further down the now-filled subtree.
                            await SetSelectedCategoryComponentTree();
                        };

                        await Task.WhenAll(GetChildComponents(cancelToken), GetComponentAreaHierarcyPath(cancelToken));
                    }

                    // Cleared again right after this level's loads finish; each pass sets it anew
                    // at its start.
                    _isSelectSystemArea = false;
                }
            }

            // Reset on every exit, so a later user selection in the tree triggers the normal
            // detail load.
            _isInitialLoad = false;
            _isSelectSystemArea = false;

            RemoveIsBusy();
        }

        /// <summary>
        /// Sets the path string for the selected vessel Component or system area tree node.
        /// </summary>
        /// <param name="cancelToken">Cancellation Token</param>
        /// <returns>Task</returns>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // The path is built only for a node with a category id; otherwise the path is cleared.
            if (!string.IsNullOrWhiteSpace(_vesselId) && SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
            {
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

                try
                {
                    // A node without a ComponentId is treated as a system area: its
                    // ParentComponentId and CategoryId are sent. Otherwise only its ComponentId is
                    // sent.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                        new GetComponentHierarchyRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.ParentComponentId : SelectedCategoryComponent.ComponentId,
                            SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.CategoryId : null,
                        }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // No action required
                    // Task was cancelled
                }

                var _systemAreaPathAppending = "";

                // Entries are ordered by descending Index before joining. For example, Index 2
                // "Engine", Index 1 "Cooling" and Index 0 "Pump" give "Engine > Cooling > Pump". A
                // cancelled call leaves the empty list and so an empty path.
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    _systemAreaPathAppending = string.Join(
                        " > ",
                        componentHierarchy
                            .OrderByDescending(x => x.Index)
                            .Select(y => y.Name)
                            .ToList());
                }


                SystemAreaPath = _systemAreaPathAppending;

            }
            else
            {
                SystemAreaPath = "";
            }
        }


        /// <summary>
        /// Check the "UseTreeWithComponentHierarchy" veseel specific attribute is available.
        /// </summary>
        /// <param name="vesselId">vesselId</param>
        /// <param name="token">Cancellation Token</param>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Sets _useTreeWithComponentHierarchy from the vessel's UseTreeWithComponentHierarchy
            // attribute. It becomes false when the vessel id is blank, the call is cancelled, or
            // the attribute or its bit value is missing.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();

            try
            {
                // With a blank vessel id no request is made, and the attribute list stays null.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.UseTreeWithComponentHierarchy
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                // No action required
                // Task was cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the entry whose lookup code equals the UseTreeWithComponentHierarchy key
            // counts; if several match, the first one is used.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchy.GetKeyValue<VesselSpecificAttributeType>()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchy.GetKeyValue<VesselSpecificAttributeType>());

                if (specificAttribute != null && specificAttribute.ValueBit != null)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }

        }

        /// <summary>
        /// Detaches the completion handler before dropping the indicator; calling this again once
        /// Progress is null does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Releases the tree nodes, the print command and the progress indicator, then runs the
        /// base cleanup.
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
                // Removes any pending tree-walk handler first, so a late child load cannot restart
                // the walk on a cleaned-up view model.
                SelectedCategoryComponent.OnChildCategoryComponentLoaded = null;
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            // The next read of PrintCommand would create a new command.
            _printCommand = null;

            CleanupProgess();
            base.Cleanup();
        }

        #endregion

    }
}

/*
 * Builds the view state for the EEOI target section of a SEEMP from a navigation parameter. It
 * turns the voyage summaries into three chart series and their legends, and wraps the master
 * comment's sub-category comments into target items. The constructor works out editability from
 * the edit permission and the submitted status, then runs InitGraphDetails and then
 * InitTargetList. When the view is editable, property changes on the tracked items are forwarded
 * to an external callback. SetTargetList copies the items' entities into _commentsList, and
 * Cleanup releases the lists, which null out afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    /// <summary>
    /// <see cref="EEOITargetViewModel"/> provides the related methods, functions and properties for EEOI Target View
    /// </summary>
    public class EEOITargetViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback supplied by the host. It is stored only when the view is editable, so for
        /// read-only views RaiseExtenalCommand does nothing.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Holds the entities of the target items as collected by SetTargetList. The constructor
        /// replaces it with an empty list when a parameter is given.
        /// </summary>
        public List<SeempVesselMasterComment> _commentsList;

        #region Properties
        /// <summary>
        /// Together with _comments, decides in InitTargetList whether every sub-category gets a
        /// default comment. Both must hold, and the text must not be blank or whitespace.
        /// </summary>
        private bool _hasComments = false;
        private string _comments;
        /// <summary>
        /// The same list instance as the navigation parameter's GraphDetails. InitTargetList reads
        /// target and rolling-average values from its first element only.
        /// </summary>
        public List<VoyageSummarySeemp> _graphDetails { get; set; }

        /// <summary>
        /// Provide voyage count for graph
        /// </summary>
        public double VoyageCount
        {
            // Total number of voyage summaries, including non-lading ones, with a floor of 2. It
            // is set by InitGraphDetails.
            get { return _voyageCount; }
            set { Set(() => VoyageCount, ref _voyageCount, value); }
        }
        private double _voyageCount = 0;

        /// <summary>
        /// Provides the visibility of comment textbox whether editable or not 
        /// </summary>
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }
        private bool _canEditView;

        /// <summary>
        /// Provides Parameter detail of Seemp Vessel Master comment
        /// </summary>
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }
        private SeempVesselMasterCommentViewModel _parameterDetail;

        /// <summary>
        /// Provide list of Target
        /// </summary>
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }
        private List<SeempVesselMasterCommentViewModel> _targetList;

        /// <summary>
        /// Provides boolean value for false if seemp is approve
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }
        private bool _isEditable;

        /// <summary>
        /// Provides boolean value for true if seemp is approve
        /// </summary>
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }
        private bool _isApproveVisible;

        /// <summary>
        /// Provide visibility of comment textbox if seemp is approve 
        /// </summary>
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }
        private bool _isApproveEditable;

        /// <summary>
        /// Provide list of Co2 per tons
        /// </summary>
        public List<ValueByVoyageIndex> Co2PerTonsCollection
        {
            get { return _co2PerTonsCollection; }
            set { Set(() => Co2PerTonsCollection, ref _co2PerTonsCollection, value); }
        }
        private List<ValueByVoyageIndex> _co2PerTonsCollection;

        /// <summary>
        /// Provides list of Cargo Carried
        /// </summary>
        public List<ValueByVoyageIndex> CargoCarriedCollection
        {
            get { return _cargoCarriedCollection; }
            set { Set(() => CargoCarriedCollection, ref _cargoCarriedCollection, value); }
        }
        private List<ValueByVoyageIndex> _cargoCarriedCollection;

        /// <summary>
        /// Provides list of Design EEOI
        /// </summary>
        public List<ValueByVoyageIndex> DesignEEOICollection
        {
            get { return _designEEOICollection; }
            set { Set(() => DesignEEOICollection, ref _designEEOICollection, value); }
        }
        private List<ValueByVoyageIndex> _designEEOICollection;

        /// <summary>
        /// Provides list of LegendDetail for graph
        /// </summary>
        public List<LegendDetailViewModel> EEOILegends
        {
            get { return _eeoiLegends; }
            set { Set(() => EEOILegends, ref _eeoiLegends, value); }
        }
        private List<LegendDetailViewModel> _eeoiLegends;

        /// <summary>
        /// Provides availability of Design EEOI Records list
        /// </summary>
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        private bool _hasVoyageDetails;

        /// <summary>
        /// Provides boolean value of EEDI Certificate is there or not
        /// </summary>
        public bool IsEEDICertificate
        {
            get { return _isEEDICertificate; }
            set { Set(() => IsEEDICertificate, ref _isEEDICertificate, value); }
        }
        private bool _isEEDICertificate;

        /// <summary>
        /// Provide legend for second row in graph depending upon EEDI certificate availibility
        /// </summary>
        public string EEDILabelGraph
        {
            get { return _EEDILabelGraph; }
            set { Set(() => EEDILabelGraph, ref _EEDILabelGraph, value); }
        }
        private string _EEDILabelGraph;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EEOITargetViewModel"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="param">Navigation param.</param>
        /// <param name="RaiseExternalCommandChange">Raise external command change.</param>
        public EEOITargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                // With a null param none of this runs: TargetList stays null and all flags keep
                // their defaults.
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = param.Status == SeempStatus.Submitted;
                _commentsList = new List<SeempVesselMasterComment>();
                // These fields must be set before InitTargetList runs, because it reads
                // _hasComments, _comments, _graphDetails and CanEditView.
                _graphDetails = param.GraphDetails;
                HasVoyageDetails = param.HasVoyageData;
                _hasComments = param.HasComments;
                _comments = param.Comments;
                // Example: with edit permission and Submitted status, IsApproveEditable is true
                // and IsEditable is false. With edit permission and any other status, the reverse
                // holds. Without permission, both are false.
                if (!param.CanEditView)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                // Graph series are built before the target list. The order does not matter for
                // data, because InitTargetList reads _graphDetails directly rather than these
                // collections.
                InitGraphDetails(param.GraphDetails);

                InitTargetList();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EEOITargetViewModel"/> class.
        /// </summary>
        public EEOITargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time path: fills fixed sample data with no dirty tracking and no external
            // callback.
            GetTargetList();
            IsEditable = true;
        }

        /// <summary>
        /// Provides the collection of graph details 
        /// </summary>
        /// <param name="graphDetails">Graph details.</param>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // A null or empty list takes the no-data branch.
            // When it is empty, the collections and IsEEDICertificate keep their previous values.
            if (graphDetails != null && graphDetails.Any())
            {
                // Filter list if voyage type is lading or compute serial number on its basis
                var startIndex = 0;
                // The index is taken before filtering, so each kept voyage keeps its 1-based
                // position in the full list. With [ballast, lading, lading, ballast], the kept
                // indices are 2 and 3. ToList forces the lambda to run once per item, so
                // startIndex ends equal to the full count.
                var data = graphDetails.Select(obj => new { VoyageIndex = startIndex += 1, Data = obj }).ToList();
                // Only lading voyages feed the series. If none match, the three collections are
                // empty but HasVoyageDetails is still set to true below.
                data = data.Where(obj => Equals(obj.Data.PlaId, PositionActivityType.Lading.GetKeyValue())).ToList();
                Co2PerTonsCollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDerEeoi ?? 0
                }).ToList();
                CargoCarriedCollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsCargo ?? 0
                }).ToList();
                // A certificate EEDI takes precedence over the design EEOI. A voyage with neither
                // plots 0.
                DesignEEOICollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsCerificateEEDI == null ? (double)obj.Data.SvsDesEeoi.GetValueOrDefault() : Convert.ToDouble(obj.Data.SvsCerificateEEDI.Value)
                }).ToList();
                // Example: one summary leaves startIndex at 1, so VoyageCount becomes 2. Five
                // summaries give 5.
                VoyageCount = startIndex > 1 ? startIndex : 2;
                HasVoyageDetails = true;
                // True if any lading voyage carries a certificate value. This decides the first
                // legend title and EEDILabelGraph below.
                IsEEDICertificate = data.Any(obj => obj.Data.SvsCerificateEEDI != null);
            }
            else
            {
                HasVoyageDetails = false;
            }

            // Set up section title in graph
            EEOILegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel()
                {
                    // The legends are rebuilt even on the no-data branch, so the titles always
                    // follow the current IsEEDICertificate.
                    BrushName = "BrushDarkPurple",
                    Title = (IsEEDICertificate ? "EEDI by Certificate" : "EEDI by Calculation") + " (Co2 Per Tonnes nm)"
                },
                new LegendDetailViewModel() {BrushName = "BrushOchre", Title = "Derived EEOI (Co2 Per Tonnes nm)"},
                new LegendDetailViewModel() {BrushName = "BrushTeal", Title = "Cargo Carried (mt)"}
            };
            EEDILabelGraph = IsEEDICertificate ? "EEDI by Certificate" : "EEDI by Calculation";
        }

        /// <summary>
        /// Gets the target list for dummy data
        /// </summary>
        private void GetTargetList()
        {
            // Sample values for the designer; a single voyage index is enough for the chart to
            // render a point.
            ParameterDetail = new SeempVesselMasterCommentViewModel();
            TargetList = new List<SeempVesselMasterCommentViewModel>
            {
                new SeempVesselMasterCommentViewModel
                {
                    CategoryName="EEOI Target",
                    TargetValue = "10%",
                    Comment = "Vessel had maintained the EEOI during the loaded voyages 2, 3, 4 & 10. The EEOI were high for part loaded voyages 5, 6, 8 & 9. The EEOI was very high for ballast voyages 1 & 7; hence the Rolling Average was higher than the measured value. "
                 }
            };
            Co2PerTonsCollection = new List<ValueByVoyageIndex>
                {
                    new ValueByVoyageIndex
                    {
                        VoyageIndex = 1,
                        Value = 5.97
                    }
                };
            CargoCarriedCollection = new List<ValueByVoyageIndex>
                {
                    new ValueByVoyageIndex
                    {
                        VoyageIndex = 1,
                        Value = 82557
                    }
                };
            EEOILegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel() {BrushName = "BrushDarkPurple", Title = "Design EEOI"},
                new LegendDetailViewModel() {BrushName = "BrushOchre", Title = "Co2 Per Tons (nm)"},
                new LegendDetailViewModel() {BrushName = "BrushTeal", Title = "Cargo Carried (mt)"}
            };
        }

        /// <summary>
        /// Inits the target list.
        /// </summary>
        private void InitTargetList()
        {
            // TargetList is always replaced with a new, possibly empty, list. This means the
            // ForEach calls in the CanEditView block never see null.
            TargetList = new List<SeempVesselMasterCommentViewModel>();
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var subCategory in ParameterDetail.Entity.SubCategoryComment)
                {
                    // Each sub-category comment becomes its own item; the final constructor
                    // argument is passed as false.
                    var targetCategory = new SeempVesselMasterCommentViewModel(subCategory, NavigationContext, false);
                    if(_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        // The default comment is applied per item, and each application marks this
                        // view dirty and raises the external command. With three sub-categories
                        // and a comment, the callback fires three times. This is a no-op when the
                        // view is read-only.
                        targetCategory.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    TargetList.Add(targetCategory);
                }
                if (TargetList != null && TargetList.Any())
                {
                    foreach (var targetDetail in TargetList)
                    {
                        // Only the Design EEOI sub-category gets its values from the first voyage
                        // summary, and only when summaries exist.
                        if (targetDetail.ScaId == SeempSubCategory.DesignEEOI.GetKeyValue() && _graphDetails != null && _graphDetails.Any())
                        {
                            // The target is rounded to two decimals and suffixed with the item's
                            // unit. For example, 12.3456 becomes "12.35" followed by a space and
                            // NewUnit. A missing target gives "0" plus the unit.
                            targetDetail.TargetValueWithUnit = ((_graphDetails.ToList().FirstOrDefault()).DesignTargetEEOI.HasValue ? Math.Round(((_graphDetails.ToList().FirstOrDefault()).DesignTargetEEOI.Value), 2).ToString() : "0") + " " + targetDetail.NewUnit;
                            // A null rolling average converts to an empty string, fails TryParse
                            // and yields 0. Otherwise the value is rounded to two decimals and
                            // parsed back, so 3.456 becomes 3.46.
                            targetDetail.RollingAverage = float.Parse((float.TryParse((_graphDetails.ToList().FirstOrDefault()).EEOIRollingAverage.ToString(), out float f) == true ? float.Parse(Math.Round(((_graphDetails.ToList().FirstOrDefault())).EEOIRollingAverage.Value, 2).ToString()) : 0).ToString());
                            // RollingAverage was just assigned a parsed value, so the text is
                            // built from it, for example "3.46" plus the unit, or "0" plus the
                            // unit.
                            targetDetail.RollingAverageUnit = (targetDetail.RollingAverage == null ? "" : targetDetail.RollingAverage.Value.ToString() + " " + targetDetail.NewUnit);
                            // After the formatted text is stored, the numeric value is cleared, so
                            // only RollingAverageUnit carries the rolling average.
                            targetDetail.RollingAverage = null;
                        }
                    }
                }
            }
            
            // The dirty baseline is captured only after the default comments and target values are
            // applied, so those assignments do not count as user edits. ParameterDetail is
            // tracked only when it is present.
            if (CanEditView)
            {
                if (ParameterDetail != null)
                {
                    ParameterDetail.SetStartMarkDirty();
                    // Any property change on the shared parameter item forwards to the external
                    // callback through RaiseExternalChanges.
                    ParameterDetail.PropertyChanged += RaiseExternalChanges;
                }
                TargetList.ForEach(x => x.SetStartMarkDirty());
                // Handlers are attached after SetStartMarkDirty, so only changes after the
                // baseline reach the callback.
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Raises the external changes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void RaiseExternalChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name is ignored: every change on a tracked item triggers the same
            // callback.
            RaiseExtenalCommand();
        }

        /// <summary>
        /// Raises the extenal command.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            // Null when no callback was passed or when the view is not editable.
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }

        /// <summary>
        /// Sets the target list.
        /// </summary>
        public void SetTargetList()
        {
            // A fresh list is created on each call. Earlier entries are dropped, and the result is
            // empty when TargetList is null or has no items.
            _commentsList = new List<SeempVesselMasterComment>();
            if (TargetList != null && TargetList.Any())
            {
                // Each item's Entity is added as a reference, in TargetList order, so later edits
                // to an item remain visible through _commentsList.
                TargetList.ForEach(x => _commentsList.Add(x.Entity));
            }
        }

        /// <summary>
        /// Cleanup all objects
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                // ParameterDetail runs its own cleanup before it is released.
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }
            if (TargetList != null)
            {
                TargetList.ForEach(x => x.PropertyChanged -= null);
                // Dirty state is cleared on every item before the list is emptied and released.
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }
            if (Co2PerTonsCollection != null)
            {
                Co2PerTonsCollection.Clear();
                Co2PerTonsCollection = null;
            }
            if (DesignEEOICollection != null)
            {
                DesignEEOICollection.Clear();
                DesignEEOICollection = null;
            }
            if (CargoCarriedCollection != null)
            {
                CargoCarriedCollection.Clear();
                CargoCarriedCollection = null;
            }
            if (_graphDetails != null)
            {
                // Because _graphDetails is the same list the navigation parameter supplied, Clear
                // also empties it for any other holder of that parameter.
                _graphDetails.Clear();
                _graphDetails = null;
            }
            if (EEOILegends != null)
            {
                EEOILegends.Clear();
                EEOILegends = null;
            }
            // The base cleanup runs last, after all of this view's own lists have been released.
            base.Cleanup();
        }
    }
}

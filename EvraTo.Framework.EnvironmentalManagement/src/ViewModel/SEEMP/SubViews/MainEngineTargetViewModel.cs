/*
 * Builds the view model for a main-engine target panel, which shows per-voyage main-engine SFOC
 * series, a chart legend and a list of target rows. The constructor copies settings from a
 * SeempNavParameter, works out the edit and approve flags from the review status, then calls
 * InitTargetList and InitGraphDetails in that order. InitTargetList computes each row's measured
 * average and target value from the shared graph details and, in editable mode, subscribes to
 * change notifications. Those notifications are passed to an optional external callback. Cleanup
 * detaches the handlers and empties every list the model holds, including the graph list it
 * received from the parameter.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class MainEngineTargetViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Callback invoked on any tracked change; it is stored only when the view is editable, so
        /// in read-only mode RaiseExtenalCommand does nothing.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Together with _comments, decides in InitTargetList whether every target row is given a
        /// default comment.
        /// </summary>
        private bool _hasComments;
        private string _comments;
        /// <summary>
        /// Holds the same list object as param.GraphDetails, not a copy, so Cleanup's Clear empties
        /// the caller's list as well.
        /// </summary>
        public List<VoyageSummarySeemp> _graphDetails { get; set; }
        private bool _canEditView;
        public bool CanEditView
        {
            get
            {
                return this._canEditView;
            }

            set
            {
                Set(() => CanEditView, ref _canEditView, value);
            }
        }
        private SeempVesselMasterCommentViewModel _parameterDetail;
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get
            {
                return this._parameterDetail;
            }

            set
            {
                Set(() => ParameterDetail, ref _parameterDetail, value);
            }
        }
        private List<SeempVesselMasterCommentViewModel> _targetList;
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get
            {
                return this._targetList;
            }

            set
            {
                Set(() => TargetList, ref _targetList, value);
            }
        }
        private bool _isEditable;
        public bool IsEditable
        {
            get
            {
                return this._isEditable;
            }

            set
            {
                Set(() => IsEditable, ref _isEditable, value);
            }
        }
        private bool _isApproveVisible;
        public bool IsApproveVisible
        {
            get
            {
                return this._isApproveVisible;
            }

            set
            {
                Set(() => IsApproveVisible, ref _isApproveVisible, value);
            }
        }

        private bool _isApproveEditable;
        public bool IsApproveEditable
        {
            get
            {
                return this._isApproveEditable;
            }

            set
            {
                Set(() => IsApproveEditable, ref _isApproveEditable, value);
            }
        }
        private List<ValueByVoyageIndex> _meMeasuredSFOCCollection;
        public List<ValueByVoyageIndex> MEMeasuredSFOCCollection
        {
            get { return _meMeasuredSFOCCollection; }
            set
            {
                Set(() => MEMeasuredSFOCCollection, ref _meMeasuredSFOCCollection, value);
            }
        }

        private List<ValueByVoyageIndex> _meDesignSFOCCollection;
        public List<ValueByVoyageIndex> MeDesignSFOCCollection
        {
            get { return _meDesignSFOCCollection; }
            set
            {
                Set(() => MeDesignSFOCCollection, ref _meDesignSFOCCollection, value);
            }
        }

        private List<LegendDetailViewModel> _machineryMELegends;
        public List<LegendDetailViewModel> MachineryMELegends
        {
            get { return _machineryMELegends; }
            set
            {
                Set(() => MachineryMELegends, ref _machineryMELegends, value);
            }
        }
        private bool _hasVoyageDetails;
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// A null param leaves every list and flag at its default, so TargetList and the SFOC
        /// collections stay null.
        /// </summary>
        public MainEngineTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null)
           : base(context)
        {
            if (param != null)
            {
                this.CanEditView = param.CanEditView;
                this.ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                // Approval is offered only while the SEEMP status is ReviewPending.
                this.IsApproveVisible = param.Status == SeempStatus.ReviewPending;
                _graphDetails = param.GraphDetails;
                this.HasVoyageDetails = param.HasVoyageData;
                _hasComments = param.HasComments;
                _comments = param.Comments;
                // Without edit rights both flags are false and the callback is dropped, so no
                // change is reported outward.
                if (!param.CanEditView)
                {
                    this.IsApproveEditable = false;
                    this.IsEditable = false;
                }
                else
                {
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    // In editable mode the two flags are exclusive: a ReviewPending item can be
                    // approved but not edited, and any other status can be edited but not
                    // approved.
                    this.IsApproveEditable = this.IsApproveVisible;
                    this.IsEditable = !this.IsApproveVisible;
                }
                // InitTargetList must run after _graphDetails, _hasComments, _comments,
                // CanEditView and the callback are assigned, because it reads all of them.
                InitTargetList();
                // Overwrites HasVoyageDetails from the actual graph data, so the
                // param.HasVoyageData value set above lasts only until this call.
                InitGraphDetails(param.GraphDetails);
            }
        }
        /// <summary>
        /// Constructor for design-time tooling: uses a design navigation context, fills only the
        /// measured series with fixed points and leaves MeDesignSFOCCollection null.
        /// </summary>
        public MainEngineTargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            this.IsEditable = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Turns the voyage summaries into two chart series keyed by voyage position and always
        /// sets the two-entry legend, even when there is no data.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            if (graphDetails != null && graphDetails.Any())
            {
                int count = 0;
                // Numbers every entry from 1 before any filtering; ToList runs the Select at once,
                // so each entry increments count exactly once.
                var graphData = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();

                // Keeps only at-sea entries while keeping their original positions, so indexes can
                // have gaps: of four entries with only the 2nd and 4th at sea, the series get
                // indexes 2 and 4.
                graphData = graphData.Where(obj => Equals(obj.Data.PlaId, EnumsHelper.GetKeyValue(PositionActivityType.AtSea))).ToList();

                // A missing measured SFOC is plotted as 0 rather than dropped.
                this.MEMeasuredSFOCCollection = graphData.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDerMesfoc ?? 0
                }).ToList();

                this.MeDesignSFOCCollection = graphData.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDesMesfoc ?? 0
                }).ToList();

                this.HasVoyageDetails = true;
            }
            else
            {
                // An empty or null list leaves both SFOC collections unchanged.
                this.HasVoyageDetails = false;
            }

            this.MachineryMELegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel() {BrushName = "BrushDarkPurple" , Title = "ME Design SFOC g per kWH"},
                new LegendDetailViewModel() {BrushName = "BrushTeal" , Title = "ME Measured SFOC g per KWH"},
            };
        }
        /// <summary>
        /// Supplies fixed chart points for the design-time constructor: 80 measured values indexed
        /// 1 to 80, plus the same legend that InitGraphDetails builds.
        /// </summary>
        private void GetTargetList()
        {
            this.MEMeasuredSFOCCollection = new List<ValueByVoyageIndex>()
            {
                new ValueByVoyageIndex(){VoyageIndex = 1, Value = 177.50},
                new ValueByVoyageIndex(){VoyageIndex = 2, Value = 178.37},
                new ValueByVoyageIndex(){VoyageIndex = 3, Value = 174.13},
                new ValueByVoyageIndex(){VoyageIndex = 4, Value = 178.04},
                new ValueByVoyageIndex(){VoyageIndex = 5, Value = 166.33},
                new ValueByVoyageIndex(){VoyageIndex = 6, Value = 174.43},
                new ValueByVoyageIndex(){VoyageIndex = 7, Value = 173.19},
                new ValueByVoyageIndex(){VoyageIndex = 8, Value = 169.03},
                new ValueByVoyageIndex(){VoyageIndex = 9, Value = 175.41},
                new ValueByVoyageIndex(){VoyageIndex = 10, Value = 175},
                new ValueByVoyageIndex(){VoyageIndex = 11, Value = 172.95},
                new ValueByVoyageIndex(){VoyageIndex = 12, Value = 183.24},
                new ValueByVoyageIndex(){VoyageIndex = 13, Value = 171.92},
                new ValueByVoyageIndex(){VoyageIndex = 14, Value = 174.58},
                new ValueByVoyageIndex(){VoyageIndex = 15, Value = 193.23},
                new ValueByVoyageIndex(){VoyageIndex = 16, Value = 187.47},
                new ValueByVoyageIndex(){VoyageIndex = 17, Value = 42.83},
                new ValueByVoyageIndex(){VoyageIndex = 18, Value = 266.48},
                new ValueByVoyageIndex(){VoyageIndex = 19, Value = 185.31},
                new ValueByVoyageIndex(){VoyageIndex = 20, Value = 211.16},
                new ValueByVoyageIndex(){VoyageIndex = 21, Value = 216.01},
                new ValueByVoyageIndex(){VoyageIndex = 22, Value = 204.52},
                new ValueByVoyageIndex(){VoyageIndex = 23, Value = 247.31},
                new ValueByVoyageIndex(){VoyageIndex = 24, Value = 204.25},
                new ValueByVoyageIndex(){VoyageIndex = 25, Value = 200.79},
                new ValueByVoyageIndex(){VoyageIndex = 26, Value = 200.42},
                new ValueByVoyageIndex(){VoyageIndex = 27, Value = 331.85},
                new ValueByVoyageIndex(){VoyageIndex = 28, Value = 183.72},
                new ValueByVoyageIndex(){VoyageIndex = 29, Value = 175.02},
                new ValueByVoyageIndex(){VoyageIndex = 30, Value = 175.54},
                new ValueByVoyageIndex(){VoyageIndex = 31, Value = 172.19},
                new ValueByVoyageIndex(){VoyageIndex = 32, Value = 175.16},
                new ValueByVoyageIndex(){VoyageIndex = 33, Value = 181.65},
                new ValueByVoyageIndex(){VoyageIndex = 34, Value = 173.33},
                new ValueByVoyageIndex(){VoyageIndex = 35, Value = 174.49},
                new ValueByVoyageIndex(){VoyageIndex = 36, Value = 177},
                new ValueByVoyageIndex(){VoyageIndex = 37, Value = 177.78},
                new ValueByVoyageIndex(){VoyageIndex = 38, Value = 158.73},
                new ValueByVoyageIndex(){VoyageIndex = 39, Value = 179.85},
                new ValueByVoyageIndex(){VoyageIndex = 40, Value = 175.01},
                new ValueByVoyageIndex(){VoyageIndex = 41, Value = 177.50},
                new ValueByVoyageIndex(){VoyageIndex = 42, Value = 178.37},
                new ValueByVoyageIndex(){VoyageIndex = 43, Value = 174.13},
                new ValueByVoyageIndex(){VoyageIndex = 44, Value = 178.04},
                new ValueByVoyageIndex(){VoyageIndex = 45, Value = 166.33},
                new ValueByVoyageIndex(){VoyageIndex = 46, Value = 174.43},
                new ValueByVoyageIndex(){VoyageIndex = 47, Value = 173.19},
                new ValueByVoyageIndex(){VoyageIndex = 48, Value = 169.03},
                new ValueByVoyageIndex(){VoyageIndex = 49, Value = 175.41},
                new ValueByVoyageIndex(){VoyageIndex = 50, Value = 175},
                new ValueByVoyageIndex(){VoyageIndex = 51, Value = 172.95},
                new ValueByVoyageIndex(){VoyageIndex = 52, Value = 183.24},
                new ValueByVoyageIndex(){VoyageIndex = 53, Value = 171.92},
                new ValueByVoyageIndex(){VoyageIndex = 54, Value = 174.58},
                new ValueByVoyageIndex(){VoyageIndex = 55, Value = 193.23},
                new ValueByVoyageIndex(){VoyageIndex = 56, Value = 187.47},
                new ValueByVoyageIndex(){VoyageIndex = 57, Value = 42.83},
                new ValueByVoyageIndex(){VoyageIndex = 58, Value = 266.48},
                new ValueByVoyageIndex(){VoyageIndex = 59, Value = 185.31},
                new ValueByVoyageIndex(){VoyageIndex = 60, Value = 211.16},
                new ValueByVoyageIndex(){VoyageIndex = 61, Value = 216.01},
                new ValueByVoyageIndex(){VoyageIndex = 62, Value = 204.52},
                new ValueByVoyageIndex(){VoyageIndex = 63, Value = 247.31},
                new ValueByVoyageIndex(){VoyageIndex = 64, Value = 204.25},
                new ValueByVoyageIndex(){VoyageIndex = 65, Value = 200.79},
                new ValueByVoyageIndex(){VoyageIndex = 66, Value = 200.42},
                new ValueByVoyageIndex(){VoyageIndex = 67, Value = 331.85},
                new ValueByVoyageIndex(){VoyageIndex = 68, Value = 183.72},
                new ValueByVoyageIndex(){VoyageIndex = 69, Value = 175.02},
                new ValueByVoyageIndex(){VoyageIndex = 70, Value = 175.54},
                new ValueByVoyageIndex(){VoyageIndex = 71, Value = 172.19},
                new ValueByVoyageIndex(){VoyageIndex = 72, Value = 175.16},
                new ValueByVoyageIndex(){VoyageIndex = 73, Value = 181.65},
                new ValueByVoyageIndex(){VoyageIndex = 74, Value = 173.33},
                new ValueByVoyageIndex(){VoyageIndex = 75, Value = 174.49},
                new ValueByVoyageIndex(){VoyageIndex = 76, Value = 177},
                new ValueByVoyageIndex(){VoyageIndex = 77, Value = 177.78},
                new ValueByVoyageIndex(){VoyageIndex = 78, Value = 158.73},
                new ValueByVoyageIndex(){VoyageIndex = 79, Value = 179.85},
                new ValueByVoyageIndex(){VoyageIndex = 80, Value = 175.01}
            };
            this.MachineryMELegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel() {BrushName = "BrushDarkPurple" , Title = "ME Design SFOC g per kWH"},
                new LegendDetailViewModel() {BrushName = "BrushTeal" , Title = "ME Measured SFOC g per KWH"},
            };
        }
        /// <summary>
        /// Rebuilds TargetList from the parameter entity's sub-category comments, fills in measured
        /// and target values from the graph details, and in editable mode starts dirty tracking and
        /// change forwarding.
        /// </summary>
        private void InitTargetList()
        {
            // A new empty list is assigned before any check, so later code can call ForEach on it
            // even when there are no sub-category comments.
            this.TargetList = new List<SeempVesselMasterCommentViewModel>();
            if (this.ParameterDetail != null && this.ParameterDetail.Entity.SubCategoryComment != null && this.ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var targetItem in this.ParameterDetail.Entity.SubCategoryComment)
                {
                    var target = new SeempVesselMasterCommentViewModel(targetItem, this.NavigationContext);
                    // When a non-blank default comment is supplied, each row receives it, is
                    // marked dirty and triggers the callback, so the callback fires once per row.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        target.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    this.TargetList.Add(target);
                }
                if (this.TargetList != null && this.TargetList.Any())
                {
                    foreach (var item in this.TargetList)
                    {
                        if (_graphDetails != null && _graphDetails.Any())
                        {
                            // The average covers every graph entry, not just the at-sea ones
                            // plotted by InitGraphDetails; Average on float? skips nulls and
                            // returns null when all values are null.
                            item.MeasuredValue = new List<float?>(_graphDetails.ToList().Select(x => x.SvsDerMesfoc)).Average();

                            float targetValue;
                            // A TargetValue that does not parse as a float counts as 0, which
                            // makes the target equal to the baseline.
                            var TargetPercentageValue = float.TryParse(item.TargetValue, out targetValue) ? float.Parse(item.TargetValue) : 0.00f;
                            // The baseline is the design SFOC of the first graph entry;
                            // FirstOrDefault cannot return null here because the list was checked
                            // with Any.
                            var baselineValue = _graphDetails.ToList().FirstOrDefault().SvsDesMesfoc;
                            if (TargetPercentageValue != null && baselineValue != null)
                            {
                                // The percentage is applied to the baseline: a baseline of 180
                                // with TargetValue "-5" gives 180 + (180 × -5) / 100 = 171.
                                float? targetvvalue = baselineValue + ((baselineValue * TargetPercentageValue) / 100);
                                // Rounded to two decimals and followed by a space and the row's
                                // unit; if the baseline is null this line is skipped and
                                // TargetValueWithUnit keeps its earlier value.
                                item.TargetValueWithUnit = targetvvalue != null ? Math.Round(targetvvalue.Value, 2) + " " + item.Unit : "";
                            }
                        }
                    }
                }
            }
            // Runs even when no rows were built, so it relies on TargetList having been assigned
            // above.
            TargetList.ForEach(x => x.RollingAverage = null);
            // Handlers are attached only after the default comments and computed values are
            // written, so those writes do not reach the callback through RaiseExternalChanges.
            if (this.CanEditView)
            {
                if (this.ParameterDetail != null)
                {
                    this.ParameterDetail.SetStartMarkDirty();
                    // ParameterDetail is tracked as well as the rows, so edits to the parent
                    // comment are also passed on.
                    this.ParameterDetail.PropertyChanged += RaiseExternalChanges;
                }
                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }
        /// <summary>
        /// Forwards every property change from a tracked model, whatever the property name, to the
        /// external callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }
        private void RaiseExtenalCommand()
        {
            if (this._raiseExternalCommand != null)
            {
                this._raiseExternalCommand();
            }
        }

        /// <summary>
        /// Releases the view model: cleans up ParameterDetail, unhooks and resets the rows, then
        /// clears and nulls each list before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                this.ParameterDetail.Cleanup();
                ParameterDetail = null;
            }
            if (_graphDetails != null)
            {
                // Clearing here also empties the list passed in through the SeempNavParameter,
                // because the field refers to that same list.
                this._graphDetails.Clear();
                this._graphDetails = null;
            }
            if (this.TargetList != null)
            {
                // Handlers are removed before the rows are reset and the list is cleared, so
                // ClearIsDirty and later changes on those rows do not reach the callback.
                this.TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                this.TargetList.ForEach(x => x.ClearIsDirty());
                this.TargetList.Clear();
                this.TargetList = null;
            }
            if (this.MEMeasuredSFOCCollection != null)
            {
                this.MEMeasuredSFOCCollection.Clear();
                this.MEMeasuredSFOCCollection = null;
            }

            if (this.MeDesignSFOCCollection != null)
            {
                this.MeDesignSFOCCollection.Clear();
                this.MeDesignSFOCCollection = null;
            }

            if (this.MachineryMELegends != null)
            {
                this.MachineryMELegends.Clear();
                this.MachineryMELegends = null;
            }
           
            // Base cleanup runs last, after this class has released everything it holds.
            base.Cleanup();
        }

        #endregion
    }
}

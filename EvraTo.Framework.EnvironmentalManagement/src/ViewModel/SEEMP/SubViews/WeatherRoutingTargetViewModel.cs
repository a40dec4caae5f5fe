/*
 * Backs a view that charts average wind force and average wind direction per voyage entry and
 * lists target comment rows taken from a shared parameter detail. The navigation constructor reads
 * edit and approval state from the navigation parameter. It then builds the comment rows and fills
 * the chart series, in that order. The parameterless constructor instead loads fixed sample chart
 * values against a design-time context. In edit mode, property changes on the parameter detail and
 * on each row are forwarded to an optional owner callback, and Cleanup detaches the row handlers
 * and releases the lists.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class WeatherRoutingTargetViewModel : BaseViewModel
    {
        #region Private Member

        /// <summary>
        /// Owner callback that signals something here changed. It is stored only when the view can
        /// be edited, so in read-only mode it stays null and RaiseExtenalCommand does nothing.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// This flag and _comments are copied from the navigation parameter and read once by
        /// InitTargetList. A default comment is applied to the rows only when the flag is true and
        /// the text is not blank.
        /// </summary>
        private bool _hasComments;
        private string _comments;
        private bool _canEditView;
        private SeempVesselMasterCommentViewModel _parameterDetail;
        private List<SeempVesselMasterCommentViewModel> _targetList;
        private bool _isEditable;
        private bool _isApproveVisible;
        private bool _isApproveEditable;
        /// <summary>
        /// Chart series with one point per kept voyage entry. It stays null when the navigation
        /// constructor receives no graph data.
        /// </summary>
        private List<ValueByVoyageIndex> _avgWindForcesCollection;
        private List<ValueByVoyageIndex> _avgWindDirsCollection;
        private List<LegendDetailViewModel> _weatherRoutingLegends;
        private List<LegendDetailViewModel> _windDirectionLegends;
        private bool _hasVoyageDetails;

        #endregion

        #region Public Member

        /// <summary>
        /// Edit permission from the navigation parameter. It decides whether the callback is kept,
        /// whether either editable flag can be true, and whether InitTargetList starts dirty
        /// tracking and attaches change handlers.
        /// </summary>
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }

        /// <summary>
        /// In edit mode this is the opposite of IsApproveVisible: a submitted item can be approved
        /// but not edited, and any other status can be edited but not approved. In read-only mode
        /// this flag and IsApproveEditable are both false.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        /// <summary>
        /// True only when the parameter status is Submitted. It is set whether or not the view can
        /// be edited; only IsApproveEditable depends on edit mode.
        /// </summary>
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }
        
        /// <summary>
        /// Points are keyed by VoyageIndex, which is the 1-based position of the entry in the full
        /// graph list. The index sequence therefore has gaps where non-voyage entries were filtered
        /// out.
        /// </summary>
        public List<ValueByVoyageIndex> AvgWindForcesCollection
        {
            get { return _avgWindForcesCollection; }
            set { Set(() => AvgWindForcesCollection, ref _avgWindForcesCollection, value); }
        }

        public List<ValueByVoyageIndex> AvgWindDirsCollection
        {
            get { return _avgWindDirsCollection; }
            set { Set(() => AvgWindDirsCollection, ref _avgWindDirsCollection, value); }
        }

        public List<LegendDetailViewModel> WeatherRoutingLegends
        {
            get { return _weatherRoutingLegends; }
            set { Set(() => WeatherRoutingLegends, ref _weatherRoutingLegends, value); }
        }

        public List<LegendDetailViewModel> WindDirectionLegends
        {
            get { return _windDirectionLegends; }
            set { Set(() => WindDirectionLegends, ref _windDirectionLegends, value); }
        }

        /// <summary>
        /// Copied from the parameter first, then overwritten by InitGraphDetails from whether any
        /// graph entries were passed, so the parameter's value does not survive construction.
        /// </summary>
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// When param is null every assignment is skipped, leaving all flags false and every list
        /// null. The callback is stored before InitTargetList runs so that rows given a default
        /// comment can already notify the owner.
        /// </summary>
        public WeatherRoutingTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                // The as cast yields null when SharedObj is of another type; InitTargetList then
                // builds an empty row list.
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = param.Status == SeempStatus.Submitted;
                HasVoyageDetails = param.HasVoyageData;
                _hasComments = param.HasComments;
                _comments = param.Comments;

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

                // The rows are built before the chart series. InitGraphDetails runs last so that
                // its HasVoyageDetails value is the one that remains.
                InitTargetList();

                InitGraphDetails(param.GraphDetails);
            }
        }

        /// <summary>
        /// Design-time constructor using the design navigation context. It fills only the chart
        /// series and legends with fixed sample values, leaves TargetList unset, and forces
        /// IsEditable on.
        /// </summary>
        public WeatherRoutingTargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }

        #endregion

        #region Private Private

        /// <summary>
        /// Builds both wind series from the voyage entries of the graph list and always sets both
        /// legends. If the list is null or empty, the series are not assigned and keep their
        /// current values.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            if (graphDetails != null && graphDetails.Any())
            {
                var count = 0;
                // count is incremented inside the projection, and ToList runs it at once, so each
                // entry gets its 1-based position in the unfiltered list. For example, entries
                // [Voyage, other, Voyage] keep indices 1 and 3 after the filter. Materialising
                // here matters because enumerating the lazy projection a second time would
                // continue counting from where it stopped.
                var weatherRoutingDetails = graphDetails.Select(obj => { count++; return new { VoyageIndex = count, Data = obj }; }).ToList();
                // Keeps only entries whose PlaId equals the voyage activity key. Equals compares
                // them as objects, so PlaId and the key must have the same runtime type to match.
                weatherRoutingDetails = weatherRoutingDetails.Where(obj => Equals(obj.Data.PlaId, PositionActivityType.Voyage.GetKeyValue())).ToList();

                // Missing wind values are plotted as 0 rather than dropped, so every kept entry
                // has a point in both series with the same VoyageIndex.
                AvgWindDirsCollection = weatherRoutingDetails.Select(obj => new ValueByVoyageIndex { VoyageIndex = obj.VoyageIndex, Value = (double)(obj.Data.SvsWndDir ?? 0) }).ToList();
                AvgWindForcesCollection = weatherRoutingDetails.Select(obj => new ValueByVoyageIndex { VoyageIndex = obj.VoyageIndex, Value = (double)(obj.Data.SvsWndFrce ?? 0) }).ToList();

                // Set whenever any graph entries came in, even if the voyage filter leaves both
                // series empty.
                HasVoyageDetails = true;
            }

            else
            {
                HasVoyageDetails = false;
            }

            // The legends are built whether or not data was found, so the chart keys are present
            // even with an empty chart.
            WeatherRoutingLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel { BrushName = "BrushOchre", Title = "Avg Wind Force" },
            };

            WindDirectionLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel { BrushName = "BrushTeal", Title = "Avg Wind Dir" },
            };
        }

        /// <summary>
        /// Design-time sample data with 80 points per series; entries 41 to 80 repeat entries 1 to
        /// 40 value for value. The name aside, only the chart series and legends are filled here.
        /// </summary>
        private void GetTargetList()
        {
            AvgWindDirsCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex { VoyageIndex = 1, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 2, Value = 1.67 },
                new ValueByVoyageIndex { VoyageIndex = 3, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 4, Value = 2.67 },
                new ValueByVoyageIndex { VoyageIndex = 5, Value = 1.00 },
                new ValueByVoyageIndex { VoyageIndex = 6, Value = 3.08 },
                new ValueByVoyageIndex { VoyageIndex = 7, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 8, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 9, Value = 3.20 },
                new ValueByVoyageIndex { VoyageIndex = 10, Value = 2.83 },
                new ValueByVoyageIndex { VoyageIndex = 11, Value = 2.40 },
                new ValueByVoyageIndex { VoyageIndex = 12, Value = 2.67 },
                new ValueByVoyageIndex { VoyageIndex = 13, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 14, Value = 2.61 },
                new ValueByVoyageIndex { VoyageIndex = 15, Value = 1.75 },
                new ValueByVoyageIndex { VoyageIndex = 16, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 17, Value = 2.67 },
                new ValueByVoyageIndex { VoyageIndex = 18, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 19, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 20, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 21, Value = 2.75 },
                new ValueByVoyageIndex { VoyageIndex = 22, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 23, Value = 3.40 },
                new ValueByVoyageIndex { VoyageIndex = 24, Value = 3.20 },
                new ValueByVoyageIndex { VoyageIndex = 25, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 26, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 27, Value = 3.67 },
                new ValueByVoyageIndex { VoyageIndex = 28, Value = 1.50 },
                new ValueByVoyageIndex { VoyageIndex = 29, Value = 3.25 },
                new ValueByVoyageIndex { VoyageIndex = 30, Value = 3.33 },
                new ValueByVoyageIndex { VoyageIndex = 31, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 32, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 33, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 34, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 35, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 36, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 37, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 38, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 39, Value = 3.10 },
                new ValueByVoyageIndex { VoyageIndex = 40, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 41, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 42, Value = 1.67 },
                new ValueByVoyageIndex { VoyageIndex = 43, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 44, Value = 2.67 },
                new ValueByVoyageIndex { VoyageIndex = 45, Value = 1.00 },
                new ValueByVoyageIndex { VoyageIndex = 46, Value = 3.08 },
                new ValueByVoyageIndex { VoyageIndex = 47, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 48, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 49, Value = 3.20 },
                new ValueByVoyageIndex { VoyageIndex = 50, Value = 2.83 },
                new ValueByVoyageIndex { VoyageIndex = 51, Value = 2.40 },
                new ValueByVoyageIndex { VoyageIndex = 52, Value = 2.67 },
                new ValueByVoyageIndex { VoyageIndex = 53, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 54, Value = 2.61 },
                new ValueByVoyageIndex { VoyageIndex = 55, Value = 1.75 },
                new ValueByVoyageIndex { VoyageIndex = 56, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 57, Value = 2.67 },
                new ValueByVoyageIndex { VoyageIndex = 58, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 59, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 60, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 61, Value = 2.75 },
                new ValueByVoyageIndex { VoyageIndex = 62, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 63, Value = 3.40 },
                new ValueByVoyageIndex { VoyageIndex = 64, Value = 3.20 },
                new ValueByVoyageIndex { VoyageIndex = 65, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 66, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 67, Value = 3.67 },
                new ValueByVoyageIndex { VoyageIndex = 68, Value = 1.50 },
                new ValueByVoyageIndex { VoyageIndex = 69, Value = 3.25 },
                new ValueByVoyageIndex { VoyageIndex = 70, Value = 3.33 },
                new ValueByVoyageIndex { VoyageIndex = 71, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 72, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 73, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 74, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 75, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 76, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 77, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 78, Value = 2.00 },
                new ValueByVoyageIndex { VoyageIndex = 79, Value = 3.10 },
                new ValueByVoyageIndex { VoyageIndex = 80, Value = 2.00 },
            };

            AvgWindForcesCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex { VoyageIndex = 1, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 2, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 3, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 4, Value = 3.33 },
                new ValueByVoyageIndex { VoyageIndex = 5, Value = 5.50 },
                new ValueByVoyageIndex { VoyageIndex = 6, Value = 4.46 },
                new ValueByVoyageIndex { VoyageIndex = 7, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 8, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 9, Value = 4.30 },
                new ValueByVoyageIndex { VoyageIndex = 10, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 11, Value = 5.00 },
                new ValueByVoyageIndex { VoyageIndex = 12, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 13, Value = 4.67 },
                new ValueByVoyageIndex { VoyageIndex = 14, Value = 3.61 },
                new ValueByVoyageIndex { VoyageIndex = 15, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 16, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 17, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 18, Value = 4.80 },
                new ValueByVoyageIndex { VoyageIndex = 19, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 20, Value = 3.75 },
                new ValueByVoyageIndex { VoyageIndex = 21, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 22, Value = 3.75 },
                new ValueByVoyageIndex { VoyageIndex = 23, Value = 3.40 },
                new ValueByVoyageIndex { VoyageIndex = 24, Value = 2.80 },
                new ValueByVoyageIndex { VoyageIndex = 25, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 26, Value = 3.33 },
                new ValueByVoyageIndex { VoyageIndex = 27, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 28, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 29, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 30, Value = 2.33 },
                new ValueByVoyageIndex { VoyageIndex = 31, Value = 1.00 },
                new ValueByVoyageIndex { VoyageIndex = 32, Value = 2.33 },
                new ValueByVoyageIndex { VoyageIndex = 33, Value = 2.92 },
                new ValueByVoyageIndex { VoyageIndex = 34, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 35, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 36, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 37, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 38, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 39, Value = 3.60 },
                new ValueByVoyageIndex { VoyageIndex = 40, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 41, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 42, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 43, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 44, Value = 3.33 },
                new ValueByVoyageIndex { VoyageIndex = 45, Value = 5.50 },
                new ValueByVoyageIndex { VoyageIndex = 46, Value = 4.46 },
                new ValueByVoyageIndex { VoyageIndex = 47, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 48, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 49, Value = 4.30 },
                new ValueByVoyageIndex { VoyageIndex = 50, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 51, Value = 5.00 },
                new ValueByVoyageIndex { VoyageIndex = 52, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 53, Value = 4.67 },
                new ValueByVoyageIndex { VoyageIndex = 54, Value = 3.61 },
                new ValueByVoyageIndex { VoyageIndex = 55, Value = 3.50 },
                new ValueByVoyageIndex { VoyageIndex = 56, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 57, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 58, Value = 4.80 },
                new ValueByVoyageIndex { VoyageIndex = 59, Value = 4.50 },
                new ValueByVoyageIndex { VoyageIndex = 60, Value = 3.75 },
                new ValueByVoyageIndex { VoyageIndex = 61, Value = 4.00 },
                new ValueByVoyageIndex { VoyageIndex = 62, Value = 3.75 },
                new ValueByVoyageIndex { VoyageIndex = 63, Value = 3.40 },
                new ValueByVoyageIndex { VoyageIndex = 64, Value = 2.80 },
                new ValueByVoyageIndex { VoyageIndex = 65, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 66, Value = 3.33 },
                new ValueByVoyageIndex { VoyageIndex = 67, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 68, Value = 2.50 },
                new ValueByVoyageIndex { VoyageIndex = 69, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 70, Value = 2.33 },
                new ValueByVoyageIndex { VoyageIndex = 71, Value = 1.00 },
                new ValueByVoyageIndex { VoyageIndex = 72, Value = 2.33 },
                new ValueByVoyageIndex { VoyageIndex = 73, Value = 2.92 },
                new ValueByVoyageIndex { VoyageIndex = 74, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 75, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 76, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 77, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 78, Value = 3.00 },
                new ValueByVoyageIndex { VoyageIndex = 79, Value = 3.60 },
                new ValueByVoyageIndex { VoyageIndex = 80, Value = 3.50 },
            };

            WeatherRoutingLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel { BrushName = "BrushOchre", Title = "Avg Wind Force" },
            };

            // The direction legend brush here differs from the one InitGraphDetails uses, so
            // design-time and runtime charts show different colours for wind direction.
            WindDirectionLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel { BrushName = "BrushDarkPurple", Title = "Avg Wind Dir" },
            };
        }

        /// <summary>
        /// Rebuilds TargetList by wrapping each sub-category comment of the parameter detail. The
        /// result is always a non-null list, which is empty when there is no parameter detail or no
        /// comments.
        /// </summary>
        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var comment in ParameterDetail.Entity.SubCategoryComment)
                {
                    // Each wrapper shares this view model's navigation context, and the third
                    // argument is false for every row.
                    var temp = new SeempVesselMasterCommentViewModel(comment, NavigationContext, false);

                    // When the parameter carried a comment, it becomes every row's default and the
                    // row is flagged dirty explicitly. The callback fires once per row, so n rows
                    // give n notifications.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        temp.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    
                    TargetList.Add(temp);
                }
                
                if (TargetList != null && TargetList.Any())
                {
                    foreach (var item in TargetList)
                    {
                        // For rows with this ScaId and a non-blank Unit, the unit is appended in
                        // parentheses; for example, CategoryName "Speed" with Unit "kn" becomes
                        // "Speed (kn)". The Contains check keeps a name that already holds the
                        // unit from getting a second suffix.
                        if (item.ScaId == "GLAS00000019" && !string.IsNullOrWhiteSpace(item.Unit) &&
                            !item.CategoryName.Contains(item.Unit))
                        {
                            item.CategoryName = $"{item.CategoryName} ({item.Unit})";
                        }
                    }
                }
            }

            // RollingAverage is cleared on every row, including rows built without a default
            // comment; on an empty list this is a no-op.
            TargetList.ForEach(x => x.RollingAverage = null);
            
            // Dirty tracking starts only now, after the default comments were applied. Handlers
            // are attached afterwards as well, so those default assignments reach the owner only
            // through the explicit calls above.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;

                TargetList.ForEach(x => x.SetStartMarkDirty());
                // The parameter detail and every row share one handler. Any property change on any
                // of them, whatever the property name, reaches the callback.
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }
        
        /// <summary>
        /// Adapts PropertyChanged to the parameterless owner callback; the sender and the property
        /// name are ignored.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// The null check covers read-only views, where the callback is never stored, and owners
        /// that passed no callback.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }

        /// <summary>
        /// Releases the parameter detail and the lists. Each block is guarded because any of them
        /// can be null; the chart series, for example, stay null when no graph data came in.
        /// Setting each property to null goes through Set, so bound views are told the value
        /// changed. base.Cleanup runs last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }

            if (TargetList != null)
            {
                // Handlers are detached and dirty flags reset before the list is emptied, so
                // released rows no longer call back into this instance.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            if (AvgWindDirsCollection != null)
            {
                AvgWindDirsCollection.Clear();
                AvgWindDirsCollection = null;
            }

            if (AvgWindForcesCollection != null)
            {
                AvgWindForcesCollection.Clear();
                AvgWindForcesCollection = null;
            }

            if (WeatherRoutingLegends != null)
            {
                WeatherRoutingLegends.Clear();
                WeatherRoutingLegends = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}

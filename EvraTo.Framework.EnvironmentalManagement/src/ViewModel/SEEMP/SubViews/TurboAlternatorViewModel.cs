/*
 * Builds the data behind a turbo alternator panel: per-voyage chart series, the chart legend, a
 * list of per-sub-category comment view models, and the edit and approve flags. The main
 * constructor copies flags and comments out of the navigation parameter, works out the edit state
 * from the approval status, and then calls InitGraphDetails and InitTargetList in that order.
 * InitTargetList reads the fields set just before it (ParameterDetail, CanEditView, the stored
 * comments and the callback), so those assignments must come first. When the view can be edited,
 * each PropertyChanged raised by the detail or by a target item is passed on to the optional
 * callback given by the caller, and Cleanup tears all of this down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    /// <summary>
    /// Turbo alternator view model; when the navigation parameter is null it leaves every
    /// collection null and every flag false.
    /// </summary>
    public class TurboAlternatorViewModel : BaseViewModel
    {

        #region Properties

        /// <summary>
        /// Taken from the parameter's SharedObj with an "as" cast, so it is null when that object
        /// is of another type; its Entity.SubCategoryComment supplies the items of TargetList.
        /// </summary>
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        /// <summary>
        /// Holds one new comment view model for each sub-category comment of ParameterDetail;
        /// InitTargetList replaces it with a fresh list, and Cleanup empties it and sets it to
        /// null.
        /// </summary>
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }

        /// <summary>
        /// True only when the view can be edited and the status is not Approved; the design-time
        /// constructor forces it to true.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        /// <summary>
        /// True when the parameter status equals SeempStatus.Approved, whether or not the view can
        /// be edited.
        /// </summary>
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        /// <summary>
        /// True only when the view can be edited and the status is Approved, so the main
        /// constructor never leaves both this and IsEditable true.
        /// </summary>
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }

        /// <summary>
        /// One point per at-sea voyage, taken from SvsVoyHrs with null read as 0; VoyageIndex is
        /// the entry's position before filtering, so the index skips where non-sea entries were
        /// dropped.
        /// </summary>
        public List<ValueByVoyageIndex> TotVoyHrsCollection
        {
            get { return _totVoyHrsCollection; }
            set { Set(() => TotVoyHrsCollection, ref _totVoyHrsCollection, value); }
        }

        /// <summary>
        /// Same indexing as TotVoyHrsCollection, taken from SvsTurbHrs with null read as 0.
        /// </summary>
        public List<ValueByVoyageIndex> TurboGenRunHrsCollection
        {
            get { return _turboGenRunHrsCollection; }
            set { Set(() => TurboGenRunHrsCollection, ref _turboGenRunHrsCollection, value); }
        }

        /// <summary>
        /// Same indexing, taken from SvsDerTurbUtilise with null read as 0.
        /// </summary>
        public List<ValueByVoyageIndex> TurboVoyUtilCollection
        {
            get { return _turboVoyUtilCollection; }
            set { Set(() => TurboVoyUtilCollection, ref _turboVoyUtilCollection, value); }
        }

        /// <summary>
        /// Same indexing, taken from SvsDesTurbUtilise with null read as 0 and then cast to double;
        /// the design-time constructor leaves it null.
        /// </summary>
        public List<ValueByVoyageIndex> TurboTargetUtilCollection
        {
            get { return _turboTargetUtilCollection; }
            set { Set(() => TurboTargetUtilCollection, ref _turboTargetUtilCollection, value); }
        }

        /// <summary>
        /// Four fixed entries, each pairing a brush resource name with a series title; they are
        /// rebuilt on every call to InitGraphDetails or GetTargetList.
        /// </summary>
        public List<LegendDetailViewModel> TurboAlternatorLegends
        {
            get { return _turboAlternatorLegends; }
            set { Set(() => TurboAlternatorLegends, ref _turboAlternatorLegends, value); }
        }

        /// <summary>
        /// Copied from the parameter; in InitTargetList it decides whether dirty tracking starts
        /// and whether change handlers are attached.
        /// </summary>
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        /// <summary>
        /// First set from the parameter's HasVoyageData, then always overwritten by
        /// InitGraphDetails depending on whether the graph list has entries.
        /// </summary>
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// RaiseExternalCommandChange is stored only when the view can be edited, so in read-only
        /// mode every call that raises the external command does nothing.
        /// </summary>
        public TurboAlternatorViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null)
            : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                // A SharedObj of any other type leaves ParameterDetail null, and InitTargetList
                // then builds an empty TargetList.
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = param.Status == SeempStatus.Approved;
                HasVoyageDetails = param.HasVoyageData;
                _hasComments = param.HasComments;
                _comments = param.Comments;

                // In read-only mode both edit flags are false, even when the status is Approved.
                if (!param.CanEditView)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    // When editable, the callback is kept and the Approved status chooses between
                    // the two edit flags: approved gives approval editing, any other status gives
                    // normal editing.
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }
                // The graph data is built on its own; the target list comes after all fields above
                // are set, because it reads them.
                InitGraphDetails(param.GraphDetails);
                InitTargetList();
            }
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and fills in sample chart
        /// data; TargetList and ParameterDetail stay null.
        /// </summary>
        public TurboAlternatorViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }
        #endregion

        #region Init Methods
        /// <summary>
        /// Numbers every summary from 1 in list order, keeps only the at-sea ones and projects each
        /// of four fields into its own series. For example, summaries [AtSea, InPort, AtSea] give
        /// points at VoyageIndex 1 and 3.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            if (graphDetails != null && graphDetails.Any())
            {
                // The counter is pre-incremented, so numbering starts at 1; ToList runs the
                // projection once, which fixes each index before the filter runs and stops a later
                // pass from going on counting past the list length.
                var tempIndexOfData = 0;
                var data = graphDetails
                    .Select(obj => new { VoyageIndex = ++tempIndexOfData, Data = obj })
                    .ToList();

                // Compares PlaId with the at-sea key through object.Equals, so non-matching
                // entries are removed but the index numbers the survivors received are kept.
                data = data.Where(obj => Equals(obj.Data.PlaId, PositionActivityType.AtSea.GetKeyValue())).ToList();

                TotVoyHrsCollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsVoyHrs ?? 0
                })
                    .ToList();

                TurboGenRunHrsCollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsTurbHrs ?? 0
                })
                    .ToList();

                TurboVoyUtilCollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDerTurbUtilise ?? 0
                })
                    .ToList();

                TurboTargetUtilCollection = data.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = (double)(obj.Data.SvsDesTurbUtilise ?? 0)
                })
                    .ToList();

                // Set whenever the input list had entries, even if no entry was at sea and all
                // four series are therefore empty.
                HasVoyageDetails = true;
            }
            else
            {
                // The series are not touched here, so they keep their earlier values (null on
                // first construction).
                HasVoyageDetails = false;
            }

            // The legend is rebuilt whether or not voyage data was present.
            TurboAlternatorLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel{ BrushName = "BrushTeal", Title = "SS Total Voyage Hours" },
                new LegendDetailViewModel{ BrushName = "BrushDarkPurple", Title = "Turbo Utilization Target (S)" },
                new LegendDetailViewModel{ BrushName = "BrushOchre", Title = "SS Turbo Gen Run Hours" },
                new LegendDetailViewModel{ BrushName = "BrushBrightRed", Title = "Turbo Voyage Utilization (S)" }
            };
        }

        /// <summary>
        /// Fills sample data for the designer: 80 total-hours points whose values for indices 41 to
        /// 80 repeat those of 1 to 40, and 80 run-hours points that are all 0.
        /// </summary>
        private void GetTargetList()
        {
            TotVoyHrsCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex{ VoyageIndex = 1, Value = 66 },
                new ValueByVoyageIndex{ VoyageIndex = 2, Value = 126 },
                new ValueByVoyageIndex{ VoyageIndex = 3, Value = 33.5 },
                new ValueByVoyageIndex{ VoyageIndex = 4, Value = 136.5 },
                new ValueByVoyageIndex{ VoyageIndex = 5, Value = 23 },
                new ValueByVoyageIndex{ VoyageIndex = 6, Value = 271.5 },
                new ValueByVoyageIndex{ VoyageIndex = 7, Value = 17.5 },
                new ValueByVoyageIndex{ VoyageIndex = 8, Value = 31.7 },
                new ValueByVoyageIndex{ VoyageIndex = 9, Value = 208 },
                new ValueByVoyageIndex{ VoyageIndex = 10, Value = 139.3 },
                new ValueByVoyageIndex{ VoyageIndex = 11, Value = 90 },
                new ValueByVoyageIndex{ VoyageIndex = 12, Value = 118.4 },
                new ValueByVoyageIndex{ VoyageIndex = 13, Value = 40.4 },
                new ValueByVoyageIndex{ VoyageIndex = 14, Value = 413 },
                new ValueByVoyageIndex{ VoyageIndex = 15, Value = 51.8 },
                new ValueByVoyageIndex{ VoyageIndex = 16, Value = 22.2 },
                new ValueByVoyageIndex{ VoyageIndex = 17, Value = 67.7 },
                new ValueByVoyageIndex{ VoyageIndex = 18, Value = 76.0 },
                new ValueByVoyageIndex{ VoyageIndex = 19, Value = 73.5 },
                new ValueByVoyageIndex{ VoyageIndex = 20, Value = 77.5 },
                new ValueByVoyageIndex{ VoyageIndex = 21, Value = 76.5 },
                new ValueByVoyageIndex{ VoyageIndex = 22, Value = 70.0 },
                new ValueByVoyageIndex{ VoyageIndex = 23, Value = 76.5 },
                new ValueByVoyageIndex{ VoyageIndex = 24, Value = 76.5 },
                new ValueByVoyageIndex{ VoyageIndex = 25, Value = 30.5 },
                new ValueByVoyageIndex{ VoyageIndex = 26, Value = 55.5 },
                new ValueByVoyageIndex{ VoyageIndex = 27, Value = 53 },
                new ValueByVoyageIndex{ VoyageIndex = 28, Value = 32.5 },
                new ValueByVoyageIndex{ VoyageIndex = 29, Value = 83 },
                new ValueByVoyageIndex{ VoyageIndex = 30, Value = 58.5 },
                new ValueByVoyageIndex{ VoyageIndex = 31, Value = 42 },
                new ValueByVoyageIndex{ VoyageIndex = 32, Value = 44 },
                new ValueByVoyageIndex{ VoyageIndex = 33, Value = 265 },
                new ValueByVoyageIndex{ VoyageIndex = 34, Value = 1 },
                new ValueByVoyageIndex{ VoyageIndex = 35, Value = 8.5 },
                new ValueByVoyageIndex{ VoyageIndex = 36, Value = 11 },
                new ValueByVoyageIndex{ VoyageIndex = 37, Value = 0.5 },
                new ValueByVoyageIndex{ VoyageIndex = 38, Value = 0.67 },
                new ValueByVoyageIndex{ VoyageIndex = 39, Value = 214 },
                new ValueByVoyageIndex{ VoyageIndex = 40, Value = 70.0 },

                new ValueByVoyageIndex{ VoyageIndex = 41, Value = 66 },
                new ValueByVoyageIndex{ VoyageIndex = 42, Value = 126 },
                new ValueByVoyageIndex{ VoyageIndex = 43, Value = 33.5 },
                new ValueByVoyageIndex{ VoyageIndex = 44, Value = 136.5 },
                new ValueByVoyageIndex{ VoyageIndex = 45, Value = 23 },
                new ValueByVoyageIndex{ VoyageIndex = 46, Value = 271.5 },
                new ValueByVoyageIndex{ VoyageIndex = 47, Value = 17.5 },
                new ValueByVoyageIndex{ VoyageIndex = 48, Value = 31.7 },
                new ValueByVoyageIndex{ VoyageIndex = 49, Value = 208 },
                new ValueByVoyageIndex{ VoyageIndex = 50, Value = 139.3 },
                new ValueByVoyageIndex{ VoyageIndex = 51, Value = 90 },
                new ValueByVoyageIndex{ VoyageIndex = 52, Value = 118.4 },
                new ValueByVoyageIndex{ VoyageIndex = 53, Value = 40.4 },
                new ValueByVoyageIndex{ VoyageIndex = 54, Value = 413 },
                new ValueByVoyageIndex{ VoyageIndex = 55, Value = 51.8 },
                new ValueByVoyageIndex{ VoyageIndex = 56, Value = 22.2 },
                new ValueByVoyageIndex{ VoyageIndex = 57, Value = 67.7 },
                new ValueByVoyageIndex{ VoyageIndex = 58, Value = 76.0 },
                new ValueByVoyageIndex{ VoyageIndex = 59, Value = 73.5 },
                new ValueByVoyageIndex{ VoyageIndex = 60, Value = 77.5 },
                new ValueByVoyageIndex{ VoyageIndex = 61, Value = 76.5 },
                new ValueByVoyageIndex{ VoyageIndex = 62, Value = 70.0 },
                new ValueByVoyageIndex{ VoyageIndex = 63, Value = 76.5 },
                new ValueByVoyageIndex{ VoyageIndex = 64, Value = 76.5 },
                new ValueByVoyageIndex{ VoyageIndex = 65, Value = 30.5 },
                new ValueByVoyageIndex{ VoyageIndex = 66, Value = 55.5 },
                new ValueByVoyageIndex{ VoyageIndex = 67, Value = 53 },
                new ValueByVoyageIndex{ VoyageIndex = 68, Value = 32.5 },
                new ValueByVoyageIndex{ VoyageIndex = 69, Value = 83 },
                new ValueByVoyageIndex{ VoyageIndex = 70, Value = 58.5 },
                new ValueByVoyageIndex{ VoyageIndex = 71, Value = 42 },
                new ValueByVoyageIndex{ VoyageIndex = 72, Value = 44 },
                new ValueByVoyageIndex{ VoyageIndex = 73, Value = 265 },
                new ValueByVoyageIndex{ VoyageIndex = 74, Value = 1 },
                new ValueByVoyageIndex{ VoyageIndex = 75, Value = 8.5 },
                new ValueByVoyageIndex{ VoyageIndex = 76, Value = 11 },
                new ValueByVoyageIndex{ VoyageIndex = 77, Value = 0.5 },
                new ValueByVoyageIndex{ VoyageIndex = 78, Value = 0.67 },
                new ValueByVoyageIndex{ VoyageIndex = 79, Value = 214 },
                new ValueByVoyageIndex{ VoyageIndex = 80, Value = 70.0 }
            };

            TurboGenRunHrsCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex{ VoyageIndex = 1, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 2, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 3, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 4, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 5, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 6, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 7, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 8, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 9, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 10, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 11, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 12, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 13, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 14, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 15, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 16, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 17, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 18, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 19, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 20, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 21, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 22, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 23, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 24, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 25, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 26, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 27, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 28, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 29, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 30, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 31, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 32, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 33, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 34, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 35, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 36, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 37, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 38, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 39, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 40, Value = 0 },

                new ValueByVoyageIndex{ VoyageIndex = 41, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 42, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 43, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 44, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 45, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 46, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 47, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 48, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 49, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 50, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 51, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 52, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 53, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 54, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 55, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 56, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 57, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 58, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 59, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 60, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 61, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 62, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 63, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 64, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 65, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 66, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 67, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 68, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 69, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 70, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 71, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 72, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 73, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 74, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 75, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 76, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 77, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 78, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 79, Value = 0 },
                new ValueByVoyageIndex{ VoyageIndex = 80, Value = 0 }
            };

            // The voyage utilisation series is empty rather than null, and the target utilisation
            // series is not assigned.
            TurboVoyUtilCollection = new List<ValueByVoyageIndex>();

            TurboAlternatorLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel{ BrushName = "BrushTeal", Title = "SS Total Voyage Hours" },
                new LegendDetailViewModel{ BrushName = "BrushDarkPurple", Title = "Turbo Utilization Target (S)" },
                new LegendDetailViewModel{ BrushName = "BrushOchre", Title = "SS Turbo Gen Run Hours" },
                new LegendDetailViewModel{ BrushName = "BrushBrightRed", Title = "Turbo Voyage Utilization (S)" }
            };
        }

        /// <summary>
        /// Builds a new TargetList from ParameterDetail's sub-category comments and, when the view
        /// can be edited, starts dirty tracking and forwards changes. It assumes
        /// ParameterDetail.Entity is non-null whenever ParameterDetail is non-null.
        /// </summary>
        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            // A null detail, a null comment collection or an empty one each leaves TargetList
            // empty but not null, so the ForEach calls below stay valid.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var item in ParameterDetail.Entity.SubCategoryComment)
                {
                    // Each item is wrapped in a new view model built with the navigation context
                    // and false; the item is not reused from ParameterDetail's own view models.
                    var targetDetail = new SeempVesselMasterCommentViewModel(item, NavigationContext, false);

                    // Only when the parameter reported comments and the text is not blank: every
                    // item gets the same default comment, is marked dirty and raises the external
                    // command once, so N items trigger N callbacks before any handler is attached.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        targetDetail.SetDefaultComment(_comments);
                        AddIsDirty();

                        RaiseExtenalCommand();
                    }

                    TargetList.Add(targetDetail);
                }
            }

            // Clears RollingAverage on every item after the list is built, including the items
            // that received default comments.
            TargetList.ForEach(x => x.RollingAverage = null);

            // Dirty tracking and forwarding apply only to editable views; in read-only mode no
            // handlers are attached.
            if (CanEditView)
            {
                // The start mark is set before the handler is attached, so notifications raised
                // while the mark is set do not reach the callback.
                ParameterDetail?.SetStartMarkDirty();
                if (ParameterDetail != null)
                {
                    ParameterDetail.PropertyChanged += RaiseExternalChanges;
                }

                // Items also get their start mark before they are subscribed, in the same order as
                // the detail above.
                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        #endregion

        #region EventHanlders
        /// <summary>
        /// Forwards every property change, whatever the property name, from the detail or from any
        /// target item to the external callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// The null-conditional call makes this a no-op when no callback was stored, which is
        /// always the case for read-only views.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            _raiseExternalCommand?.Invoke();
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up and releases the detail, clears each item's dirty state, empties every list in
        /// place and then sets the properties to null, calling base.Cleanup last; each null guard
        /// lets this run safely after the null-parameter constructor.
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
                TargetList.ForEach(x => x.PropertyChanged -= null);
                // Dirty state is cleared on each item before the list is emptied, because after
                // Clear the items can no longer be reached from here.
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            if (TotVoyHrsCollection != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference,
                // such as a bound chart, also sees it empty.
                TotVoyHrsCollection.Clear();
                TotVoyHrsCollection = null;
            }

            if (TurboGenRunHrsCollection != null)
            {
                TurboGenRunHrsCollection.Clear();
                TurboGenRunHrsCollection = null;
            }

            if (TurboVoyUtilCollection != null)
            {
                TurboVoyUtilCollection.Clear();
                TurboVoyUtilCollection = null;
            }

            if (TurboTargetUtilCollection != null)
            {
                TurboTargetUtilCollection.Clear();
                TurboTargetUtilCollection = null;
            }

            if (TurboAlternatorLegends != null)
            {
                TurboAlternatorLegends.Clear();
                TurboAlternatorLegends = null;
            }

            // Base cleanup runs after all local state is released.
            base.Cleanup();
        }
        #endregion

        #region private fields

        /// <summary>
        /// Set only in editable mode; null otherwise, which makes RaiseExtenalCommand do nothing.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Copied from the parameter and read only by InitTargetList, together with _comments, to
        /// decide whether items get a default comment.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        private SeempVesselMasterCommentViewModel _parameterDetail;
        private List<SeempVesselMasterCommentViewModel> _targetList;
        private bool _isEditable;
        private bool _isApproveVisible;
        private bool _isApproveEditable;

        private List<ValueByVoyageIndex> _totVoyHrsCollection;
        private List<ValueByVoyageIndex> _turboGenRunHrsCollection;
        private List<ValueByVoyageIndex> _turboVoyUtilCollection;
        private List<ValueByVoyageIndex> _turboTargetUtilCollection;
        private List<LegendDetailViewModel> _turboAlternatorLegends;

        private bool _canEditView;
        private bool _hasVoyageDetails;

        #endregion
    }

}

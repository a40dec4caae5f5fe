/*
 * Builds the view model for the hull optimum trim target page, with the target rows and a chart of
 * actual against optimal trim per voyage entry. The constructor copies the navigation parameter
 * into fields, then decides the edit and approve flags from its CanEditView and Status. It then
 * calls InitTargetList, which wraps each sub-category comment and fills in the measured trim
 * average, and InitGraphDetails, which builds the two chart series from sea-passage entries. When
 * editing is allowed, property changes on ParameterDetail and on every target row are passed to
 * the optional external callback. Cleanup detaches those handlers and empties and releases every
 * list the view model holds.
 */
using GalaSoft.MvvmLight;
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
    /// Holds one page's trim targets and chart series, and passes edits back to its owner through
    /// an optional callback.
    /// </summary>
    public class HullOptimumTrimTargetViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Callback from the constructor, stored only when CanEditView is true, so
        /// RaiseExtenalCommand does nothing on read-only pages.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Copied from the parameter; together with _comments, decides whether each target row gets
        /// a default comment in InitTargetList.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the same list object as the parameter's GraphDetails, not a copy. InitTargetList
        /// averages its SvsDerTrim values, and Cleanup clears it, which also empties it for anyone
        /// else holding that list.
        /// </summary>
        public List<VoyageSummarySeemp> _graphDetails { get; set; }

        private bool _canEditView;
        public bool CanEditView
        {
            get { return _canEditView; }
            set
            {
                Set(() => CanEditView, ref _canEditView, value);
            }
        }

        private SeempVesselMasterCommentViewModel _parameterDetail;
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        private List<SeempVesselMasterCommentViewModel> _targetList;
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set
            {
                Set(() => TargetList, ref _targetList, value);
            }
        }

        /// <summary>
        /// True only when editing is allowed and the status is not Review. The constructor keeps it
        /// opposite to IsApproveEditable in that case.
        /// </summary>
        private bool _isEditable;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        /// <summary>
        /// True when the parameter's status is Review, even if the page is read-only.
        /// </summary>
        private bool _isApproveVisible;
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        private bool _isApproveEditable;
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }

        private List<LegendDetailViewModel> _hopttLegends;
        public List<LegendDetailViewModel> HOPTTLegends
        {
            get { return _hopttLegends; }
            set { Set(() => HOPTTLegends, ref _hopttLegends, value); }
        }

        /// <summary>
        /// Chart points with VoyageIndex as the x value. The constructor fills them only from
        /// sea-passage entries, and the design-time constructor fills them from a fixed sample.
        /// </summary>
        private List<ValueByVoyageIndex> _actualTrimCollection;
        public List<ValueByVoyageIndex> ActualTrimCollection
        {
            get { return _actualTrimCollection; }
            set { Set(() => ActualTrimCollection, ref _actualTrimCollection, value); }
        }

        private List<ValueByVoyageIndex> _optimalTrimCollection;
        public List<ValueByVoyageIndex> OptimalTrimCollection
        {
            get { return _optimalTrimCollection; }
            set { Set(() => OptimalTrimCollection, ref _optimalTrimCollection, value); }
        }

        /// <summary>
        /// Set first from the parameter's HasVoyageData, then overwritten by InitGraphDetails from
        /// whether GraphDetails has any entries.
        /// </summary>
        private bool _hasVoyageDetails;
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }

        #endregion

        #region Constructors
        
        /// <summary>
        /// With a null param nothing is set, so TargetList and the chart series stay null.
        /// Otherwise the flags are set first, because InitTargetList reads CanEditView and the
        /// comment fields.
        /// </summary>
        public HullOptimumTrimTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                // Example: in Review status with CanEditView true, IsApproveEditable becomes true
                // and IsEditable false. Outside Review, IsEditable becomes true and
                // IsApproveEditable false.
                IsApproveVisible = param.Status == SeempStatus.Review;
                _graphDetails = param.GraphDetails;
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
                    // Stored before InitTargetList runs, so a default comment applied during
                    // construction already calls the owner's callback.
                    _raiseExternalCommand = RaiseExternalCommandChange;

                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }
                
                // InitTargetList must come after _graphDetails is set, since it reads that field
                // for the measured average.
                InitTargetList();
                InitGraphDetails(param.GraphDetails);
            }
        }

        /// <summary>
        /// Design-time constructor. It fills only the sample actual-trim series and editable state,
        /// and leaves TargetList, ParameterDetail and OptimalTrimCollection null.
        /// </summary>
        public HullOptimumTrimTargetViewModel() : base(NavigationContext.DesignContext())
        {            
            GetTargetList();
            IsEditable = true;
        }

        #endregion

        /// <summary>
        /// Fills both trim series, HasVoyageDetails and the legends. The legends are set even when
        /// there is no data.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // A null or empty list gives empty series and HasVoyageDetails
            // false.
            if (graphDetails != null && graphDetails.Any())
            {
                int count = 0;
                // The shared counter gives each entry its 1-based position in the full list before
                // filtering. ToList runs the projection once, so each entry gets a fixed number.
                // If the query were enumerated again, the counter would keep rising.
                var indexedData = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();
                // Keeps only sea-passage entries, but with their original positions, so the x
                // values can skip. Example: sea passage, port, sea passage gives indices 1 and 3.
                indexedData = indexedData.Where(obj => string.Equals(obj.Data.PlaId, PositionActivityType.SeaPassage.GetKeyValue())).ToList();

                // A missing SvsDerTrim becomes 0 through GetValueOrDefault, so the point is drawn
                // at zero rather than dropped.
                ActualTrimCollection = indexedData.Select(obj => new ValueByVoyageIndex()
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = Convert.ToDouble(obj.Data.SvsDerTrim.GetValueOrDefault())
                }).ToList();

                // Uses the same filtered, indexed entries as the actual series, so both series
                // share x values. A missing SvsDesTrim becomes 0.
                OptimalTrimCollection = indexedData.Select(obj => new ValueByVoyageIndex()
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDesTrim.GetValueOrDefault()
                }).ToList();

                HasVoyageDetails = true;
            }
            else
            {
                HasVoyageDetails = false;
            }

            // Legend order is optimal first, then actual. Each entry names a brush resource by
            // key.
            HOPTTLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel() { BrushName = "BrushDarkPurple", Title = "Optimal Trim (m)" },
                new LegendDetailViewModel() { BrushName = "BrushTeal", Title = "Actual Trim (m)" },
            };
        }

        /// <summary>
        /// Design-time sample: 80 actual-trim points numbered 1 to 80, plus the same two legends as
        /// InitGraphDetails.
        /// </summary>
        private void GetTargetList()
        {
            ActualTrimCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 1,
                    Value = 0.0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 2,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 3,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 4,
                    Value = 1.8,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 5,
                    Value = 1.8,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 6,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 7,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 8,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 9,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 10,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 11,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 12,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 13,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 14,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 15,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 16,
                    Value = 3.8,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 17,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 18,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 19,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 20,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 21,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 22,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 23,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 24,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 25,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 26,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 27,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 28,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 29,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 30,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 31,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 32,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 33,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 34,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 35,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 36,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 37,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 38,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 39,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 40,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 41,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 42,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 43,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 44,
                    Value = 1.8,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 45,
                    Value = 1.8,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 46,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 47,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 48,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 49,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 50,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 51,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 52,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 53,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 54,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 55,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 56,
                    Value = 3.8,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 57,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 58,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 59,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 60,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 61,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 62,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 63,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 64,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 65,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 66,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 67,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 68,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 69,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 70,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 71,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 72,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 73,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 74,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 75,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 76,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 77,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 78,
                    Value = 0,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 79,
                    Value = 2,
                },
                new ValueByVoyageIndex()
                {
                    VoyageIndex = 80,
                    Value = 0,
                },
            };

            // Same legend list as InitGraphDetails, so the design view shows the real titles and
            // brushes.
            HOPTTLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel() { BrushName = "BrushDarkPurple", Title = "Optimal Trim (m)" },
                new LegendDetailViewModel() { BrushName = "BrushTeal", Title = "Actual Trim (m)" },
            };
        }

        /// <summary>
        /// Builds TargetList from the sub-category comments, sets measured and cleared values, then
        /// hooks change tracking when the page is editable. TargetList is always a new list, even
        /// when there are no comments.
        /// </summary>
        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();
            // With no ParameterDetail or a null SubCategoryComment, TargetList stays empty and
            // only the RollingAverage and edit-tracking steps below run.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null)
            {
                if (ParameterDetail.Entity.SubCategoryComment.Any())
                {
                    foreach (SeempVesselMasterComment seempVesselMasterComment in ParameterDetail.Entity.SubCategoryComment)
                    {
                        // Each comment is wrapped in its own view model and shares this page's
                        // NavigationContext.
                        var _vm = new SeempVesselMasterCommentViewModel(seempVesselMasterComment, NavigationContext, false);
                        // A non-blank carried-over comment is applied to every row. Each row marks
                        // the page dirty and calls the owner's callback, so with three rows this
                        // happens three times.
                        if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                        {
                            _vm.SetDefaultComment(_comments);
                            AddIsDirty();
                            RaiseExtenalCommand();
                        }

                        TargetList.Add(_vm);
                    }

                    if (TargetList != null && TargetList.Any())
                    {
                        foreach (SeempVesselMasterCommentViewModel target in TargetList)
                        {
                            // Only the row whose ScaId matches the HOPTT key gets a measured
                            // value. It stays unset when _graphDetails is null.
                            if (target.ScaId == SeempSubCategory.HOPTT.GetKeyValue() && _graphDetails != null)
                            {
                                // Averages SvsDerTrim over every graph entry, not only sea
                                // passages. Example: 1.0, null and 3.0 give 2.0, because the
                                // nullable Average skips nulls. An empty list or all nulls gives
                                // null.
                                var _Average = _graphDetails.Select(x => (x.SvsDerTrim)).ToList();
                                target.MeasuredValue = (_Average.Average());
                            }
                        }
                    }
                }
                                
                // Rows with this fixed sub-category id show no target value with unit. The Any
                // check just skips the Where when no row has that id.
                if (TargetList.Any(x=>x.ScaId=="GLAS00000013"))
                    TargetList.Where(y => y.ScaId == "GLAS00000013").ToList().ForEach(x=>x.TargetValueWithUnit = null);
            }

            // RollingAverage is cleared on every row, so this page never shows one.
            TargetList.ForEach(x => x.RollingAverage = null);

            // This branch needs ParameterDetail to be non-null whenever CanEditView is true,
            // because it is used without a null check. SetStartMarkDirty is called before the
            // handlers are attached.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;

                TargetList.ForEach(x => x.SetStartMarkDirty());
                // Each row's property changes reach the owner's callback through
                // RaiseExternalChanges. Cleanup removes these handlers.
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        #region Commands

        /// <summary>
        /// Ignores which property changed and always passes the change on to the owner.
        /// </summary>
        private void RaiseExternalChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// Does nothing when no callback was stored, which is the case when CanEditView is false or
        /// the design-time constructor was used.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
                _raiseExternalCommand();
        }

        #endregion

        /// <summary>
        /// Releases state in order: the parameter view model, then the rows with their handlers and
        /// dirty flags, then the graph data, the series and the legends. Each step is guarded, so a
        /// null field, as after the design-time constructor or a null param, is skipped.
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
                // Handlers are removed before the list is cleared, because after Clear the rows
                // can no longer be reached to detach them.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }       
            
            if (_graphDetails!=null)
            {
                // Clear empties the list shared with the navigation parameter, so the parameter's
                // GraphDetails is empty after this.
                _graphDetails.Clear();
                _graphDetails = null;
            }

            if (ActualTrimCollection != null)
            {
                ActualTrimCollection.Clear();
                ActualTrimCollection = null;
            }

            if (OptimalTrimCollection != null)
            {
                OptimalTrimCollection.Clear();
                OptimalTrimCollection = null;
            }

            if (HOPTTLegends != null)
            {
                HOPTTLegends.Clear();
                HOPTTLegends = null;
            }

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}

/*
 * Builds the data for one SEEMP sub-view: a list of per-sub-category comment rows and a chart
 * series of at-sea boiler consumption indexed by voyage. The navigation constructor reads a
 * SeempNavParameter, derives the edit and approval flags, fills the chart from the voyage
 * summaries, then builds the target rows from ParameterDetail's sub-category comments. When the
 * view can be edited, property changes on ParameterDetail or any row are forwarded to an optional
 * external callback, so the host can refresh its commands. The parameterless constructor fills the
 * chart with fixed sample points instead, and Cleanup unhooks the rows and releases every
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class CargoTargetViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback supplied by the host. It is stored only when the parameter allows editing, so
        /// in a read-only view it stays null and nothing is forwarded.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Copied from the parameter in the constructor and read later by InitTargetList. The two
        /// fields must be set before that call for the default comment to be applied.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        //General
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
            set { Set(() => TargetList, ref _targetList, value); }
        }

        private bool _isEditable;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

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

        //Graphs
        private List<LegendDetailViewModel> _cargoLegends;
        public List<LegendDetailViewModel> CargoLegends
        {
            get { return _cargoLegends; }
            set
            {
                Set(() => CargoLegends, ref _cargoLegends, value);
            }
        }

        private List<ValueByVoyageIndex> _oilBoilerConsCollection;
        public List<ValueByVoyageIndex> OilBoilerConsCollection
        {
            get { return _oilBoilerConsCollection; }
            set { Set(() => OilBoilerConsCollection, ref _oilBoilerConsCollection, value); }
        }

        private bool _hasVoyageDetails;
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }

        #region Constructors
        /// <summary>
        /// Field order matters: CanEditView, ParameterDetail, _hasComments and _comments are all
        /// read by InitTargetList, so they are assigned first. With a null param nothing is set,
        /// and TargetList and the chart collections stay null.
        /// </summary>
        public CargoTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null)
            : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                // The 'as' cast yields null when SharedObj is not a
                // SeempVesselMasterCommentViewModel. InitTargetList then builds an empty
                // TargetList.
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = (param.Status == SeempStatus.ApprovalInProgress);
                HasVoyageDetails = param.HasVoyageData;

                _hasComments = param.HasComments;
                _comments = param.Comments;

                // Three outcomes. If editing is not allowed, both flags are false. If editing is
                // allowed and the status is ApprovalInProgress, IsApproveEditable is true and
                // IsEditable is false. If editing is allowed with any other status,
                // IsApproveEditable is false and IsEditable is true.
                if (!param.CanEditView)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    _raiseExternalCommand = RaiseExternalCommandChange;

                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !(IsApproveVisible);
                }

                // The chart is built before the target list. The two steps share no state, so
                // either can change without affecting the other.
                InitGraphDetails(param.GraphDetails);
                InitTargetList();
            }
        }

        /// <summary>
        /// Used for design-time data. It fills only the sample chart and the legend; TargetList and
        /// ParameterDetail stay null.
        /// </summary>
        public CargoTargetViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }
        #endregion Constructors

        #region Graph Methods
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // A null or empty list only sets HasVoyageDetails to false and
            // leaves OilBoilerConsCollection as it was.
            if (graphDetails != null && graphDetails.Any())
            {
                //Voyage/Cargo Block
                int count = 0;
                // Numbers every summary from 1 in list order before filtering. ToList runs the
                // counter exactly once; a lazy sequence would keep incrementing count each time it
                // was enumerated, shifting the indexes.
                var masterCollection = graphDetails.Select(obj => new { VoyageIndex = (count += 1), Data = obj }).ToList();

                // Keeps only entries whose PlaId equals the AtSea key, so the chart has gaps where
                // voyages were not at sea. Example: three summaries where the 2nd and 3rd are at
                // sea give points at VoyageIndex 2 and 3. A missing SvsBoilCons becomes 0.
                OilBoilerConsCollection = masterCollection
                    .Where(obj => object.Equals(obj.Data.PlaId, EnumsHelper.GetKeyValue(PositionActivityType.AtSea)))
                        .Select(obj => new ValueByVoyageIndex { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsBoilCons ?? 0 }).ToList();

                HasVoyageDetails = true;
            }
            else
                HasVoyageDetails = false;

            // The single legend entry is created even when there are no voyage details, so the
            // chart always has its legend.
            CargoLegends = new List<LegendDetailViewModel> { 
                new LegendDetailViewModel { BrushName = "BrushTeal", Title = "SS Oil Boiler Cons tons" }};
        }

        /// <summary>
        /// Despite its name, this method fills only the chart and legend with fixed sample points,
        /// indexed 1 through 80. It is called only from the design-time constructor.
        /// </summary>
        private void GetTargetList()
        {
            OilBoilerConsCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex { VoyageIndex = 1, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 2, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 3, Value = 0 }, 
                new ValueByVoyageIndex { VoyageIndex = 4, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 5, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 6, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 7, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 8, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 9, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 10, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 11, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 12, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 13, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 14, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 15, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 16, Value = 0.2},
                new ValueByVoyageIndex { VoyageIndex = 17, Value = 0.1},
                new ValueByVoyageIndex { VoyageIndex = 18, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 19, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 20, Value = 0.8},
                new ValueByVoyageIndex { VoyageIndex = 21, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 22, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 23, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 24, Value = 0.5},
                new ValueByVoyageIndex { VoyageIndex = 25, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 26, Value = 0.1},
                new ValueByVoyageIndex { VoyageIndex = 27, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 28, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 29, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 30, Value = 0 }, 
                new ValueByVoyageIndex { VoyageIndex = 31, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 32, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 33, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 34, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 35, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 36, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 37, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 38, Value = 0.1},
                new ValueByVoyageIndex { VoyageIndex = 39, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 40, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 41, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 42, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 43, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 44, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 45, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 46, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 47, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 48, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 49, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 50, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 51, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 52, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 53, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 54, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 55, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 56, Value = 0.2},
                new ValueByVoyageIndex { VoyageIndex = 57, Value = 0.1}, 
                new ValueByVoyageIndex { VoyageIndex = 58, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 59, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 60, Value = 0.8}, 
                new ValueByVoyageIndex { VoyageIndex = 61, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 62, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 63, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 64, Value = 0.5},
                new ValueByVoyageIndex { VoyageIndex = 65, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 66, Value = 0.1}, 
                new ValueByVoyageIndex { VoyageIndex = 67, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 68, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 69, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 70, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 71, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 72, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 73, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 74, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 75, Value = 0}, 
                new ValueByVoyageIndex { VoyageIndex = 76, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 77, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 78, Value = 0.1},
                new ValueByVoyageIndex { VoyageIndex = 79, Value = 0},
                new ValueByVoyageIndex { VoyageIndex = 80, Value = 0},
            };

            CargoLegends = new List<LegendDetailViewModel> { 
                new LegendDetailViewModel { BrushName = "BrushTeal", Title = "SS Oil Boiler Cons tons" }};
        }
        #endregion Graph Methods

        #region Optional/Custom Methods
        /// <summary>
        /// Creates one row per sub-category comment on ParameterDetail.Entity. Each row is built
        /// with NavigationContext and false as its third argument.
        /// </summary>
        private void InitTargetList()
        {
            // A fresh list is assigned first, so later steps that iterate TargetList see an empty
            // list rather than null when there are no sub-categories.
            TargetList = new List<SeempVesselMasterCommentViewModel>();
            
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var targets in ParameterDetail.Entity.SubCategoryComment)
                {
                    var tempVm = new SeempVesselMasterCommentViewModel(targets, NavigationContext, false);

                    // When the parameter carries non-blank comments, each row gets them as its
                    // default. The view is also marked dirty and the callback fires once per row,
                    // not once overall.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        tempVm.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }

                    TargetList.Add(tempVm);
                }
            }

            // Every row's TargetValueWithUnit and RollingAverage are cleared after construction,
            // whatever the row was built with.
            TargetList.ForEach(x => x.TargetValueWithUnit = null);
            TargetList.ForEach(x => x.RollingAverage = null);

            // Only editable views hook change tracking. After this block, any PropertyChanged from
            // ParameterDetail or a row invokes the host callback through RaiseExternalChanges.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;
                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Ignores the sender and the property name, so every change on a hooked object triggers
        /// the callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// The null check covers read-only views and hosts that passed no callback.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }
        #endregion Optional/Custom Methods

        #region Basic Clean Up Method
        /// <summary>
        /// Releases the chart collections, the rows and ParameterDetail, then calls the base
        /// cleanup last. The null checks let it run after a null-parameter construction.
        /// </summary>
        public override void Cleanup()
        {
            if (CargoLegends != null)
            {
                CargoLegends.Clear();
                CargoLegends = null;
            }

            if (TargetList != null)
            {
                // Handlers are removed before ClearIsDirty. If clearing raises PropertyChanged, it
                // then no longer reaches the host callback.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            if (OilBoilerConsCollection != null)
            {
                OilBoilerConsCollection.Clear();
                OilBoilerConsCollection = null;
            }

            if (ParameterDetail != null)
            {
                // ParameterDetail gets its own Cleanup call, while the rows in TargetList are only
                // cleared of dirty state and dropped.
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }
            base.Cleanup();
        }
        #endregion Basic Clean Up Method
    }
}

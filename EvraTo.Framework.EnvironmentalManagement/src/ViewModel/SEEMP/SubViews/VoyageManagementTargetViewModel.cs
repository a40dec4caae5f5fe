/*
 * Turns a navigation parameter into chart series and a list of per-item comment view models for a
 * voyage target screen. The main constructor copies flags from the parameter and derives the two
 * editability flags from the status. It then calls InitTargetList, which wraps each sub-category
 * comment of the shared parameter object, and InitGraphDetails, which turns voyage summaries into
 * series of values keyed by voyage position, with legends. In edit mode, property changes on the
 * parameter object and on every target item are forwarded to an optional caller-supplied callback.
 * A parameterless constructor fills fixed sample series for the designer, and Cleanup releases
 * lists and child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using System.ComponentModel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    /// <summary>
    /// Every public property goes through the base class Set with its backing field, so the view
    /// can bind to it; the lists are replaced whole rather than changed in place, except in
    /// GetTargetList and Cleanup.
    /// </summary>
    public class VoyageManagementTargetViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Callback from the creator; it is stored only when the parameter allows editing, so in
        /// read-only mode RaiseExtenalCommand finds it null and does nothing.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Copied from the parameter and read only by InitTargetList; it must be set before that
        /// method runs.
        /// </summary>
        private bool _hasComments;
        /// <summary>
        /// Default comment text pushed into every target item when _hasComments is true and this
        /// text is not blank.
        /// </summary>
        private string _comments;

        /// <summary>
        /// Mirrors the parameter's CanEditView and decides in InitTargetList whether change
        /// tracking and forwarding are set up.
        /// </summary>
        private bool _canEditView;
        /// <summary>
        /// Shared object taken from the parameter; it is null if SharedObj is missing or is not a
        /// SeempVesselMasterCommentViewModel.
        /// </summary>
        private SeempVesselMasterCommentViewModel _parameterDetail;
        /// <summary>
        /// One wrapper per sub-category comment of ParameterDetail.Entity, in the same order.
        /// </summary>
        private List<SeempVesselMasterCommentViewModel> _targetList;
        /// <summary>
        /// Cleared whenever the view is read-only or the status is Approve.
        /// </summary>
        private bool _isEditable;
        /// <summary>
        /// True only when the parameter status is SeempStatus.Approve.
        /// </summary>
        private bool _isApproveVisible;
        /// <summary>
        /// True only when editing is allowed and the status is Approve, which is exactly when
        /// _isEditable is false.
        /// </summary>
        private bool _isApproveEditable;
        /// <summary>
        /// Legend entries for the speed and slip chart, rebuilt by InitGraphDetails whether or not
        /// any voyage data came in.
        /// </summary>
        private List<LegendDetailViewModel> _voyageManagementLegends;
        /// <summary>
        /// Each series below has one entry per sea passage summary, keyed by that summary's 1-based
        /// position in the unfiltered input, so the series line up by VoyageIndex.
        /// </summary>
        private List<ValueByVoyageIndex> _vesselSpeedCollection;
        private List<ValueByVoyageIndex> _charterSpeedCollection;
        private List<ValueByVoyageIndex> _propellerSlipPercCollection;
        private List<ValueByVoyageIndex> _targetSlipCollection;
        /// <summary>
        /// Single legend entry for the anchored time chart.
        /// </summary>
        private List<LegendDetailViewModel> _anchoredTimeLegends;
        /// <summary>
        /// Values come from SvsAncHrs, with null read as 0.
        /// </summary>
        private List<ValueByVoyageIndex> _anchoredTimeCollection;
        /// <summary>
        /// Set by the constructor from the parameter and then overwritten by InitGraphDetails
        /// according to whether summaries were supplied.
        /// </summary>
        private bool _hasVoyageDetails;

        #endregion

        #region Properties
        /// <summary>
        /// Copied from the parameter in the constructor; InitTargetList reads this property rather
        /// than the parameter.
        /// </summary>
        public bool CanEditView
        {
            get
            {
                return _canEditView;
            }
            set
            {
                Set(() => CanEditView, ref _canEditView, value);
            }
        }

        /// <summary>
        /// Disposed and set to null in Cleanup; in edit mode this view model also listens to its
        /// PropertyChanged event.
        /// </summary>
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get
            {
                return _parameterDetail;
            }
            set
            {
                Set(() => ParameterDetail, ref _parameterDetail, value);
            }
        }

        /// <summary>
        /// Rebuilt as a new list in every InitTargetList call, so it is never null after the main
        /// constructor runs with a non-null parameter.
        /// </summary>
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get
            {
                return _targetList;
            }
            set
            {
                Set(() => TargetList, ref _targetList, value);
            }
        }

        /// <summary>
        /// Set to true in the design-time constructor so the designer shows editable controls.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                Set(() => IsEditable, ref _isEditable, value);
            }
        }

        /// <summary>
        /// Depends only on the status, not on CanEditView, so an approved record shows this part
        /// even when read-only.
        /// </summary>
        public bool IsApproveVisible
        {
            get
            {
                return _isApproveVisible;
            }
            set
            {
                Set(() => IsApproveVisible, ref _isApproveVisible, value);
            }
        }

        /// <summary>
        /// Can only be true when IsApproveVisible is true.
        /// </summary>
        public bool IsApproveEditable
        {
            get
            {
                return _isApproveEditable;
            }
            set
            {
                Set(() => IsApproveEditable, ref _isApproveEditable, value);
            }
        }

        /// <summary>
        /// Holds four entries on the main path and three in the design-time data, which has no
        /// charter speed entry.
        /// </summary>
        public List<LegendDetailViewModel> VoyageManagementLegends
        {
            get { return _voyageManagementLegends; }
            set { Set(() => VoyageManagementLegends, ref _voyageManagementLegends, value); }
        }

        /// <summary>
        /// Filled from SvsSpeed, with null read as 0.
        /// </summary>
        public List<ValueByVoyageIndex> VesselSpeedCollection
        {
            get { return _vesselSpeedCollection; }
            set { Set(() => VesselSpeedCollection, ref _vesselSpeedCollection, value); }
        }

        /// <summary>
        /// Filled from CharterSpeed; the design-time constructor leaves it null.
        /// </summary>
        public List<ValueByVoyageIndex> CharterSpeedCollection
        {
            get { return _charterSpeedCollection; }
            set { Set(() => CharterSpeedCollection, ref _charterSpeedCollection, value); }
        }

        /// <summary>
        /// Filled from SvsDerSlip, with null read as 0.
        /// </summary>
        public List<ValueByVoyageIndex> PropellerSlipPercCollection
        {
            get { return _propellerSlipPercCollection; }
            set { Set(() => PropellerSlipPercCollection, ref _propellerSlipPercCollection, value); }
        }

        /// <summary>
        /// Filled from SvsDesSlip; the design-time constructor leaves it null.
        /// </summary>
        public List<ValueByVoyageIndex> TargetSlipCollection
        {
            get { return _targetSlipCollection; }
            set { Set(() => TargetSlipCollection, ref _targetSlipCollection, value); }
        }

        /// <summary>
        /// Built by InitGraphDetails and GetTargetList with the same single entry.
        /// </summary>
        public List<LegendDetailViewModel> AnchoredTimeLegends
        {
            get { return _anchoredTimeLegends; }
            set { Set(() => AnchoredTimeLegends, ref _anchoredTimeLegends, value); }
        }

        /// <summary>
        /// Has the same VoyageIndex keys as the other series built from the same input.
        /// </summary>
        public List<ValueByVoyageIndex> AnchoredTimeCollection
        {
            get { return _anchoredTimeCollection; }
            set { Set(() => AnchoredTimeCollection, ref _anchoredTimeCollection, value); }
        }

        /// <summary>
        /// Ends up true only when at least one summary was supplied, even if none of them passed
        /// the sea passage filter.
        /// </summary>
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// With a null param nothing is set: TargetList and every series stay null and no handlers
        /// are attached. The order matters here, because InitTargetList reads CanEditView,
        /// ParameterDetail, _hasComments, _comments and the stored callback, so all of them are
        /// assigned first.
        /// </summary>
        public VoyageManagementTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null)
            : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                // For example, status Approve gives true and any other status gives false.
                IsApproveVisible = param.Status == SeempStatus.Approve;
                // This value is temporary, because InitGraphDetails below sets the flag again from
                // the graph data itself.
                HasVoyageDetails = param.HasVoyageData;

                // These two are plain field writes with no notification; they only feed
                // InitTargetList.
                _hasComments = param.HasComments;
                _comments = param.Comments;

                // With editing allowed and status Approve, IsApproveEditable is true and
                // IsEditable false. With any other status the two are swapped. Without editing,
                // both are false.
                if (param.CanEditView == true)
                {
                    // Stored before InitTargetList runs so that the default-comment path inside it
                    // can already fire the callback.
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }
                else
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                // Must run before any forwarding is expected, since it is where the
                // PropertyChanged handlers are attached.
                InitTargetList();
                // A null GraphDetails is accepted and gives empty-state flags, but the legends are
                // still set.
                InitGraphDetails(param.GraphDetails);
            }
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context, fills fixed sample series
        /// for the chart preview and builds no TargetList.
        /// </summary>
        public VoyageManagementTargetViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Only the slip, vessel speed and anchored time series and the legends are filled;
            // CharterSpeedCollection and TargetSlipCollection stay null and HasVoyageDetails stays
            // false.
            GetTargetList();

            IsEditable = true;
        }

        /// <summary>
        /// Builds the five chart series from voyage summaries. Every summary is numbered before
        /// filtering, so the X position of a point keeps its place in the full voyage list. Only
        /// sea passage rows become points.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // On a null or empty list the collections are left as they were (null) and only the
            // flag and legends are set.
            if (graphDetails != null && graphDetails.Any())
            {
                // The counter is captured by the lambda and advanced once per element during
                // ToList, which gives 1-based positions in input order.
                int count = 0;
                // ToList runs the numbering at this point, once; enumerating the query again would
                // keep incrementing count and shift the indices.
                var graphDetailsList = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();
                // Rows whose PlaId does not equal the SeaPassage key are dropped and leave gaps in
                // the numbering. For example, with four summaries where the second is not a sea
                // passage, the indices kept are 1, 3 and 4. object.Equals also covers a null
                // PlaId, which compares unequal to the key.
                graphDetailsList = graphDetailsList.Where(obj => object.Equals(obj.Data.PlaId, PositionActivityType.SeaPassage.GetKeyValue())).ToList();

                // Each series below uses the same filtered list, so all five have the same length
                // and VoyageIndex keys. Null values become 0, which plots as a real zero point and
                // not as a gap.
                PropellerSlipPercCollection = graphDetailsList.Select(obj => new ValueByVoyageIndex() { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsDerSlip.GetValueOrDefault() }).ToList();
                VesselSpeedCollection = graphDetailsList.Select(obj => new ValueByVoyageIndex() { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsSpeed.GetValueOrDefault() }).ToList();
                CharterSpeedCollection = graphDetailsList.Select(obj => new ValueByVoyageIndex() { VoyageIndex = obj.VoyageIndex, Value = obj.Data.CharterSpeed.GetValueOrDefault() }).ToList();
                AnchoredTimeCollection = graphDetailsList.Select(obj => new ValueByVoyageIndex() { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsAncHrs.GetValueOrDefault() }).ToList();
                TargetSlipCollection = graphDetailsList.Select(obj => new ValueByVoyageIndex() { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsDesSlip.GetValueOrDefault() }).ToList();
                // True whenever the input list had items, even if the filter left every series
                // empty.
                HasVoyageDetails = true;
            }
            else
            {
                // The series properties are not cleared on this path, so they keep whatever they
                // held before.
                HasVoyageDetails = false;
            }
            // The legends are set on both paths so the chart legend is present even when there is
            // no data; the brush names are resource keys and the titles are display text.
            VoyageManagementLegends = new List<LegendDetailViewModel>() {
                            new LegendDetailViewModel(){ BrushName="BrushTeal", Title="Vessel Speed knots"},
                            new LegendDetailViewModel(){ BrushName="BrushRed", Title="Charter Speed knots"},
                            new LegendDetailViewModel(){ BrushName="BrushDarkPurple", Title="Slip Target Value % (S)"},
                            new LegendDetailViewModel(){ BrushName="BrushOchre", Title="Propeller Slip % (S)"},
                             };
            // Matches the single AnchoredTimeCollection series.
            AnchoredTimeLegends = new List<LegendDetailViewModel>() {
                            new LegendDetailViewModel(){ BrushName="BrushTeal", Title="Total Anchorage and Break In Passage Hours"},
                             };
        }

        /// <summary>
        /// Design-time sample data only: 80 points per series, where values 41 to 80 repeat the
        /// values for 1 to 40. Nothing here is derived from input.
        /// </summary>
        private void GetTargetList()
        {
            // Entries are added to a new list after it is assigned, so the property setter fires
            // once with the list still empty and the added items cause no further notification.
            PropellerSlipPercCollection = new List<ValueByVoyageIndex>();
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 1, Value = 17.42 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 2, Value = 16.09 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 3, Value = 16.76 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 4, Value = 10.44 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 5, Value = 3.17 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 6, Value = 10.2 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 7, Value = 2.89 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 8, Value = -2.66 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 9, Value = 7.52 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 10, Value = -9.06 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 11, Value = 7.45 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 12, Value = 6.82 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 13, Value = 0.05 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 14, Value = 9.56 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 15, Value = -0.59 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 16, Value = 0.2 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 17, Value = 9.47 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 18, Value = 13.93 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 19, Value = 13.88 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 20, Value = 22.68 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 21, Value = 17.16 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 22, Value = 13.2 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 23, Value = 16.4 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 24, Value = 14.35 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 25, Value = 21.68 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 26, Value = 21.5 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 27, Value = 14.27 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 28, Value = 14.67 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 29, Value = 21.55 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 30, Value = 14.7 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 31, Value = -4.74 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 32, Value = 13.34 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 33, Value = 14.54 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 34, Value = 6.6 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 35, Value = 1.31 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 36, Value = -3.26 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 37, Value = 4.5 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 38, Value = 12.23 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 39, Value = 0 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 40, Value = 1.74 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 41, Value = 17.42 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 42, Value = 16.09 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 43, Value = 16.76 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 44, Value = 10.44 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 45, Value = 3.17 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 46, Value = 10.2 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 47, Value = 2.89 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 48, Value = -2.66 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 49, Value = 7.52 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 50, Value = -9.06 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 51, Value = 7.45 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 52, Value = 6.82 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 53, Value = 0.05 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 54, Value = 9.56 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 55, Value = -0.59 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 56, Value = 0.2 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 57, Value = 9.47 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 58, Value = 13.93 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 59, Value = 13.88 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 60, Value = 22.68 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 61, Value = 17.16 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 62, Value = 13.2 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 63, Value = 16.4 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 64, Value = 14.35 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 65, Value = 21.68 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 66, Value = 21.5 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 67, Value = 14.27 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 68, Value = 14.67 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 69, Value = 21.55 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 70, Value = 14.7 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 71, Value = -4.74 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 72, Value = 13.34 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 73, Value = 14.54 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 74, Value = 6.6 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 75, Value = 1.31 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 76, Value = -3.26 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 77, Value = 4.5 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 78, Value = 12.23 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 79, Value = 0 });
            PropellerSlipPercCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 80, Value = 1.74 });

            // Uses the same 1 to 80 VoyageIndex keys as the slip series, so the two line up on a
            // shared X axis.
            VesselSpeedCollection = new List<ValueByVoyageIndex>();
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 1, Value = 11.7 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 2, Value = 11.95 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 3, Value = 10.39 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 4, Value = 10.77 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 5, Value = 13.09 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 6, Value = 12.8 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 7, Value = 12.06 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 8, Value = 12.81 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 9, Value = 12.57 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 10, Value = 14.01 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 11, Value = 12.75 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 12, Value = 12.7 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 13, Value = 13.19 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 14, Value = 12.74 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 15, Value = 14.21 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 16, Value = 12.84 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 17, Value = 11.94 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 18, Value = 10.57 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 19, Value = 10.97 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 20, Value = 9.56 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 21, Value = 10.33 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 22, Value = 10.69 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 23, Value = 10.3 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 24, Value = 10.92 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 25, Value = 9.61 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 26, Value = 9.66 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 27, Value = 10.43 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 28, Value = 9.48 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 29, Value = 9.64 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 30, Value = 10.48 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 31, Value = 13.27 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 32, Value = 12.47 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 33, Value = 12.8 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 34, Value = 12.3 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 35, Value = 13.41 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 36, Value = 12.84 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 37, Value = 12.8 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 38, Value = 2.3 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 39, Value = 13.62 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 40, Value = 12.93 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 41, Value = 11.7 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 42, Value = 11.95 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 43, Value = 10.39 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 44, Value = 10.77 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 45, Value = 13.09 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 46, Value = 12.8 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 47, Value = 12.06 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 48, Value = 12.81 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 49, Value = 12.57 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 50, Value = 14.01 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 51, Value = 12.75 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 52, Value = 12.7 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 53, Value = 13.19 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 54, Value = 12.74 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 55, Value = 14.21 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 56, Value = 12.84 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 57, Value = 11.94 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 58, Value = 10.57 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 59, Value = 10.97 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 60, Value = 9.56 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 61, Value = 10.33 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 62, Value = 10.69 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 63, Value = 10.3 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 64, Value = 10.92 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 65, Value = 9.61 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 66, Value = 9.66 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 67, Value = 10.43 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 68, Value = 9.48 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 69, Value = 9.64 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 70, Value = 10.48 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 71, Value = 13.27 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 72, Value = 12.47 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 73, Value = 12.8 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 74, Value = 12.3 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 75, Value = 13.41 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 76, Value = 12.84 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 77, Value = 12.8 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 78, Value = 2.3 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 79, Value = 13.62 });
            VesselSpeedCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 80, Value = 12.93 });

            // Three entries, because the sample data has no charter speed series.
            VoyageManagementLegends = new List<LegendDetailViewModel>() {
                            new LegendDetailViewModel(){ BrushName="BrushTeal", Title="Vessel Speed knots"},
                            new LegendDetailViewModel(){ BrushName="BrushDarkPurple", Title="Slip Target Value % (S)"},
                            new LegendDetailViewModel(){ BrushName="BrushOchre", Title="Propeller Slip % (S)"},
                             };

            // Every value is 0 except two entries, one in each block of forty, at indices 4 and
            // 44.
            AnchoredTimeCollection = new List<ValueByVoyageIndex>();
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 1, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 2, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 3, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 4, Value = 111.5 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 5, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 6, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 7, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 8, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 9, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 10, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 11, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 12, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 13, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 14, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 15, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 16, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 17, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 18, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 19, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 20, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 21, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 22, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 23, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 24, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 25, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 26, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 27, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 28, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 29, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 30, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 31, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 32, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 33, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 34, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 35, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 36, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 37, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 38, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 39, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 40, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 41, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 42, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 43, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 44, Value = 111.5 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 45, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 46, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 47, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 48, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 49, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 50, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 51, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 52, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 53, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 54, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 55, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 56, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 57, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 58, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 59, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 60, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 61, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 62, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 63, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 64, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 65, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 66, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 67, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 68, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 69, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 70, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 71, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 72, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 73, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 74, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 75, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 76, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 77, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 78, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 79, Value = 0 });
            AnchoredTimeCollection.Add(new ValueByVoyageIndex() { VoyageIndex = 80, Value = 0 });

            // Same single entry as the one InitGraphDetails builds.
            AnchoredTimeLegends = new List<LegendDetailViewModel>() {
                            new LegendDetailViewModel(){ BrushName="BrushTeal", Title="Total Anchorage and Break In Passage Hours"},
                             };
        }

        /// <summary>
        /// Wraps each sub-category comment of the shared object in a
        /// SeempVesselMasterCommentViewModel, optionally seeds a default comment, and in edit mode
        /// hooks change forwarding. When ParameterDetail is set, its Entity must be non-null,
        /// because it is dereferenced without a check.
        /// </summary>
        private void InitTargetList()
        {
            // Always replaced with a new, possibly empty list, so the ForEach calls below never
            // see null.
            TargetList = new List<SeempVesselMasterCommentViewModel>();
            // A null or empty SubCategoryComment gives an empty TargetList; a null ParameterDetail
            // does the same.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var item in ParameterDetail.Entity.SubCategoryComment)
                {
                    // This changes the underlying comment entity itself before the wrapper is
                    // built, so the wrapper sees IsNumeric already set for the item with this
                    // exact ScaId.
                    if (item.ScaId == "GLAS00000021")
                    {
                        item.IsNumeric = true;
                    }
                    // The false argument is passed through as is; the wrapper shares the same
                    // entity object that is stored in ParameterDetail.
                    SeempVesselMasterCommentViewModel target = new SeempVesselMasterCommentViewModel(item, NavigationContext, false);
                    // Both conditions are needed: the flag alone with a blank or whitespace text
                    // does nothing.
                    if (_hasComments == true && !string.IsNullOrWhiteSpace(_comments))
                    {
                        // Every item gets the same text. With three items, SetDefaultComment,
                        // AddIsDirty and RaiseExtenalCommand each run three times.
                        target.SetDefaultComment(_comments);
                        AddIsDirty();
                        // The callback fires here even though no PropertyChanged handler has been
                        // attached yet, so the owner is told about the seeded comments directly.
                        RaiseExtenalCommand();
                    }

                    // Items are added in source order, so TargetList indices match
                    // SubCategoryComment indices.
                    TargetList.Add(target);
                }
            }
            // Runs on every item whether or not editing is allowed, and is done before the
            // handlers are attached, so these changes are not forwarded.
            TargetList.ForEach(x => x.RollingAverage = null);

            // In read-only mode no start marks are set and no handlers are attached, so nothing
            // here triggers the callback later.
            if (CanEditView == true)
            {
                if (ParameterDetail != null)
                {
                    // The start mark is set before the handler is attached, so property changes
                    // raised while marking do not reach RaiseExternalChanges.
                    ParameterDetail.SetStartMarkDirty();
                    // The parameter object now holds a reference to this view model through the
                    // event until the handler is removed.
                    ParameterDetail.PropertyChanged += RaiseExternalChanges;
                }

                // The same order is kept for the items: all are marked first, and then all are
                // subscribed.
                TargetList.ForEach(x => x.SetStartMarkDirty());
                // Any property change on any item, whatever its name, leads to one callback
                // invocation.
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Ignores the sender and the property name; it only turns the event into a callback call.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// Wraps the optional callback; it is a no-op when none was supplied or when the view is
        /// read-only.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            // This null check lets the constructor default, where RaiseExternalCommandChange is
            // null, work without any special case.
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the child view models and lists before calling base.Cleanup. Each block checks
        /// for null, so this is safe to run after the parameterless constructor or a null-parameter
        /// construction.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                // The child is cleaned up before the reference is dropped, and setting the
                // property to null notifies the bound view.
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }

            if (TargetList != null)
            {
                TargetList.ForEach(x => x.PropertyChanged -= null);
                // Dirty state is cleared on every item before the list is emptied, while the items
                // are still reachable.
                TargetList.ForEach(x => x.ClearIsDirty());
                // Clearing empties the list object itself, which may also be referenced by a bound
                // view, before the property is set to null.
                TargetList.Clear();
                TargetList = null;
            }

            // Each chart list is emptied and then its property is set to null, so a bound chart
            // first sees no points and then no source.
            if (PropellerSlipPercCollection != null)
            {
                PropellerSlipPercCollection.Clear();
                PropellerSlipPercCollection = null;
            }
            if (VesselSpeedCollection != null)
            {
                VesselSpeedCollection.Clear();
                VesselSpeedCollection = null;
            }
            if (VoyageManagementLegends != null)
            {
                VoyageManagementLegends.Clear();
                VoyageManagementLegends = null;
            }
            if (AnchoredTimeCollection != null)
            {
                AnchoredTimeCollection.Clear();
                AnchoredTimeCollection = null;
            }
            if (TargetSlipCollection != null)
            {
                TargetSlipCollection.Clear();
                TargetSlipCollection = null;
            }
            if (AnchoredTimeLegends != null)
            {
                AnchoredTimeLegends.Clear();
                AnchoredTimeLegends = null;
            }

            // Called last so the base class cleans up only after this view model's own children
            // and lists have been released.
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Backs a SEEMP sub-view that lists the vessel-master target entries and charts CO2 per voyage.
 * The runtime constructor reads everything from a SeempNavParameter and sets the edit and approval
 * flags. It then calls InitGraphDetails to build the chart series, and InitTargetList to wrap each
 * sub-category comment of ParameterDetail in its own SeempVesselMasterCommentViewModel and fill
 * the efficiency-ratio row from the first graph summary. In edit mode the parent and every list
 * entry are hooked to RaiseExternalChanges, so any PropertyChanged on them calls the Action
 * supplied by the creator. Cleanup detaches the entry handlers, empties and drops each collection,
 * and calls the base Cleanup last; the parameterless constructor fills the chart properties from
 * fixed in-code values instead.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class COTargetViewModel : BaseViewModel
    {
        #region Private properties
        /// <summary>
        /// Callback run by RaiseExtenalCommand. It is stored only when the parameter allows
        /// editing, so in read-only mode it stays null and nothing is reported outward.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// _hasComments and _comments are copied from the parameter. When the flag is set and the
        /// text is not blank, InitTargetList applies that text as the default comment of every list
        /// entry.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        #endregion

        #region Public Properties
        /// <summary>
        /// Raw voyage summaries taken from the parameter. InitTargetList reads only the first
        /// entry, and Cleanup calls Clear on this same list object before dropping it.
        /// </summary>
        public List<VoyageSummarySeemp> _graphDetails { get; set; }
        /// <summary>
        /// Set from the parameter. InitTargetList also uses it to decide whether dirty tracking and
        /// change handlers are set up.
        /// </summary>
        private bool _canEditView = false;
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        /// <summary>
        /// Parent comment view model taken from param.SharedObj by an 'as' cast, so it is null when
        /// SharedObj is null or of another type. Its Entity.SubCategoryComment supplies the rows of
        /// TargetList.
        /// </summary>
        private SeempVesselMasterCommentViewModel _parameterDetail;
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set
            {
                Set(() => ParameterDetail, ref _parameterDetail, value);
            }
        }

        /// <summary>
        /// One wrapper per sub-category comment, rebuilt by InitTargetList. It stays null when the
        /// runtime constructor gets a null parameter, on the parameterless path, and after Cleanup.
        /// </summary>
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
        /// In edit mode IsEditable is the opposite of IsApproveVisible and IsApproveEditable equals
        /// it, so exactly one of the two is true. In read-only mode both are false.
        /// </summary>
        private bool _isEditable = false;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        /// <summary>
        /// True only when the parameter status is ShoreApprovalNeeded. It is set whether or not
        /// editing is allowed.
        /// </summary>
        private bool _isApproveVisible = false;
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        private bool _isApproveEditable = false;
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }
        
        /// <summary>
        /// Holds two legend entries, filled by both InitGraphDetails and GetTargetList whether or
        /// not there is voyage data.
        /// </summary>
        private List<LegendDetailViewModel> _co2Legends = null;
        public List<LegendDetailViewModel> Co2Legends
        {
            get { return _co2Legends; }
            set { Set(() => Co2Legends, ref _co2Legends, value); }
        }

        /// <summary>
        /// Filled only by GetTargetList, so on the runtime constructor path it stays null.
        /// </summary>
        private List<ValueByVoyageIndex> _co2PerMileCollection = null;
        public List<ValueByVoyageIndex> Co2PerMileCollection
        {
            get { return _co2PerMileCollection; }
            set { Set(() => Co2PerMileCollection, ref _co2PerMileCollection, value); }
        }

        /// <summary>
        /// Holds the SvsDerCo2 value of each at-sea voyage, keyed by that voyage's 1-based position
        /// in the full summary list.
        /// </summary>
        private List<ValueByVoyageIndex> _co2ProdCollection = null;
        public List<ValueByVoyageIndex> Co2ProdCollection
        {
            get { return _co2ProdCollection; }
            set { Set(() => Co2ProdCollection, ref _co2ProdCollection, value); }
        }

        /// <summary>
        /// Holds the SvsDesCo2 value of each at-sea voyage, using the same indices as
        /// Co2ProdCollection. GetTargetList never sets it.
        /// </summary>
        private List<ValueByVoyageIndex> _designCO2Collection = null;
        public List<ValueByVoyageIndex> DesignCO2Collection
        {
            get { return _designCO2Collection; }
            set { Set(() => DesignCO2Collection, ref _designCO2Collection, value); }
        }

        /// <summary>
        /// Starts from param.HasVoyageData, but InitGraphDetails overwrites it right after on both
        /// branches. The final value therefore depends only on whether GraphDetails has any
        /// entries.
        /// </summary>
        private Boolean _hasVoyageDetails;
        public Boolean HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// A null param leaves every property at its default, with TargetList and all series null.
        /// Order matters here: _graphDetails, the two comment fields and _raiseExternalCommand are
        /// all set before InitTargetList runs, because that method reads each of them.
        /// </summary>
        public COTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;

                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = param.Status == SeempStatus.ShoreApprovalNeeded;

                _graphDetails = param.GraphDetails;
                HasVoyageDetails = param.HasVoyageData;

                _hasComments = param.HasComments;
                _comments = param.Comments;

                // Read-only mode turns both flags off and does not keep the callback, even if one
                // was passed.
                if (param.CanEditView == false)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }

                else
                {
                    // Storing the callback before InitTargetList lets the default-comment step in
                    // that method already report its change outward.
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    // A status of ShoreApprovalNeeded gives IsApproveEditable true and IsEditable
                    // false. Any other status gives the reverse.
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                // InitGraphDetails receives param.GraphDetails directly, the same reference stored
                // in _graphDetails above.
                InitGraphDetails(param.GraphDetails);
                InitTargetList();
            }
        }

        /// <summary>
        /// Builds the view model with a design-time navigation context and fixed chart values.
        /// CanEditView stays false, so no callback or handlers are set up, ParameterDetail and
        /// TargetList stay null, and IsEditable is forced on.
        /// </summary>
        public COTargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the produced and design CO2 series for the at-sea voyages. A null graphDetails
        /// counts as no voyages.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            if (graphDetails != null && graphDetails.Any())
            {
                // count is captured by the Select lambda and incremented once per element, giving
                // each summary a 1-based index from its position in the full list. ToList runs the
                // projection exactly once, so the numbers do not shift on later reads.
                var count = 0;
                var voyageList = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();

                // Filtering happens after numbering, so at-sea voyages keep their original
                // indices, with gaps where other activities were. For example, entries AtSea,
                // another activity, AtSea give indices 1 and 3. The static Equals returns false
                // rather than throwing when PlaId is null.
                voyageList = voyageList.Where(obj => Equals(obj.Data.PlaId, EnumsHelper.GetKeyValue(PositionActivityType.AtSea))).ToList();
                // A null SvsDerCo2 or SvsDesCo2 becomes 0 through GetValueOrDefault, so that
                // voyage is still plotted, at zero, instead of being dropped.
                Co2ProdCollection = voyageList.Select(obj => new ValueByVoyageIndex { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsDerCo2.GetValueOrDefault() }).ToList();
                DesignCO2Collection = voyageList.Select(obj => new ValueByVoyageIndex { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsDesCo2.GetValueOrDefault() }).ToList();
                // Set true whenever any summaries exist, even if none is at sea and both series
                // come out empty.
                HasVoyageDetails = true;
            }
            else
            {
                HasVoyageDetails = false;
            }

            // The legends are built after either branch, so the chart keys appear even with no
            // voyage data.
            Co2Legends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel {
                    BrushName = "BrushDarkPurple",
                    Title = "Design CO2 Emissions tons"
                },
                new LegendDetailViewModel {
                    BrushName = "BrushTeal",
                    Title = "CO2 produced tons"
                }
            };
        }

        /// <summary>
        /// Fills Co2PerMileCollection and Co2ProdCollection with 80 fixed points each and sets the
        /// legends. It is called only from the parameterless constructor.
        /// </summary>
        private void GetTargetList()
        {
            // Uses indices 1 to 80. The values for 41 to 80 repeat those for 1 to 40 in the same
            // order.
            var dummyData = new List<ValueByVoyageIndex>();
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 1, Value = 0.49 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 2, Value = 0.49 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 3, Value = 0.41 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 4, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 5, Value = 0.37 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 6, Value = 0.42 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 7, Value = 0.32 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 8, Value = 0.31 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 9, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 10, Value = 0.30 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 11, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 12, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 13, Value = 0.35 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 14, Value = 0.40 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 15, Value = 0.37 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 16, Value = 0.34 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 17, Value = 0.38 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 18, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 19, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 20, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 21, Value = 0.44 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 22, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 23, Value = 0.41 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 24, Value = 0.47 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 25, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 26, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 27, Value = 0.48 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 28, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 29, Value = 0.48 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 30, Value = 0.44 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 31, Value = 0.33 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 32, Value = 0.47 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 33, Value = 0.50 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 34, Value = 0.38 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 35, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 36, Value = 0.36 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 37, Value = 0.44 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 38, Value = 0.58 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 39, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 40, Value = 0.38 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 41, Value = 0.49 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 42, Value = 0.49 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 43, Value = 0.41 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 44, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 45, Value = 0.37 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 46, Value = 0.42 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 47, Value = 0.32 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 48, Value = 0.31 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 49, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 50, Value = 0.30 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 51, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 52, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 53, Value = 0.35 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 54, Value = 0.40 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 55, Value = 0.37 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 56, Value = 0.34 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 57, Value = 0.38 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 58, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 59, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 60, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 61, Value = 0.44 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 62, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 63, Value = 0.41 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 64, Value = 0.47 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 65, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 66, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 67, Value = 0.48 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 68, Value = 0.46 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 69, Value = 0.48 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 70, Value = 0.44 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 71, Value = 0.33 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 72, Value = 0.47 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 73, Value = 0.50 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 74, Value = 0.38 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 75, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 76, Value = 0.36 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 77, Value = 0.44 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 78, Value = 0.58 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 79, Value = 0.39 });
            dummyData.Add(new ValueByVoyageIndex() { VoyageIndex = 80, Value = 0.38 });

            Co2PerMileCollection = dummyData;

            // Uses the same 80 indices, with entries 41 to 80 again repeating entries 1 to 40.
            var co2ProdData = new List<ValueByVoyageIndex>();
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 1, Value = 380.58 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 2, Value = 744.96 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 3, Value = 143.26 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 4, Value = 574.92 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 5, Value = 110.56 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 6, Value = 1481.83 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 7, Value = 67.89 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 8, Value = 124.26 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 9, Value = 1030.87 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 10, Value = 592.98 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 11, Value = 455.64 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 12, Value = 587.69 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 13, Value = 185.62 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 14, Value = 2129.94 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 15, Value = 269.40 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 16, Value = 98.10 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 17, Value = 307.08 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 18, Value = 384.63 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 19, Value = 318.29 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 20, Value = 341.34 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 21, Value = 344.76 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 22, Value = 294.62 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 23, Value = 326.70 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 24, Value = 391.48 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 25, Value = 135.16 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 26, Value = 246.66 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 27, Value = 265.35 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 28, Value = 140.46 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 29, Value = 382.14 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 30, Value = 271.26 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 31, Value = 186.24 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 32, Value = 260.36 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 33, Value = 1654.68 });
            // Leading zeros have no special meaning in a C# numeric literal, so 004.67 is simply
            // 4.67.
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 34, Value = 004.67 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 35, Value = 044.22 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 36, Value = 051.08 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 37, Value = 002.80 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 38, Value = 000.93 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 39, Value = 1136.76 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 40, Value = 346.32 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 41, Value = 380.58 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 42, Value = 744.96 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 43, Value = 143.26 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 44, Value = 574.92 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 45, Value = 110.56 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 46, Value = 1481.83 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 47, Value = 67.89 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 48, Value = 124.26 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 49, Value = 1030.87 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 50, Value = 592.98 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 51, Value = 455.64 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 52, Value = 587.69 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 53, Value = 185.62 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 54, Value = 2129.94 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 55, Value = 269.40 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 56, Value = 98.10 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 57, Value = 307.08 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 58, Value = 384.63 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 59, Value = 318.29 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 60, Value = 341.34 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 61, Value = 344.76 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 62, Value = 294.62 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 63, Value = 326.70 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 64, Value = 391.48 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 65, Value = 135.16 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 66, Value = 246.66 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 67, Value = 265.35 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 68, Value = 140.46 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 69, Value = 382.14 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 70, Value = 271.26 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 71, Value = 186.24 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 72, Value = 260.36 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 73, Value = 1654.68 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 74, Value = 004.67 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 75, Value = 044.22 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 76, Value = 051.08 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 77, Value = 002.80 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 78, Value = 000.93 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 79, Value = 1136.76 });
            co2ProdData.Add(new ValueByVoyageIndex() { VoyageIndex = 80, Value = 346.32 });
            Co2ProdCollection = co2ProdData;

            // Sets the same two legend entries that InitGraphDetails builds, so the design-time
            // view shows matching keys.
            Co2Legends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel {
                        BrushName = "BrushDarkPurple",
                        Title = "Design CO2 Emissions tons"
                    },
                    new LegendDetailViewModel {
                        BrushName = "BrushTeal",
                        Title = "CO2 produced tons"
                    }
            };
        }

        /// <summary>
        /// Replaces TargetList with a new list, which is empty when ParameterDetail or its
        /// SubCategoryComment is null or empty. It fills the efficiency-ratio row from the first
        /// graph summary, clears every RollingAverage, and in edit mode starts dirty tracking and
        /// subscribes to changes.
        /// </summary>
        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            if (ParameterDetail != null)
            {
                if ((ParameterDetail.Entity.SubCategoryComment != null) && (ParameterDetail.Entity.SubCategoryComment.Any() == true))
                {
                    foreach (var item in ParameterDetail.Entity.SubCategoryComment)
                    {
                        // Each entry is wrapped using the shared NavigationContext and false as
                        // the third argument.
                        var svmcvw = new SeempVesselMasterCommentViewModel(item, NavigationContext, false);

                        // The default comment is applied to every entry, and AddIsDirty and the
                        // outward callback run once per entry, so three entries raise the callback
                        // three times. Nothing is applied when _comments is null, empty or
                        // whitespace.
                        if (_hasComments == true && string.IsNullOrWhiteSpace(_comments) == false)
                        {
                            svmcvw.SetDefaultComment(_comments);

                            AddIsDirty();
                            RaiseExtenalCommand();
                        }

                        TargetList.Add(svmcvw);
                    }

                    if ((TargetList != null) && (TargetList.Any()))
                    {
                        foreach (var item in TargetList)
                        {
                            // Only the row whose ScaId matches AnnualEfficiencyRatioOfShip is
                            // filled, and only from the first summary in _graphDetails; later
                            // summaries are ignored. The repeated ToList copies do not change
                            // which element comes first.
                            if (item.ScaId == EnumsHelper.GetKeyValue(SeempSubCategory.AnnualEfficiencyRatioOfShip) && _graphDetails != null && _graphDetails.Any())
                            {
                                float floatOut;
                                // CO2Emission is turned to text and test-parsed. If that succeeds,
                                // the value rounded to two places is used, otherwise 0. For
                                // example, 12.3456 becomes 12.35 and the text reads "12.35 "
                                // followed by Unit. ToString and float.Parse both use the current
                                // culture, so the round trip agrees.
                                item.MeasuredValue = (float.TryParse(_graphDetails.ToList().FirstOrDefault().CO2Emission.ToString(), out floatOut)) ? float.Parse(Math.Round((double)_graphDetails.ToList().FirstOrDefault().CO2Emission, 2).ToString()) : 0f;
                                item.MeasuredValueWithUnit = (item.MeasuredValue == null) ? "" : item.MeasuredValue.Value.ToString() + " " + item.Unit;
                                // MeasuredValue is cleared again after the text is built, so the
                                // row shows the measured value only through MeasuredValueWithUnit.
                                item.MeasuredValue = null;

                                // The design target follows the same parse-or-zero rule but is
                                // parsed unrounded. Rounding to two places happens only when the
                                // display text is built below.
                                float? floatOutTargetValue = (float.TryParse(_graphDetails.ToList().FirstOrDefault().DesignTargetCO2Emission.ToString(), out floatOut)) ? float.Parse(_graphDetails.ToList().FirstOrDefault().DesignTargetCO2Emission.ToString()) : 0f;

                                if (floatOutTargetValue != null)
                                {
                                    item.TargetValueWithUnit = (floatOutTargetValue == null) ? "" : Math.Round((double)floatOutTargetValue, 2).ToString() + " " + item.Unit;
                                }
                            }
                        }
                    }
                }
            }

            // Runs for every entry whichever branch was taken above, so no row in this view keeps
            // a rolling average.
            TargetList.ForEach(x => x.RollingAverage = null);

            // Every change made above happens before the handlers are attached, so those changes
            // reach the callback only through the explicit RaiseExtenalCommand calls. After this
            // point any property change on the parent or an entry calls RaiseExternalChanges. On
            // each object, SetStartMarkDirty runs before the subscription is added.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;

                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Handler shared by the parent and all entries. It ignores the sender and property name
        /// and just forwards to the callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// Does nothing when no callback was stored, which is always the case in read-only mode and
        /// after the parameterless constructor.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }
        #endregion

        /// <summary>
        /// Releases the parent, the list entries and every collection, then calls the base Cleanup
        /// last. Each block is skipped when its member is already null, as after a null parameter
        /// or a previous Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                // ParameterDetail runs its own Cleanup before the reference is dropped.
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }

            if (TargetList != null)
            {
                // Handlers are detached before ClearIsDirty runs, so any PropertyChanged raised
                // while clearing no longer reaches the outward callback.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());

                TargetList.Clear();
                TargetList = null;
            }

            if (Co2Legends != null)
            {
                Co2Legends.Clear();
                Co2Legends = null;
            }

            if (Co2PerMileCollection != null)
            {
                Co2PerMileCollection.Clear();
                Co2PerMileCollection = null;
            }

            if (DesignCO2Collection != null)
            {
                DesignCO2Collection.Clear();
                DesignCO2Collection = null;
            }

            if (_graphDetails != null)
            {
                // _graphDetails holds the list object taken from the navigation parameter, so this
                // Clear empties that same list for anything else still holding it.
                _graphDetails.Clear();
                _graphDetails = null;
            }

            if (Co2ProdCollection != null)
            {
                Co2ProdCollection.Clear();
                Co2ProdCollection = null;
            }

            base.Cleanup();
        }
    }
}

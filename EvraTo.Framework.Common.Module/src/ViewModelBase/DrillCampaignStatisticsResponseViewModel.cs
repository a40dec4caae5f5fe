/*
 * Represents one tile of drill and campaign statistics for a landing page. It wraps a
 * DrillCampaignStatisticsResponse whose vessel, category and due, overdue, not-planned and total
 * counts are exposed through pass-through properties. During construction, OnInitialised picks a
 * BorderColor from the category and, depending on ViewType and DrillAndCampaignLandingType, builds
 * LandingPageDetails objects that carry a count, the category, a parameter dictionary and
 * ActionMethod as their command. A detail's command routes through ActionMethod to the
 * ActionCommandMethod callback, while the three filter commands tag the clicked item with a
 * SelectedType and hand it to OnCountChange; Cleanup drops the commands, callbacks and parameters.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignStatisticsResponseViewModel : BaseEntityWrapper<DrillCampaignStatisticsResponse>
    {
        #region Events
        /// <summary>
        /// Callback that the filter commands invoke with the clicked item; the first constructor
        /// sets it and Cleanup clears it. While it is null, the commands only update SelectedType.
        /// </summary>
        public Action<DrillCampaignStatisticsResponseViewModel> OnCountChange;
        /// <summary>
        /// ActionMethod reads this at call time, so it can be assigned after the details are built
        /// and will still receive their clicks.
        /// </summary>
        public Action<ViewModel.Data.LandingPageDetails> ActionCommandMethod;
        #endregion


        #region Constructors

        /// <summary>
        ///  Constructor Drill Campaign Statistics Response
        /// </summary>
        /// <param name="navigationContext">INavigationContext object</param>
        /// <param name="entity">DrillCampaignStatisticsResponse object</param>
        /// <param name="viewType">integer</param>
        /// <param name="onCountChange">Action</param>
        public DrillCampaignStatisticsResponseViewModel(Services.INavigationContext navigationContext, DrillCampaignStatisticsResponse entity, int viewType, Action<DrillCampaignStatisticsResponseViewModel> onCountChange) : this(entity, navigationContext)
        {
            // Initialize
            OnCountChange = onCountChange;
            // The chained constructor has already run OnInitialised before this point, so that run
            // saw ViewType 0, the default DrillAndCampaignLandingType and a null OnCountChange,
            // not the values passed here; it is not repeated afterwards.
            _viewType = viewType;
            // Raised manually because the field is written directly, which bypasses the ViewType
            // setter.
            RaisePropertyChanged(() => ViewType);
        }

        /// <summary>
        ///  Constructor Drill Campaign Statistics Response
        /// </summary>
        /// <param name="navigationContext">INavigationContext object</param>
        /// <param name="entity">DrillCampaignStatisticsResponse object</param>
        /// <param name="viewType">integer</param>
        /// <param name="drillAndCampaignLandingType">DrillAndCampaignLandingType</param>
        public DrillCampaignStatisticsResponseViewModel(Services.INavigationContext navigationContext, DrillCampaignStatisticsResponse entity, int viewType, ViewModel.Data.Enumerations.DrillAndCampaignLandingType drillAndCampaignLandingType) : base(entity, navigationContext, false, true)
        {
            // Initialize
            _viewType = viewType;
            RaisePropertyChanged(() => ViewType);
            DrillAndCampaignLandingType = drillAndCampaignLandingType;
            // Runs after both ViewType and the landing type are assigned, because it reads them to
            // decide which LandingPageDetails to build.
            OnInitialised();
        }

        /// <summary>
        /// Initialises with ViewType 0 and the default landing type, since neither is supplied; the
        /// first constructor chains here.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(DrillCampaignStatisticsResponse entity, Services.INavigationContext navigationContext) : base(entity, navigationContext, false, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips the base entity setup and OnInitialised, so BorderColor and all count details
        /// remain unset.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel()
        {
        }

        #endregion Constructors
        #region Commands
        private int _value;
        private int _viewType;
        /// <summary>
        /// Holds 1, 2 or 3 once a filter command has run on this item; the filter methods write it
        /// on the command parameter, not on the instance that owns the command.
        /// </summary>
        private int _selectedType;
        private bool _isCategorySelected;
        /// <summary>
        /// Backing field for BorderColor; it keeps the KPI default until OnInitialised assigns it.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _borderColor;
        /// <summary>
        /// Built once by OnInitialised for the Vessel and VesselDetail views and handed to each
        /// LandingPageDetails it creates as ParametersData.
        /// </summary>
        private Dictionary<string, object> _paramters;
        private ViewModel.Data.Enumerations.DrillAndCampaignLandingType _drillAndCampaignLandingType;

        /// <summary>
        /// Filter Count Command
        /// </summary>
        private RelayCommand<DrillCampaignStatisticsResponseViewModel> _filterListTotalCommand;
        public RelayCommand<DrillCampaignStatisticsResponseViewModel> FilterListTotalCommand
        {
            get
            {
                // Created lazily on first access and then cached; Cleanup nulls the field, so a
                // later read builds a fresh command.
                return _filterListTotalCommand
                    ?? (_filterListTotalCommand = new RelayCommand<DrillCampaignStatisticsResponseViewModel>(FilterTotalDrillCampaignList));
            }
        }

        /// <summary>
        /// Filter Count Command
        /// </summary>
        private RelayCommand<DrillCampaignStatisticsResponseViewModel> _filterListDueCommand;
        public RelayCommand<DrillCampaignStatisticsResponseViewModel> FilterListDueCommand
        {
            get
            {
                return _filterListDueCommand
                    ?? (_filterListDueCommand = new RelayCommand<DrillCampaignStatisticsResponseViewModel>(FilterDueDrillCampaignList));
            }
        }

        /// <summary>
        /// Filter Count Command
        /// </summary>
        private RelayCommand<DrillCampaignStatisticsResponseViewModel> _filterListOverdueCommand;
        public RelayCommand<DrillCampaignStatisticsResponseViewModel> FilterListOverdueCommand
        {
            get
            {
                return _filterListOverdueCommand
                    ?? (_filterListOverdueCommand = new RelayCommand<DrillCampaignStatisticsResponseViewModel>(FilterOverdueDrillCampaignList));
            }
        }

        /// <summary>
        /// Filter total Drill Campaign list
        /// </summary>
        private void FilterTotalDrillCampaignList(DrillCampaignStatisticsResponseViewModel selectedItem)
        {
            // The parameter must not be null, since its SelectedType is set first; the callback
            // then receives that same item, marked 1 for the total list.
            selectedItem.SelectedType = 1;
            OnCountChange?.Invoke(selectedItem);
        }

        /// <summary>
        /// Filter Due Drill Campaign list
        /// </summary>
        private void FilterDueDrillCampaignList(DrillCampaignStatisticsResponseViewModel selectedItem)
        {
            // Marks the item 2 for the due list before notifying.
            selectedItem.SelectedType = 2;
            OnCountChange?.Invoke(selectedItem);
        }

        /// <summary>
        /// Filter Overdue Drill Campaign list
        /// </summary>
        private void FilterOverdueDrillCampaignList(DrillCampaignStatisticsResponseViewModel selectedItem)
        {
            // Marks the item 3 for the overdue list before notifying.
            selectedItem.SelectedType = 3;
            OnCountChange?.Invoke(selectedItem);
        }
        #endregion Commands

        #region Public Properties

        /// <summary>
        /// Gets or sets the VesselId field 
        /// </summary>
        public string VesselId
        {
            // Entity-backed setters here follow one pattern: ignore the call when there is no
            // entity, write and mark dirty only on a real change, and raise notification either
            // way.
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName field 
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CategoryId field 
        /// </summary>
        public string CategoryId
        {
            get => Entity?.CategoryId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CategoryName field 
        /// </summary>
        public string CategoryName
        {
            get => Entity?.CategoryName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DueCount field 
        /// </summary>
        public int DueCount
        {
            // Non-nullable count, so a missing entity reads as 0 through the null-coalescing
            // fallback.
            get => Entity?.DueCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Equal counts are not a change: 4 over 4 leaves the dirty state alone but
                    // still notifies.
                    if (!object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OverdueCount field 
        /// </summary>
        public int OverdueCount
        {
            get => Entity?.OverdueCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NotPlannedCount field 
        /// </summary>
        public int NotPlannedCount
        {
            get => Entity?.NotPlannedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NotPlannedCount, value))
                    {
                        Entity.NotPlannedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NotPlannedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsMappedToVesselSchedule field 
        /// </summary>
        public bool IsMappedToVesselSchedule
        {
            // A missing entity reads as false rather than throwing.
            get => Entity != null && Entity.IsMappedToVesselSchedule;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMappedToVesselSchedule, value))
                    {
                        Entity.IsMappedToVesselSchedule = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMappedToVesselSchedule);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalCount field 
        /// </summary>
        public int TotalCount
        {
            get => Entity?.TotalCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Passes the selected landing page details to the action command method
        /// </summary>
        /// <param name="details">LandingPageDetails object</param>
        public void ActionMethod(ViewModel.Data.LandingPageDetails details)
        {
            // Forwards to ActionCommandMethod if one is set, otherwise does nothing; the
            // LandingPageDetails built in OnInitialised carry this method as CommandData.
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Releases the commands, callbacks and parameters
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached commands and callbacks releases the references to their targets;
            // the command getters recreate the commands if they are read again.
            _filterListTotalCommand = null;
            _filterListDueCommand = null;
            _filterListOverdueCommand = null;
            OnCountChange = null;
            ActionCommandMethod = null;
            // The dictionary is emptied before the reference is dropped, so anything holding the
            // same dictionary instance also sees it empty.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        /// <summary>
        /// Executes while Initializing The Drill And Campaign Statistics Response
        /// </summary>
        private void OnInitialised()
        {
            // Default colour for every view type: the literal category "All" gets green and
            // anything else none; the Vessel branch below may replace it.
            if (CategoryId == "All")
                BorderColor = EvraTo.Framework.Common.Model.KPI.Green;
            else
                BorderColor = EvraTo.Framework.Common.Model.KPI.None;

            // The Port view builds no parameters or details, so only the default border colour
            // applies.
            if (ViewType == (int)ViewModel.Data.Enumerations.DrillCampaignLandingViewType.Port)
            {
                //Empty
            }
            else if (ViewType == (int)ViewModel.Data.Enumerations.DrillCampaignLandingViewType.Vessel)
            {
                // Created only when missing, capturing VesselId and VesselName as they are now;
                // later changes to those properties do not update the dictionary.
                if (Paramters == null)
                {
                    // IsVesselClickedKey is set to true here; the two vessel keys hold the values
                    // read through the entity, which are null if no entity is wrapped.
                    Paramters = new Dictionary<string, object>
                    {
                        { "VesselId", VesselId },
                        { "VesselName", VesselName },
                        { "IsVesselClickedKey", true },
                    };
                }

                // Category keys map to colours: total campaigns green, mapped orange, unmapped
                // amber, cross-planned cyan. An unmatched CategoryId keeps the colour chosen
                // above.
                if (CategoryId == EnumsHelper.GetKeyValue(DrillCampaignCategory.TotalCampaigns))
                {
                    BorderColor = EvraTo.Framework.Common.Model.KPI.Green;
                }
                else if (CategoryId == EnumsHelper.GetKeyValue(DrillCampaignCategory.MappedDcd))
                {
                    BorderColor = EvraTo.Framework.Common.Model.KPI.Orange;
                }
                else if (CategoryId == EnumsHelper.GetKeyValue(DrillCampaignCategory.UnMappedDcd))
                {
                    BorderColor = EvraTo.Framework.Common.Model.KPI.Amber;
                }
                else if (CategoryId == EnumsHelper.GetKeyValue(DrillCampaignCategory.CrossPlannedCampaigns))
                {
                    BorderColor = EvraTo.Framework.Common.Model.KPI.Cyan;
                }

                // Only the count matching the landing type is wrapped: DueType with DueCount 5
                // yields a detail whose ValueData is 5, and any other landing type leaves
                // SelectedCountDetail unset.
                if (DrillAndCampaignLandingType == ViewModel.Data.Enumerations.DrillAndCampaignLandingType.NotPlannedType)
                {
                    // CommandData is bound to this instance's ActionMethod, so clicks reach
                    // whatever ActionCommandMethod holds at that time.
                    SelectedCountDetail = new ViewModel.Data.LandingPageDetails
                    {
                        ValueData = NotPlannedCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }
                else if (DrillAndCampaignLandingType == ViewModel.Data.Enumerations.DrillAndCampaignLandingType.DueType)
                {
                    SelectedCountDetail = new ViewModel.Data.LandingPageDetails
                    {
                        ValueData = DueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }
                else if (DrillAndCampaignLandingType == ViewModel.Data.Enumerations.DrillAndCampaignLandingType.OverdueType)
                {
                    SelectedCountDetail = new ViewModel.Data.LandingPageDetails
                    {
                        ValueData = OverdueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }
            }
            else if (ViewType == (int)ViewModel.Data.Enumerations.DrillCampaignLandingViewType.VesselDetail)
            {
                // Both details are built inside this check, so if Paramters was already set,
                // neither DueCountDetail nor OverDueCountDetail is created.
                if (Paramters == null)
                {
                    Paramters = new Dictionary<string, object>
                    {
                        { "VesselId", VesselId },
                        { "VesselName", VesselName },
                        { "IsVesselClickedKey", true },
                    };
                    // The two details share one dictionary and category but differ in their count
                    // and in their fixed Due or Overdue type, regardless of
                    // DrillAndCampaignLandingType.
                    DueCountDetail = new ViewModel.Data.LandingPageDetails
                    {
                        ValueData = DueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = ViewModel.Data.Enumerations.DrillAndCampaignLandingType.DueType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };

                    OverDueCountDetail = new ViewModel.Data.LandingPageDetails
                    {
                        ValueData = OverdueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = ViewModel.Data.Enumerations.DrillAndCampaignLandingType.OverdueType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }
            }
        }

        #endregion Methods

        public int SelectedType
        {
            get { return _selectedType; }
            set
            {
                // Notifies on every assignment, so selecting the same filter again still refreshes
                // bindings.
                _selectedType = value;
                RaisePropertyChanged(() => SelectedType);
            }
        }

        public int Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        public int ViewType
        {
            get { return _viewType; }
            set
            {
                // Writing ViewType later does not rerun OnInitialised, so the border colour and
                // details stay as first computed.
                _viewType = value;
                RaisePropertyChanged(() => ViewType);
            }
        }

        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                // Replacing the dictionary does not update LandingPageDetails that were already
                // built with the old one.
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        public ViewModel.Data.Enumerations.DrillAndCampaignLandingType DrillAndCampaignLandingType
        {
            get { return _drillAndCampaignLandingType; }
            set
            {
                // In the Vessel view, OnInitialised reads this to choose which count goes into
                // SelectedCountDetail.
                _drillAndCampaignLandingType = value;
                RaisePropertyChanged(() => DrillAndCampaignLandingType);
            }
        }

        public EvraTo.Framework.Common.Model.KPI BorderColor
        {
            get { return _borderColor; }
            // MvvmLight's Set raises PropertyChanged only when the new colour differs from the
            // stored one.
            set { Set(() => BorderColor, ref _borderColor, value); }
        }

        private ViewModel.Data.LandingPageDetails _dueCountDetail;
        public ViewModel.Data.LandingPageDetails DueCountDetail
        {
            get { return _dueCountDetail; }
            // Same change-only notification for the due detail built in the VesselDetail view.
            set { Set(() => DueCountDetail, ref _dueCountDetail, value); }
        }

        private ViewModel.Data.LandingPageDetails _overDueCountDetail;
        public ViewModel.Data.LandingPageDetails OverDueCountDetail
        {
            get { return _overDueCountDetail; }
            set { Set(() => OverDueCountDetail, ref _overDueCountDetail, value); }
        }

        private ViewModel.Data.LandingPageDetails _selectedCountDetail;
        public ViewModel.Data.LandingPageDetails SelectedCountDetail
        {
            get { return _selectedCountDetail; }
            // OnInitialised fills this only in the Vessel view, according to the landing type;
            // otherwise it stays null unless assigned from outside.
            set { Set(() => SelectedCountDetail, ref _selectedCountDetail, value); }
        }
    }
}

/*
 * Wraps one drill and campaign statistics row, for a vessel or a category, for dashboard bindings.
 * Vessel, category and count properties pass through to the entity with change hooks and dirty
 * marking. Value, ViewType, SelectedType, BorderColor, Paramters and the landing type are kept on
 * the view model alone. OnInitialised, run from several constructors, reads CategoryId, ViewType
 * and the landing type to choose a border color and build LandingPageDetails tiles whose
 * CommandData points at ActionMethod, which forwards to ActionCommandMethod. Three filter commands
 * stamp a stacked-bar selection on the item they receive and report it through OnCountChange.
 */
using System;
using System.Collections.Generic;

using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.ComponentModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    public partial class DrillCampaignStatisticsResponseViewModel : BaseEntityWrapper<DrillCampaignStatisticsResponse>
    {
        /// <summary>
        /// Callback the three filter commands report to, receiving the item whose SelectedType was
        /// just set; while it is null, the commands only update SelectedType.
        /// </summary>
        public Action<DrillCampaignStatisticsResponseViewModel> OnCountChange;
        /// <summary>
        /// Handler reached through ActionMethod when a tile is activated; it can be assigned after
        /// the tiles exist because each tile's CommandData is ActionMethod, not this field.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Observable Properties
        //Codegen Ignore Comment for VesselId
        public String VesselId
        {
            // With no entity, string properties read as null and setters ignore the value without
            // notifying.
            get { return Entity == null ? default(String) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // Equals compares strings by value, so assigning an equal string skips the
                    // entity write, dirty marking and Changed hook but still notifies.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        //Codegen Ignore Comment for VesselName
        public String VesselName
        {
            get { return Entity == null ? default(String) : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        //Codegen Ignore Comment for CategoryId
        public String CategoryId
        {
            get { return Entity == null ? default(String) : Entity.CategoryId; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        //Codegen Ignore Comment for CategoryName
        public String CategoryName
        {
            get { return Entity == null ? default(String) : Entity.CategoryName; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryNameChanging(ref value);
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                        OnCategoryNameChanged();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        //Codegen Ignore Comment for DueCount
        public Int32 DueCount
        {
            get { return Entity == null ? default(Int32) : Entity.DueCount; }
            set
            {
                if (Entity != null)
                {
                    OnDueCountChanging(ref value);
                    if (!Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                        OnDueCountChanged();
                    }
                    RaisePropertyChanged(() => DueCount);
                }
            }
        }
        //Codegen Ignore Comment for OverdueCount
        public Int32 OverdueCount
        {
            get { return Entity == null ? default(Int32) : Entity.OverdueCount; }
            set
            {
                if (Entity != null)
                {
                    OnOverdueCountChanging(ref value);
                    if (!Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                        OnOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => OverdueCount);
                }
            }
        }
        //Codegen Ignore Comment for NotPlannedCount
        public Int32 NotPlannedCount
        {
            get { return Entity == null ? default(Int32) : Entity.NotPlannedCount; }
            set
            {
                if (Entity != null)
                {
                    OnNotPlannedCountChanging(ref value);
                    if (!Equals(Entity.NotPlannedCount, value))
                    {
                        Entity.NotPlannedCount = value;
                        AddConditionalIsDirty();
                        OnNotPlannedCountChanged();
                    }
                    RaisePropertyChanged(() => NotPlannedCount);
                }
            }
        }
        //Codegen Ignore Comment for IsMappedToVesselSchedule
        public Boolean IsMappedToVesselSchedule
        {
            get { return Entity == null ? default(Boolean) : Entity.IsMappedToVesselSchedule; }
            set
            {
                if (Entity != null)
                {
                    OnIsMappedToVesselScheduleChanging(ref value);
                    if (!Equals(Entity.IsMappedToVesselSchedule, value))
                    {
                        Entity.IsMappedToVesselSchedule = value;
                        AddConditionalIsDirty();
                        OnIsMappedToVesselScheduleChanged();
                    }
                    RaisePropertyChanged(() => IsMappedToVesselSchedule);
                }
            }
        }
        //Codegen Ignore Comment for TotalCount
        public Int32 TotalCount
        {
            get { return Entity == null ? default(Int32) : Entity.TotalCount; }
            set
            {
                if (Entity != null)
                {
                    OnTotalCountChanging(ref value);
                    if (!Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();
                        OnTotalCountChanged();
                    }
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }
        //Codegen Ignore Comment for Value
        public Int32 Value
        {
            // Value and the properties after it are held in fields rather than the entity, so
            // changing them neither touches the entity nor calls AddConditionalIsDirty.
            get { return _value; }
            set
            {
                Set(() => Value, ref _value, value);
            }
        }
        Int32 _value;
        //Codegen Ignore Comment for ViewType
        public Int32 ViewType
        {
            // OnInitialised compares this with DrillCampaignTableViewType members cast to int when
            // it runs, so a later change does not rebuild the border color or tiles by itself.
            get { return _viewType; }
            set
            {
                Set(() => ViewType, ref _viewType, value);
            }
        }
        Int32 _viewType;
        //Codegen Ignore Comment for SelectedType
        public Int32 SelectedType
        {
            // Set by the filter commands to an int from DrillCampaignStackedBarSelectedType, on
            // the item passed to the command rather than necessarily this one.
            get { return _selectedType; }
            set
            {
                Set(() => SelectedType, ref _selectedType, value);
            }
        }
        Int32 _selectedType;
        //Codegen Ignore Comment for IsCategorySelected
        public Boolean IsCategorySelected
        {
            get { return _isCategorySelected; }
            set
            {
                Set(() => IsCategorySelected, ref _isCategorySelected, value);
            }
        }
        Boolean _isCategorySelected;
        //Codegen Ignore Comment for BorderColor
        public KPI BorderColor
        {
            // Chosen in OnInitialised: GrayScale for the "All" row and White otherwise, with the
            // Details view overriding it per category.
            get { return _borderColor; }
            set
            {
                Set(() => BorderColor, ref _borderColor, value);
            }
        }
        KPI _borderColor;
        //Codegen Ignore Comment for Paramters
        public Dictionary<string, object> Paramters
        {
            // Navigation parameters handed to the tiles built in OnInitialised; OnInitialised
            // fills it only while it is null, so an existing dictionary is kept as is.
            get { return _paramters; }
            set
            {
                Set(() => Paramters, ref _paramters, value);
            }
        }
        Dictionary<string, object> _paramters;
        //Codegen Ignore Comment for DrillAndCampaignLandingType
        public DrillAndCampaignLandingType DrillAndCampaignLandingType
        {
            get { return _drillAndCampaignLandingType; }
            set
            {
                Set(() => DrillAndCampaignLandingType, ref _drillAndCampaignLandingType, value);
            }
        }
        #endregion
        DrillAndCampaignLandingType _drillAndCampaignLandingType;

        #region Command
        //Codegen Ignore Comment for FilterListTotalCommand
        private RelayCommand<DrillCampaignStatisticsResponseViewModel> _filterListTotalCommand;

        public RelayCommand<DrillCampaignStatisticsResponseViewModel> FilterListTotalCommand
        {
            get
            {
                // Created on first access and then cached, so bindings get the same command
                // instance; Cleanup clears the field, and a later access creates a new one.
                return _filterListTotalCommand
                    ?? (_filterListTotalCommand = new RelayCommand<DrillCampaignStatisticsResponseViewModel>(FilterTotalDrillCampaignList));
            }
        }
        //Codegen Ignore Comment for FilterListDueCommand
        private RelayCommand<DrillCampaignStatisticsResponseViewModel> _filterListDueCommand;

        public RelayCommand<DrillCampaignStatisticsResponseViewModel> FilterListDueCommand
        {
            get
            {
                return _filterListDueCommand
                    ?? (_filterListDueCommand = new RelayCommand<DrillCampaignStatisticsResponseViewModel>(FilterDueDrillCampaignList));
            }
        }
        //Codegen Ignore Comment for FilterListOverdueCommand
        private RelayCommand<DrillCampaignStatisticsResponseViewModel> _filterListOverdueCommand;

        public RelayCommand<DrillCampaignStatisticsResponseViewModel> FilterListOverdueCommand
        {
            get
            {
                return _filterListOverdueCommand
                    ?? (_filterListOverdueCommand = new RelayCommand<DrillCampaignStatisticsResponseViewModel>(FilterOverdueDrillCampaignList));
            }
        }
        #endregion


        /// <summary>
        /// Wraps a new entity; when OnInitialised runs, ViewType is still 0 and the landing type is
        /// at its default, so the branches it takes follow from those defaults.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                        : base(new DrillCampaignStatisticsResponse(), context, true, isStartMarkingDirty)
        {

            OnCreated();

            OnInitialised();
        }


        /// <summary>
        /// The chained constructors run OnInitialised before this body, while ViewType is still 0;
        /// the view type stored here is seen by bindings, but OnInitialised is not run again.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(INavigationContext navigationContext, DrillCampaignStatisticsResponse entity, int viewType, Action<DrillCampaignStatisticsResponseViewModel> onCountChange)
          : this(entity, navigationContext)
        {
            OnCountChange = onCountChange;

            _viewType = viewType;
            RaisePropertyChanged(() => ViewType);
        }


        /// <summary>
        /// The view type and landing type are stored before OnCreated and OnInitialised because
        /// OnInitialised reads both to pick the border color and the tiles; moving these
        /// assignments after it would build from defaults.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(INavigationContext navigationContext, DrillCampaignStatisticsResponse entity, int viewType, DrillAndCampaignLandingType drillAndCampaignLandingType)
            : base(entity, navigationContext, false, true)
        {
            _viewType = viewType;
            RaisePropertyChanged(() => ViewType);

            DrillAndCampaignLandingType = drillAndCampaignLandingType;
            OnCreated();

            OnInitialised();
        }

        /// <summary>
        /// Assigns only BorderColor, Paramters and the LandingPageDetails slots and leaves the
        /// entity unchanged.
        /// </summary>
        private void OnInitialised()
        {
            // The aggregate "All" row gets GrayScale and every other row White; the Details branch
            // below can override this per category.
            if (CategoryId == "All")
            {
                BorderColor = KPI.GrayScale;
            }
            else
            {
                BorderColor = KPI.White;
            }
            // The ItemList view builds nothing beyond the border color, and a ViewType matching
            // none of the three members also stops here.
            if (ViewType == (int)DrillCampaignTableViewType.ItemList)
            {

            }
            else if (ViewType == (int)DrillCampaignTableViewType.Details)
            {
                if (Paramters == null)
                {
                    Paramters = new Dictionary<string, object>();
                    // IsVesselClickedKey is set to true in both places a dictionary is built here.
                    Paramters.Add("VesselId", VesselId);
                    Paramters.Add("VesselName", VesselName);
                    Paramters.Add("IsVesselClickedKey", true);
                }
                // Category keys come from EnumsHelper.GetKeyValue on each DrillCampaignCategory
                // member and are compared as strings; a CategoryId matching none of the four keeps
                // the color chosen above.
                if (CategoryId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DrillCampaignCategory>(DrillCampaignCategory.Operational))
                {
                    BorderColor = KPI.GrayScale;
                }
                else if (CategoryId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DrillCampaignCategory>(DrillCampaignCategory.Other))
                {
                    BorderColor = KPI.Pink;
                }
                else if (CategoryId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DrillCampaignCategory>(DrillCampaignCategory.Inspection))
                {
                    BorderColor = KPI.Yellow;
                }
                else if (CategoryId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DrillCampaignCategory>(DrillCampaignCategory.Training))
                {
                    BorderColor = KPI.Blue;
                }
                // One tile is built, carrying the count that matches the landing type; for
                // example, OverdueType with an OverdueCount of 3 gives ValueData 3. Any other
                // landing type leaves SelectedCountDetail unset.
                if (DrillAndCampaignLandingType == DrillAndCampaignLandingType.NotPlannedType)
                {
                    // Id, Description and ParametersData identify the category row, and
                    // CommandData routes activation through ActionMethod to ActionCommandMethod.
                    SelectedCountDetail = new LandingPageDetails()
                    {
                        ValueData = NotPlannedCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }
                else if (DrillAndCampaignLandingType == DrillAndCampaignLandingType.DueType)
                {
                    SelectedCountDetail = new LandingPageDetails()
                    {
                        ValueData = DueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }
                else if (DrillAndCampaignLandingType == DrillAndCampaignLandingType.OverdueType)
                {
                    SelectedCountDetail = new LandingPageDetails()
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
            else if (ViewType == (int)DrillCampaignTableViewType.Vessel)
            {
                // The Vessel view builds its two tiles inside this null check, so they are not
                // built if Paramters was already set; each tile takes a fixed landing type rather
                // than the DrillAndCampaignLandingType property.
                if (Paramters == null)
                {
                    Paramters = new Dictionary<string, object>();
                    Paramters.Add("VesselId", VesselId);
                    Paramters.Add("VesselName", VesselName);
                    Paramters.Add("IsVesselClickedKey", true);
                    // The due and overdue tiles receive the same Paramters and differ only in
                    // count and type; for example, DueCount 2 and OverdueCount 5 give ValueData 2
                    // and 5.
                    DueCountDetail = new LandingPageDetails()
                    {
                        ValueData = DueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType.DueType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                    OverDueCountDetail = new LandingPageDetails()
                    {
                        ValueData = OverdueCount,
                        Id = CategoryId,
                        CommandData = ActionMethod,
                        Type = DrillAndCampaignLandingType.OverdueType,
                        Description = CategoryName,
                        ParametersData = Paramters
                    };
                }

            }
        }

        /// <summary>
        /// Marks the clicked item, which may be a different instance from this one, as the Total
        /// selection, then reports it through this instance's callback.
        /// </summary>
        void FilterTotalDrillCampaignList(DrillCampaignStatisticsResponseViewModel selectedItem)
        {
            selectedItem.SelectedType = EnumsHelper.GetIntValue<DrillCampaignStackedBarSelectedType>(DrillCampaignStackedBarSelectedType.Total);
            if (OnCountChange != null)
            {
                OnCountChange(selectedItem);
            }
        }


        /// <summary>
        /// Same as the Total filter but for Due; SelectedType is set before OnCountChange runs, so
        /// the callback already sees the new selection.
        /// </summary>
        void FilterDueDrillCampaignList(DrillCampaignStatisticsResponseViewModel selectedItem)
        {
            selectedItem.SelectedType = EnumsHelper.GetIntValue<DrillCampaignStackedBarSelectedType>(DrillCampaignStackedBarSelectedType.Due);

            if (OnCountChange != null)
            {
                OnCountChange(selectedItem);
            }
        }

        /// <summary>
        /// Overdue counterpart; the callback receives the item itself and reads the selection from
        /// its SelectedType.
        /// </summary>
        void FilterOverdueDrillCampaignList(DrillCampaignStatisticsResponseViewModel selectedItem)
        {
            selectedItem.SelectedType = EnumsHelper.GetIntValue<DrillCampaignStackedBarSelectedType>(DrillCampaignStackedBarSelectedType.Overdue);

            if (OnCountChange != null)
            {
                OnCountChange(selectedItem);
            }
        }

        /// <summary>
        /// Target of every tile's CommandData; it forwards to ActionCommandMethod when one is set
        /// and otherwise does nothing, so tiles built before a handler is attached stay callable.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        /// <summary>
        /// Clearing the command fields means a later access to a command property creates a fresh
        /// one; Paramters is emptied before being dropped, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _filterListTotalCommand = null;
            _filterListDueCommand = null;
            _filterListOverdueCommand = null;
            OnCountChange = null;
            ActionCommandMethod = null;
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hooks called by the entity-backed setters; each Changing hook takes the value by ref and
        /// may adjust it, and any hook left unimplemented is dropped together with its calls.
        /// </summary>
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref String value);
        partial void OnVesselNameChanged();
        partial void OnCategoryIdChanging(ref String value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryNameChanging(ref String value);
        partial void OnCategoryNameChanged();
        partial void OnDueCountChanging(ref Int32 value);
        partial void OnDueCountChanged();
        partial void OnOverdueCountChanging(ref Int32 value);
        partial void OnOverdueCountChanged();
        partial void OnNotPlannedCountChanging(ref Int32 value);
        partial void OnNotPlannedCountChanged();
        partial void OnIsMappedToVesselScheduleChanging(ref Boolean value);
        partial void OnIsMappedToVesselScheduleChanged();
        partial void OnTotalCountChanging(ref Int32 value);
        partial void OnTotalCountChanged();

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(DrillCampaignStatisticsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and runs OnInitialised at once without calling OnCreated
        /// itself; ViewType and the landing type are still at their defaults at that point.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(DrillCampaignStatisticsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the constructor that wraps a new entity, with isStartMarkingDirty true.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A statistics item over a new entity, for a chart's selection marker.
        /// </summary>
        public DrillCampaignStatisticsResponseViewModel()
        {
        }

        private LandingPageDetails _selectedCountDetail;

        /// <summary>
        /// The single tile for the Details view, chosen from the landing type in OnInitialised.
        /// </summary>
        public LandingPageDetails SelectedCountDetail
        {
            get { return _selectedCountDetail; }
            set
            {
                _selectedCountDetail = value;
                RaisePropertyChanged(() => SelectedCountDetail);
            }
        }

        private LandingPageDetails _dueCountDetail;

        /// <summary>
        /// The due tile for the Vessel view, paired with OverDueCountDetail.
        /// </summary>
        public LandingPageDetails DueCountDetail
        {
            get { return _dueCountDetail; }
            set
            {
                _dueCountDetail = value;
                RaisePropertyChanged(() => DueCountDetail);
            }
        }

        private LandingPageDetails _overDueCountDetail;

        public LandingPageDetails OverDueCountDetail
        {
            get { return _overDueCountDetail; }
            set
            {
                _overDueCountDetail = value;
                RaisePropertyChanged(() => OverDueCountDetail);
            }
        }
    }
}

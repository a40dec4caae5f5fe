/*
 * Wraps one Sentinel vessel model child-value response entity for binding, exposes its fields as
 * change-notifying properties, and loads its factor and override details from the Sentinel API on
 * request. Each entity-backed setter runs a Changing hook, stores only a differing value, marks
 * the wrapper dirty and runs a Changed hook; it raises PropertyChanged whenever an entity is
 * present. Every constructor runs OnInitialised, which turns the four colour strings into KPI
 * indicators, builds the navigation view model from the navigation fields and sets the model-type
 * flags. None of these are recomputed when their source properties change later. The three async
 * fetch methods share the busy counter and the current cancellation token, each sets its Has flag
 * afterwards, and Cleanup drops the navigation and the loaded lists before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Module.ViewModel.CommonModuleNavigation;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelVesselModelChildValueDetailResponseViewModel : BaseEntityWrapper<SentinelVesselModelChildValueDetailResponse>
    {
        /// <summary>
        /// Vessel id given to the constructor that takes one. The fetch methods use it only when
        /// VesselId reads null, which also happens whenever Entity is null.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Backing fields for the four KPI indicators, which OnInitialised fills from the matching
        /// colour strings. The first has no public setter, so only GetModuleCombinedValueColorKPI
        /// ever changes it.
        /// </summary>
        private KPI _moduleCombinedValueColorKPI;
        private KPI _modelCurrentValueKPI;
        private KPI _modelLaggingValueKPI;
        private KPI _modelOverrideDimensionKPI;

        /// <summary>
        /// Built by SetModuleNavigation from the navigation fields, then cleaned up and set to null
        /// in Cleanup.
        /// </summary>
        private ModuleNavigationViewModel _moduleNavigation;

        /// <summary>
        /// Set once from ModelTypeValue in OnInitialised. Both stay false when ModelTypeValue is
        /// null or is neither 1 nor 2.
        /// </summary>
        private bool _isMachineLearningModel;
        private bool _isExpertModel;

        #region View Model Properties

        /// <summary>
        /// Vessel id used in every request built below. When this reads null, because the entity or
        /// its id is null, the requests fall back to _vesselId.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            // Pattern shared by every entity-backed setter. With no entity the assignment is
            // dropped silently. Otherwise the Changing hook may rewrite the value by ref before
            // the comparison, and only a value that differs by Object.Equals is stored, marks the
            // wrapper dirty and fires the Changed hook. PropertyChanged is raised even for an
            // equal value, so bindings hear about every assignment.
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality test, so a hook that rewrites the value to the
                    // stored one turns the assignment into a no-op apart from the notification.
                    OnVesselIdChanging(ref value);
                    if (!Object.Equals((Entity.VesselId), (value)))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        /// <summary>
        /// Sent as ModelParentId in both factor requests and as CategoryId in the override request,
        /// so all three fetches are keyed by it.
        /// </summary>
        public string ModelDimensionId
        {
            get
            {
                return Entity?.ModelDimensionId;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelDimensionIdChanging(ref value);
                    if (!Object.Equals((Entity.ModelDimensionId), (value)))
                    {
                        Entity.ModelDimensionId = value;
                        AddConditionalIsDirty();
                        OnModelDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionId);
                }
            }
        }


        public string ModelDimensionName
        {
            get
            {
                return Entity?.ModelDimensionName;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelDimensionNameChanging(ref value);
                    if (!Object.Equals((Entity.ModelDimensionName), (value)))
                    {
                        Entity.ModelDimensionName = value;
                        AddConditionalIsDirty();
                        OnModelDimensionNameChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionName);
                }
            }
        }


        /// <summary>
        /// Nullable, so a missing entity reads as null rather than zero.
        /// </summary>
        public decimal? ModelCombinedValue
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ModelCombinedValue;
            }
            // Object.Equals uses decimal equality here: storing 1.00 over 1.0 counts as no change,
            // while storing 0 over null counts as a change and marks the wrapper dirty.
            set
            {
                if (Entity != null)
                {
                    OnModelCombinedValueChanging(ref value);
                    if (!Object.Equals((Entity.ModelCombinedValue), (value)))
                    {
                        Entity.ModelCombinedValue = value;
                        AddConditionalIsDirty();
                        OnModelCombinedValueChanged();
                    }
                    RaisePropertyChanged(() => ModelCombinedValue);
                }
            }
        }


        /// <summary>
        /// Read once, by GetModuleCombinedValueColorKPI during OnInitialised; setting it afterwards
        /// leaves ModuleCombinedValueColorKPI as it was.
        /// </summary>
        public string ModelCombinedValueColor
        {
            get
            {
                return Entity?.ModelCombinedValueColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelCombinedValueColorChanging(ref value);
                    if (!Object.Equals((Entity.ModelCombinedValueColor), (value)))
                    {
                        Entity.ModelCombinedValueColor = value;
                        AddConditionalIsDirty();
                        OnModelCombinedValueColorChanged();
                    }
                    RaisePropertyChanged(() => ModelCombinedValueColor);
                }
            }
        }


        /// <summary>
        /// Same nullable handling as ModelCombinedValue: with no entity the getter yields null and
        /// the setter does nothing.
        /// </summary>
        public decimal? ModelCurrentValue
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ModelCurrentValue;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelCurrentValueChanging(ref value);
                    if (!Object.Equals((Entity.ModelCurrentValue), (value)))
                    {
                        Entity.ModelCurrentValue = value;
                        AddConditionalIsDirty();
                        OnModelCurrentValueChanged();
                    }
                    RaisePropertyChanged(() => ModelCurrentValue);
                }
            }
        }


        /// <summary>
        /// Read once, by GetModelCurrentValueKPI during OnInitialised; a later change does not
        /// update ModelCurrentValueKPI.
        /// </summary>
        public string ModelCurrentValueColor
        {
            get
            {
                return Entity?.ModelCurrentValueColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelCurrentValueColorChanging(ref value);
                    if (!Object.Equals((Entity.ModelCurrentValueColor), (value)))
                    {
                        Entity.ModelCurrentValueColor = value;
                        AddConditionalIsDirty();
                        OnModelCurrentValueColorChanged();
                    }
                    RaisePropertyChanged(() => ModelCurrentValueColor);
                }
            }
        }

        /// <summary>
        /// Nullable like the other values, so a missing lagging value and a missing entity both
        /// read as null.
        /// </summary>
        public decimal? ModelLaggingValue
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ModelLaggingValue;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelLaggingValueChanging(ref value);
                    if (!Object.Equals((Entity.ModelLaggingValue), (value)))
                    {
                        Entity.ModelLaggingValue = value;
                        AddConditionalIsDirty();
                        OnModelLaggingValueChanged();
                    }
                    RaisePropertyChanged(() => ModelLaggingValue);
                }
            }
        }


        /// <summary>
        /// Read once, by GetModelLaggingValueKPI during OnInitialised; a later change does not
        /// update ModelLaggingValueKPI.
        /// </summary>
        public string ModelLaggingValueColor
        {
            get
            {
                return Entity?.ModelLaggingValueColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelLaggingValueColorChanging(ref value);
                    if (!Object.Equals((Entity.ModelLaggingValueColor), (value)))
                    {
                        Entity.ModelLaggingValueColor = value;
                        AddConditionalIsDirty();
                        OnModelLaggingValueColorChanged();
                    }
                    RaisePropertyChanged(() => ModelLaggingValueColor);
                }
            }
        }


        /// <summary>
        /// Stored and compared as a plain string; the override request below uses ModelDimensionId,
        /// not this id.
        /// </summary>
        public string ModelOverrideDimensionId
        {
            get
            {
                return Entity?.ModelOverrideDimensionId;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelOverrideDimensionIdChanging(ref value);
                    if (!Object.Equals((Entity.ModelOverrideDimensionId), (value)))
                    {
                        Entity.ModelOverrideDimensionId = value;
                        AddConditionalIsDirty();
                        OnModelOverrideDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => ModelOverrideDimensionId);
                }
            }
        }


        public string ModelOverrideDimensionDescription
        {
            get
            {
                return Entity?.ModelOverrideDimensionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelOverrideDimensionDescriptionChanging(ref value);
                    if (!Object.Equals((Entity.ModelOverrideDimensionDescription), (value)))
                    {
                        Entity.ModelOverrideDimensionDescription = value;
                        AddConditionalIsDirty();
                        OnModelOverrideDimensionDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ModelOverrideDimensionDescription);
                }
            }
        }


        /// <summary>
        /// Nullable, so a missing override value reads as null rather than zero.
        /// </summary>
        public decimal? ModelOverrideDimensionValue
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ModelOverrideDimensionValue;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelOverrideDimensionValueChanging(ref value);
                    if (!Object.Equals((Entity.ModelOverrideDimensionValue), (value)))
                    {
                        Entity.ModelOverrideDimensionValue = value;
                        AddConditionalIsDirty();
                        OnModelOverrideDimensionValueChanged();
                    }
                    RaisePropertyChanged(() => ModelOverrideDimensionValue);
                }
            }
        }


        /// <summary>
        /// Read once, by GetModelOverrideDimensionKPI during OnInitialised; a later change does not
        /// update ModelOverrideDimensionKPI.
        /// </summary>
        public string ModelOverrideDimensionValueColor
        {
            get
            {
                return Entity?.ModelOverrideDimensionValueColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelOverrideDimensionValueColorChanging(ref value);
                    if (!Object.Equals((Entity.ModelOverrideDimensionValueColor), (value)))
                    {
                        Entity.ModelOverrideDimensionValueColor = value;
                        AddConditionalIsDirty();
                        OnModelOverrideDimensionValueColorChanged();
                    }
                    RaisePropertyChanged(() => ModelOverrideDimensionValueColor);
                }
            }
        }


        /// <summary>
        /// Copied to ModuleNavigation.CommandButtonText once, in SetModuleNavigation; later changes
        /// here do not reach the navigation view model.
        /// </summary>
        public string NavigationLinkName
        {
            get
            {
                return Entity?.NavigationLinkName;
            }
            set
            {
                if (Entity != null)
                {
                    OnNavigationLinkNameChanging(ref value);
                    if (!Object.Equals((Entity.NavigationLinkName), (value)))
                    {
                        Entity.NavigationLinkName = value;
                        AddConditionalIsDirty();
                        OnNavigationLinkNameChanged();
                    }
                    RaisePropertyChanged(() => NavigationLinkName);
                }
            }
        }


        /// <summary>
        /// Copied to ModuleNavigation.WPFModuleName once, in SetModuleNavigation, so a later change
        /// has no effect on navigation.
        /// </summary>
        public string ModuleName
        {
            get
            {
                return Entity?.ModuleName;
            }
            set
            {
                if (Entity != null)
                {
                    OnModuleNameChanging(ref value);
                    if (!Object.Equals((Entity.ModuleName), (value)))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                        OnModuleNameChanged();
                    }
                    RaisePropertyChanged(() => ModuleName);
                }
            }
        }


        /// <summary>
        /// Copied to ModuleNavigation.WPFViewName once, in SetModuleNavigation, so a later change
        /// has no effect on navigation.
        /// </summary>
        public string ViewName
        {
            get
            {
                return Entity?.ViewName;
            }
            set
            {
                if (Entity != null)
                {
                    OnViewNameChanging(ref value);
                    if (!Object.Equals((Entity.ViewName), (value)))
                    {
                        Entity.ViewName = value;
                        AddConditionalIsDirty();
                        OnViewNameChanged();
                    }
                    RaisePropertyChanged(() => ViewName);
                }
            }
        }


        /// <summary>
        /// Copied to ModuleNavigation.NavigationType once, in SetModuleNavigation, so a later
        /// change has no effect on navigation.
        /// </summary>
        public string NavigationType
        {
            get
            {
                return Entity?.NavigationType;
            }
            set
            {
                if (Entity != null)
                {
                    OnNavigationTypeChanging(ref value);
                    if (!Object.Equals((Entity.NavigationType), (value)))
                    {
                        Entity.NavigationType = value;
                        AddConditionalIsDirty();
                        OnNavigationTypeChanged();
                    }
                    RaisePropertyChanged(() => NavigationType);
                }
            }
        }


        /// <summary>
        /// Passed to the ModuleNavigationViewModel constructor once, in SetModuleNavigation;
        /// changing it afterwards does not rebuild the navigation.
        /// </summary>
        public string NavigationFilter
        {
            get
            {
                return Entity?.NavigationFilter;
            }
            set
            {
                if (Entity != null)
                {
                    OnNavigationFilterChanging(ref value);
                    if (!Object.Equals((Entity.NavigationFilter), (value)))
                    {
                        Entity.NavigationFilter = value;
                        AddConditionalIsDirty();
                        OnNavigationFilterChanged();
                    }
                    RaisePropertyChanged(() => NavigationFilter);
                }
            }
        }


        public string AdditionalInfo
        {
            get
            {
                return Entity?.AdditionalInfo;
            }
            set
            {
                if (Entity != null)
                {
                    OnAdditionalInfoChanging(ref value);
                    if (!Object.Equals((Entity.AdditionalInfo), (value)))
                    {
                        Entity.AdditionalInfo = value;
                        AddConditionalIsDirty();
                        OnAdditionalInfoChanged();
                    }
                    RaisePropertyChanged(() => AdditionalInfo);
                }
            }
        }


        public int? SortOrder
        {
            get
            {
                return Entity == null ? default(int?) : Entity.SortOrder;
            }
            set
            {
                if (Entity != null)
                {
                    OnSortOrderChanging(ref value);
                    if (!Object.Equals((Entity.SortOrder), (value)))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                        OnSortOrderChanged();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }


        public string ModelType
        {
            get
            {
                return Entity?.ModelType;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelTypeChanging(ref value);
                    if (!Object.Equals((Entity.ModelType), (value)))
                    {
                        Entity.ModelType = value;
                        AddConditionalIsDirty();
                        OnModelTypeChanged();
                    }
                    RaisePropertyChanged(() => ModelType);
                }
            }
        }


        /// <summary>
        /// Only 1 and 2 mean anything here: OnInitialised sets IsMachineLearningModel for 1 and
        /// IsExpertModel for 2. A later change does not update those flags.
        /// </summary>
        public int? ModelTypeValue
        {
            get
            {
                return Entity == null ? default(int?) : Entity.ModelTypeValue;
            }
            set
            {
                if (Entity != null)
                {
                    OnModelTypeValueChanging(ref value);
                    if (!Object.Equals((Entity.ModelTypeValue), (value)))
                    {
                        Entity.ModelTypeValue = value;
                        AddConditionalIsDirty();
                        OnModelTypeValueChanged();
                    }
                    RaisePropertyChanged(() => ModelTypeValue);
                }
            }
        }

        /// <summary>
        /// Read-only, unlike the other three KPI properties, which also accept outside assignment
        /// through Set.
        /// </summary>
        public KPI ModuleCombinedValueColorKPI
        {
            get
            {
                return this._moduleCombinedValueColorKPI;
            }
        }

        public KPI ModelCurrentValueKPI
        {
            get { return this._modelCurrentValueKPI; }
            set { Set(() => ModelCurrentValueKPI, ref this._modelCurrentValueKPI, value); }
        }

        public KPI ModelLaggingValueKPI
        {
            get { return this._modelLaggingValueKPI; }
            set { Set(() => ModelLaggingValueKPI, ref this._modelLaggingValueKPI, value); }
        }

        public KPI ModelOverrideDimensionKPI
        {
            get { return this._modelOverrideDimensionKPI; }
            set { Set(() => ModelOverrideDimensionKPI, ref this._modelOverrideDimensionKPI, value); }
        }

        public ModuleNavigationViewModel ModuleNavigation
        {
            get { return this._moduleNavigation; }
            set { Set(() => this.ModuleNavigation, ref this._moduleNavigation, value); }
        }

        /// <summary>
        /// No setter: OnInitialised writes the backing field and raises the change itself, as it
        /// does for IsExpertModel.
        /// </summary>
        public bool IsMachineLearningModel
        {
            get { return _isMachineLearningModel; }
        }

        public bool IsExpertModel
        {
            get { return _isExpertModel; }
        }

        /// <summary>
        /// Factors whose ActionableFactor flag is true, filled by
        /// GetSentinelVesselMachineModelFactorDetails. StaticFactors holds the rest of the same
        /// response.
        /// </summary>
        private List<SentinelVesselModelFactorDetailResponseViewModel> _actionableFactors;
        public List<SentinelVesselModelFactorDetailResponseViewModel> ActionableFactors
        {
            get { return _actionableFactors; }
            set { Set(() => ActionableFactors, ref _actionableFactors, value); }
        }

        private List<SentinelVesselModelFactorDetailResponseViewModel> _staticFactors;
        public List<SentinelVesselModelFactorDetailResponseViewModel> StaticFactors
        {
            get { return _staticFactors; }
            set { Set(() => StaticFactors, ref _staticFactors, value); }
        }

        /// <summary>
        /// The Has flags are computed after each fetch, not on each read, so replacing
        /// ActionableFactors or StaticFactors through their setters leaves these flags stale.
        /// </summary>
        private bool _hasActionableFactors;
        public bool HasActionableFactors
        {
            get { return _hasActionableFactors; }
        }

        private bool _hasStaticFactors;
        public bool HasStaticFactors
        {
            get { return _hasStaticFactors; }
        }

        /// <summary>
        /// Filled by GetSentinelVesselExpertModelFactorDetails with the whole response, not split
        /// by any flag.
        /// </summary>
        private List<SentinelVesselModelExpertTypeFactorDetailResponseViewModel> _expertModelFactors;
        public List<SentinelVesselModelExpertTypeFactorDetailResponseViewModel> ExpertModelFactors
        {
            get { return _expertModelFactors; }
            set { Set(() => ExpertModelFactors, ref _expertModelFactors, value); }
        }

        private bool _hasExpertModelFactors;
        public bool HasExpertModelFactors
        {
            get { return _hasExpertModelFactors; }
        }

        /// <summary>
        /// Holds the API result as returned, so unlike the factor lists it can be null after a
        /// fetch.
        /// </summary>
        private List<SentinelCategoryOverrideDetailResponse> _overrideScoreList;
        public List<SentinelCategoryOverrideDetailResponse> OverrideScoreList
        {
            get { return _overrideScoreList; }
            set { Set(() => OverrideScoreList, ref _overrideScoreList, value); }
        }

        /// <summary>
        /// Unlike the other Has flags this one has a setter, yet GetSentinelCategoryOverrideDetails
        /// writes the field and raises the change directly.
        /// </summary>
        private bool _hasOverrideList;
        public bool HasOverrideList
        {
            get { return _hasOverrideList; }
            set { Set(() => this.HasOverrideList, ref this._hasOverrideList, value); }
        }

        #endregion View Model Properties

        #region Constructor, OnInitialise
        /// <summary>
        /// Wraps a fresh, empty entity. Unlike the entity-taking constructors, it passes true as
        /// the base's third argument and runs OnCreated before OnInitialised.
        /// </summary>
        public SentinelVesselModelChildValueDetailResponseViewModel(Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new SentinelVesselModelChildValueDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Takes a snapshot of the entity as it stands at construction: KPIs and navigation are
        /// built from the current field values and are not refreshed by the property setters.
        /// </summary>
        private void OnInitialised()
        {
            this.GetModuleCombinedValueColorKPI();
            this.GetModelCurrentValueKPI();
            this.GetModelLaggingValueKPI();
            this.GetModelOverrideDimensionKPI();
            this.SetModuleNavigation();

            // With ModelTypeValue null the flags keep their earlier values, which are false for a
            // new instance.
            if (ModelTypeValue != null)
            {
                // Example: ModelTypeValue 1 gives IsMachineLearningModel true and IsExpertModel
                // false, 2 gives the reverse, and 3 gives both false.
                _isMachineLearningModel = ModelTypeValue == 1;
                RaisePropertyChanged(() => IsMachineLearningModel);

                _isExpertModel = ModelTypeValue == 2;
                RaisePropertyChanged(() => IsExpertModel);
            }
        }

        #endregion //Constructor, OnInitialise

        #region KPI

        /// <summary>
        /// Maps the colour key to an indicator: blank or whitespace gives NA, the PoorHigh key
        /// gives RedOff, the Poor key RedOn, the Good key Green, and anything else NA. The match
        /// uses string ==, which is ordinal and case-sensitive, so a key that differs only in case
        /// or surrounding spaces falls through to NA. For example, a colour equal to the Poor key
        /// yields RedOn.
        /// </summary>
        private void GetModuleCombinedValueColorKPI()
        {
            if (string.IsNullOrWhiteSpace(ModelCombinedValueColor))
            {
                this._moduleCombinedValueColorKPI = KPI.NA;
            }
            else
            {
                if (ModelCombinedValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.PoorHigh))
                {
                    this._moduleCombinedValueColorKPI = KPI.RedOff;
                }
                else if (ModelCombinedValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Poor))
                {
                    this._moduleCombinedValueColorKPI = KPI.RedOn;
                }
                else if (ModelCombinedValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Good))
                {
                    this._moduleCombinedValueColorKPI = KPI.Green;
                }
                else
                {
                    this._moduleCombinedValueColorKPI = KPI.NA;
                }
            }
            // Raised by hand because the property has no setter that could raise it.
            RaisePropertyChanged(() => ModuleCombinedValueColorKPI);
        }

        /// <summary>
        /// Same mapping as the combined KPI, applied to ModelCurrentValueColor. The field is
        /// written directly, bypassing Set, so only the explicit raise at the end notifies
        /// bindings.
        /// </summary>
        private void GetModelCurrentValueKPI()
        {
            if (string.IsNullOrWhiteSpace(ModelCurrentValueColor))
            {
                this._modelCurrentValueKPI = KPI.NA;
            }
            else
            {
                if (ModelCurrentValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.PoorHigh))
                {
                    this._modelCurrentValueKPI = KPI.RedOff;
                }
                else if (ModelCurrentValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Poor))
                {
                    this._modelCurrentValueKPI = KPI.RedOn;
                }
                else if (ModelCurrentValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Good))
                {
                    this._modelCurrentValueKPI = KPI.Green;
                }
                else
                {
                    this._modelCurrentValueKPI = KPI.NA;
                }
            }
            RaisePropertyChanged(() => ModelCurrentValueKPI);
        }

        /// <summary>
        /// Same mapping applied to ModelLaggingValueColor, with the same direct field write and
        /// explicit raise.
        /// </summary>
        private void GetModelLaggingValueKPI()
        {
            if (string.IsNullOrWhiteSpace(ModelLaggingValueColor))
            {
                this._modelLaggingValueKPI = KPI.NA;
            }
            else
            {
                if (ModelLaggingValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.PoorHigh))
                {
                    this._modelLaggingValueKPI = KPI.RedOff;
                }
                else if (ModelLaggingValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Poor))
                {
                    this._modelLaggingValueKPI = KPI.RedOn;
                }
                else if (ModelLaggingValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Good))
                {
                    this._modelLaggingValueKPI = KPI.Green;
                }
                else
                {
                    this._modelLaggingValueKPI = KPI.NA;
                }
            }
            RaisePropertyChanged(() => ModelLaggingValueKPI);
        }

        /// <summary>
        /// Same mapping applied to ModelOverrideDimensionValueColor, with the same direct field
        /// write and explicit raise.
        /// </summary>
        private void GetModelOverrideDimensionKPI()
        {
            if (string.IsNullOrWhiteSpace(ModelOverrideDimensionValueColor))
            {
                this._modelOverrideDimensionKPI = KPI.NA;
            }
            else
            {
                if (ModelOverrideDimensionValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.PoorHigh))
                {
                    this._modelOverrideDimensionKPI = KPI.RedOff;
                }
                else if (ModelOverrideDimensionValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Poor))
                {
                    this._modelOverrideDimensionKPI = KPI.RedOn;
                }
                else if (ModelOverrideDimensionValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Good))
                {
                    this._modelOverrideDimensionKPI = KPI.Green;
                }
                else
                {
                    this._modelOverrideDimensionKPI = KPI.NA;
                }
            }
            RaisePropertyChanged(() => ModelOverrideDimensionKPI);
        }

        /// <summary>
        /// Resolves NavigationService from the global service locator, so it must be registered
        /// before any instance is constructed, since every constructor reaches here through
        /// OnInitialised. NavigationFilter goes to the constructor and the other three navigation
        /// fields are copied onto the new view model.
        /// </summary>
        private void SetModuleNavigation()
        {
            var _serviceNavigation = ServiceLocator.Current.GetInstance<NavigationService>();
            this.ModuleNavigation = new ModuleNavigationViewModel(_serviceNavigation, NavigationFilter);
            if(this.ModuleNavigation != null)
            {
                this.ModuleNavigation.WPFModuleName = ModuleName;
                this.ModuleNavigation.WPFViewName = ViewName;
                this.ModuleNavigation.NavigationType = NavigationType;
                this.ModuleNavigation.CommandButtonText = NavigationLinkName;
            }
        }

        #endregion //KPI

        #region Service methods

        /// <summary>
        /// Loads the factors of this model dimension and splits them by ActionableFactor. The busy
        /// counter rises before the call and drops in finally, so it balances even when the call
        /// throws. Cancellation is swallowed and leaves response null, which yields two empty
        /// lists. Any other exception propagates after RemoveIsBusy and leaves the lists and flags
        /// untouched.
        /// </summary>
        public async Task GetSentinelVesselMachineModelFactorDetails()
        {
            this.AddIsBusy();

            //Create a new CancellationToken, disposing an existing one if needed.
            this.ReleaseCurrentCancelationToken();
            // All three fetch methods share this one current-token slot, so starting any of them
            // releases the token held by a call still in flight.
            CancellationToken token = this.CreateCurrentCancelationToken();

            List<SentinelVesselModelFactorDetailResponse> response = null;
            // An id on the entity wins; the constructor-supplied _vesselId is used only when the
            // entity has none.
            var request = new SentinelVesselModelChildValueDetailRequest()
            {
                VesselId = VesselId ?? this._vesselId,
                ModelParentId = this.ModelDimensionId
            };

            try
            {
                response = await VMService.DataService.SSSentinelAPI.GetSentinelVesselModelFactorDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Example: three factors flagged true, false, true give two ActionableFactors and one
            // StaticFactor, in response order, each wrapped with this row's navigation context.
            if (response != null)
            {
                this.ActionableFactors = new List<SentinelVesselModelFactorDetailResponseViewModel>(response.Where(x => x.ActionableFactor).Select(y => new SentinelVesselModelFactorDetailResponseViewModel(y, base.NavigationContext)));
                this.StaticFactors = new List<SentinelVesselModelFactorDetailResponseViewModel>(response.Where(x => !x.ActionableFactor).Select(y => new SentinelVesselModelFactorDetailResponseViewModel(y, base.NavigationContext)));
            }
            else
            {
                this.ActionableFactors = new List<SentinelVesselModelFactorDetailResponseViewModel>();
                this.StaticFactors = new List<SentinelVesselModelFactorDetailResponseViewModel>();
            }

            // An empty response and a cancelled call both reach here with empty lists, so both
            // flags end false.
            this._hasActionableFactors = this.ActionableFactors != null && this.ActionableFactors.Any();
            this.RaisePropertyChanged(() => this.HasActionableFactors);
            this._hasStaticFactors = this.StaticFactors != null && this.StaticFactors.Any();
            this.RaisePropertyChanged(() => this.HasStaticFactors);
        }

        /// <summary>
        /// Same busy, token and cancellation handling as the machine-model fetch, but the whole
        /// response goes into ExpertModelFactors unsplit; a null result or cancellation gives an
        /// empty list and HasExpertModelFactors false.
        /// </summary>
        public async Task GetSentinelVesselExpertModelFactorDetails()
        {
            this.AddIsBusy();

            //Create a new CancellationToken, disposing an existing one if needed.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            List<SentinelVesselModelExpertTypeFactorDetailResponse> response = null;
            var request = new SentinelVesselModelChildValueDetailRequest()
            {
                VesselId = VesselId ?? this._vesselId,
                ModelParentId = this.ModelDimensionId
            };

            try
            {
                response = await VMService.DataService.SSSentinelAPI.GetSentinelVesselModelExpertTypeFactorDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null)
            {
                this.ExpertModelFactors = new List<SentinelVesselModelExpertTypeFactorDetailResponseViewModel>(
                    response.Select(y => new SentinelVesselModelExpertTypeFactorDetailResponseViewModel(y, base.NavigationContext)));
                
            }
            else
            {
                this.ExpertModelFactors = new List<SentinelVesselModelExpertTypeFactorDetailResponseViewModel>();
            }

            this._hasExpertModelFactors = this.ExpertModelFactors != null && this.ExpertModelFactors.Any();
            this.RaisePropertyChanged(() => this.HasExpertModelFactors);
        }

        /// <summary>
        /// Fetches override scores with ModelDimensionId as CategoryId. The result is assigned
        /// inside the try, so on cancellation the previous list stays in place and HasOverrideList
        /// is recomputed from it. A null result is stored as null and gives false.
        /// </summary>
        public async Task GetSentinelCategoryOverrideDetails()
        {
            this.AddIsBusy();

            //Create a new CancellationToken, disposing an existing one if needed.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            var request = new SentinelCategoryOverrideDetailRequest()
            {
                VesselId = VesselId ?? this._vesselId,
                CategoryId = this.ModelDimensionId
            };

            try
            {
                this.OverrideScoreList = await VMService.DataService.SSSentinelAPI.GetSentinelCategoryOverrideDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            this._hasOverrideList = this.OverrideScoreList != null && this.OverrideScoreList.Any();
            this.RaisePropertyChanged(() => this.HasOverrideList);
        }

        #endregion //Service methods

        #region Cleanup

        /// <summary>
        /// Cleans the navigation view model, then empties and drops each list before the base
        /// cleanup. The lists are cleared in place, so any other holder of the same list instance,
        /// such as a binding, sees it empty. The Has flags keep their values, and no change is
        /// raised for the dropped fields.
        /// </summary>
        public override void Cleanup()
        {
            if (this._moduleNavigation != null)
            {
                // Cleaned before the field is nulled; afterwards the ModuleNavigation property
                // reads null.
                this._moduleNavigation.Cleanup();
                this._moduleNavigation = null;
            }

            if (this._actionableFactors != null)
            {
                this._actionableFactors.Clear();
                this._actionableFactors = null;
            }
            if (this._staticFactors != null)
            {
                this._staticFactors.Clear();
                this._staticFactors = null;
            }
            if (this._expertModelFactors != null)
            {
                this._expertModelFactors.Clear();
                this._expertModelFactors = null;
            }
            if (this._overrideScoreList != null)
            {
                this._overrideScoreList.Clear();
                this._overrideScoreList = null;
            }

            base.Cleanup();
        }

        #endregion //Cleanup
        /// <summary>
        /// Optional hooks for the setters above. Each Changing hook receives the incoming value by
        /// ref and may replace it before the equality test, and each Changed hook runs only after a
        /// differing value is stored. A partial method that no part of the class gives a body is
        /// removed together with its calls.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnModelDimensionIdChanging(ref string value);
        partial void OnModelDimensionIdChanged();
        partial void OnModelDimensionNameChanging(ref string value);
        partial void OnModelDimensionNameChanged();
        partial void OnModelCombinedValueChanging(ref decimal? value);
        partial void OnModelCombinedValueChanged();
        partial void OnModelCombinedValueColorChanging(ref string value);
        partial void OnModelCombinedValueColorChanged();
        partial void OnModelCurrentValueChanging(ref decimal? value);
        partial void OnModelCurrentValueChanged();
        partial void OnModelCurrentValueColorChanging(ref string value);
        partial void OnModelCurrentValueColorChanged();
        partial void OnModelLaggingValueChanging(ref decimal? value);
        partial void OnModelLaggingValueChanged();
        partial void OnModelLaggingValueColorChanging(ref string value);
        partial void OnModelLaggingValueColorChanged();
        partial void OnModelOverrideDimensionIdChanging(ref string value);
        partial void OnModelOverrideDimensionIdChanged();
        partial void OnModelOverrideDimensionDescriptionChanging(ref string value);
        partial void OnModelOverrideDimensionDescriptionChanged();
        partial void OnModelOverrideDimensionValueChanging(ref decimal? value);
        partial void OnModelOverrideDimensionValueChanged();
        partial void OnModelOverrideDimensionValueColorChanging(ref string value);
        partial void OnModelOverrideDimensionValueColorChanged();
        partial void OnNavigationLinkNameChanging(ref string value);
        partial void OnNavigationLinkNameChanged();
        partial void OnModuleNameChanging(ref string value);
        partial void OnModuleNameChanged();
        partial void OnViewNameChanging(ref string value);
        partial void OnViewNameChanged();
        partial void OnNavigationTypeChanging(ref string value);
        partial void OnNavigationTypeChanged();
        partial void OnNavigationFilterChanging(ref string value);
        partial void OnNavigationFilterChanged();
        partial void OnAdditionalInfoChanging(ref string value);
        partial void OnAdditionalInfoChanged();
        partial void OnSortOrderChanging(ref int? value);
        partial void OnSortOrderChanged();
        partial void OnModelTypeChanging(ref string value);
        partial void OnModelTypeChanged();
        partial void OnModelTypeValueChanging(ref int? value);
        partial void OnModelTypeValueChanged();

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public SentinelVesselModelChildValueDetailResponseViewModel(SentinelVesselModelChildValueDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the empty-entity constructor passes
        /// true, and does not call OnCreated.
        /// </summary>
        public SentinelVesselModelChildValueDetailResponseViewModel(SentinelVesselModelChildValueDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates an empty entity with isStartMarkingDirty set to true.
        /// </summary>
        public SentinelVesselModelChildValueDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A row of the vessel's module, keeping the vessel's id for the calls the row makes when its
        /// entity has none.
        /// </summary>
        public SentinelVesselModelChildValueDetailResponseViewModel(SentinelVesselModelChildValueDetailResponse entity, string vesselId, INavigationContext context) : this(entity, context, true)
        {
            // Assigned after the chained constructor has already run OnInitialised, which does not
            // read it; only the fetch methods use _vesselId.
            _vesselId = vesselId;
        }
    }
}

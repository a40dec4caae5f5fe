/*
 * Wraps a SentinelVesselModelExpertTypeFactorDetailResponse entity behind change-notifying
 * properties. Each entity field has a getter that returns the field, or null when there is no
 * entity, and a setter that writes through, marks the wrapper dirty and raises a notification. At
 * construction, once the base class holds the entity, OnInitialised reads the entity's values a
 * single time to derive display state. That state is a KPI from the colour key, a flag for whether
 * a text indicator value exists, the indicator value rounded to Scale and decorated with Symbol,
 * and a ModuleNavigationViewModel built from the navigation fields. Setting the underlying
 * properties later does not recompute any of these, so they reflect the entity as it was when the
 * wrapper was made. Cleanup releases the navigation view model before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Module.ViewModel.CommonModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelVesselModelExpertTypeFactorDetailResponseViewModel : BaseEntityWrapper<SentinelVesselModelExpertTypeFactorDetailResponse>
    {
        public string VesselId
        {
            // Returns null rather than throwing when no entity is attached; every entity-backed
            // getter below follows the same rule.
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            // Every entity-backed setter below follows this pattern. With no Entity the value is
            // dropped and no notification is raised. Otherwise the Changing hook may replace value
            // through its ref parameter before the comparison. If no other declaration of the
            // class implements a hook, the call to it does nothing.
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselIdChanging(ref value);
                    // object.Equals treats null against null as equal. Assigning the current value
                    // therefore skips the write, AddConditionalIsDirty and the Changed hook.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    // Raised even when the value was equal and nothing was written, so listeners
                    // are notified on every assignment while an entity exists.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity with the VesselId setter rules; no value derived at
        /// construction depends on it.
        /// </summary>
        public string ModelDimensionId
        {
            get { return this.Entity == null ? null : this.Entity.ModelDimensionId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnModelDimensionIdChanging(ref value);
                    if (!object.Equals(this.Entity.ModelDimensionId, value))
                    {
                        this.Entity.ModelDimensionId = value;
                        this.AddConditionalIsDirty();
                        this.OnModelDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => this.ModelDimensionId);
                }
            }
        }

        /// <summary>
        /// Pass-through like ModelDimensionId; nothing in OnInitialised reads it.
        /// </summary>
        public string Indicator
        {
            get { return this.Entity == null ? null : this.Entity.Indicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.Indicator, value))
                    {
                        this.Entity.Indicator = value;
                        this.AddConditionalIsDirty();
                        this.OnIndicatorChanged();
                    }
                    RaisePropertyChanged(() => this.Indicator);
                }
            }
        }

        /// <summary>
        /// Source of IndicatorValueWithSymbol, which is built once during construction; assigning
        /// here afterwards leaves that text as it was.
        /// </summary>
        public decimal? IndicatorValue
        {
            // Null when the entity is missing or the field is unset; a null here makes
            // SetIndicatorValueBasedOnScaleValue skip building the display text entirely.
            get { return this.Entity == null ? null : this.Entity.IndicatorValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIndicatorValueChanging(ref value);
                    // Decimal equality compares numeric value, not scale: replacing 1.0 with 1.00
                    // counts as equal, so the entity keeps 1.0 and the wrapper is not marked
                    // dirty.
                    if (!object.Equals(this.Entity.IndicatorValue, value))
                    {
                        this.Entity.IndicatorValue = value;
                        this.AddConditionalIsDirty();
                        this.OnIndicatorValueChanged();
                    }
                    RaisePropertyChanged(() => this.IndicatorValue);
                }
            }
        }

        /// <summary>
        /// Colour key mapped to IndicationValueColorKPI by GetIndicatorValueColorKPI at
        /// construction only; changing it later leaves the KPI untouched.
        /// </summary>
        public string IndicatorColor
        {
            get { return this.Entity == null ? null : this.Entity.IndicatorColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIndicatorColorChanging(ref value);
                    if (!object.Equals(this.Entity.IndicatorColor, value))
                    {
                        this.Entity.IndicatorColor = value;
                        this.AddConditionalIsDirty();
                        this.OnIndicatorColorChanged();
                    }
                    RaisePropertyChanged(() => this.IndicatorColor);
                }
            }
        }

        /// <summary>
        /// Numeric threshold exposed for display; it plays no part in the KPI or value text derived
        /// here.
        /// </summary>
        public decimal? ThresholdValue
        {
            get { return this.Entity == null ? null : this.Entity.ThresholdValue; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnThresholdValueChanging(ref value);
                    if (!object.Equals(this.Entity.ThresholdValue, value))
                    {
                        this.Entity.ThresholdValue = value;
                        this.AddConditionalIsDirty();
                        this.OnThresholdValueChanged();
                    }
                    RaisePropertyChanged(() => this.ThresholdValue);
                }
            }
        }

        /// <summary>
        /// Pass-through decimal; no derived value depends on it.
        /// </summary>
        public decimal? Weight
        {
            get { return this.Entity == null ? null : this.Entity.Weight; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnWeightChanging(ref value);
                    if (!object.Equals(this.Entity.Weight, value))
                    {
                        this.Entity.Weight = value;
                        this.AddConditionalIsDirty();
                        this.OnWeightChanged();
                    }
                    RaisePropertyChanged(() => this.Weight);
                }
            }
        }

        /// <summary>
        /// A non-blank value at construction turns on IsIndicatorTextValue; later assignments do
        /// not update that flag.
        /// </summary>
        public string IndicatorValueText
        {
            get { return this.Entity == null ? null : this.Entity.IndicatorValueText; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIndicatorValueTextChanging(ref value);
                    if (!object.Equals(this.Entity.IndicatorValueText, value))
                    {
                        this.Entity.IndicatorValueText = value;
                        this.AddConditionalIsDirty();
                        this.OnIndicatorValueTextChanged();
                    }
                    RaisePropertyChanged(() => this.IndicatorValueText);
                }
            }
        }

        /// <summary>
        /// Pass-through text; no derived flag is computed from it here.
        /// </summary>
        public string ThresholdValueText
        {
            get { return this.Entity == null ? null : this.Entity.ThresholdValueText; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnThresholdValueTextChanging(ref value);
                    if (!object.Equals(this.Entity.ThresholdValueText, value))
                    {
                        this.Entity.ThresholdValueText = value;
                        this.AddConditionalIsDirty();
                        this.OnThresholdValueTextChanged();
                    }
                    RaisePropertyChanged(() => this.ThresholdValueText);
                }
            }
        }

        /// <summary>
        /// Copied into ModuleNavigation.CommandButtonText when the navigation view model is built.
        /// </summary>
        public string NavigationLinkName
        {
            get { return this.Entity == null ? null : this.Entity.NavigationLinkName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNavigationLinkNameChanging(ref value);
                    if (!object.Equals(this.Entity.NavigationLinkName, value))
                    {
                        this.Entity.NavigationLinkName = value;
                        this.AddConditionalIsDirty();
                        this.OnNavigationLinkNameChanged();
                    }
                    RaisePropertyChanged(() => this.NavigationLinkName);
                }
            }
        }

        /// <summary>
        /// Copied into ModuleNavigation.WPFModuleName at construction.
        /// </summary>
        public string ModuleName
        {
            get { return this.Entity == null ? null : this.Entity.ModuleName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnModuleNameChanging(ref value);
                    if (!object.Equals(this.Entity.ModuleName, value))
                    {
                        this.Entity.ModuleName = value;
                        this.AddConditionalIsDirty();
                        this.OnModuleNameChanged();
                    }
                    RaisePropertyChanged(() => this.ModuleName);
                }
            }
        }

        /// <summary>
        /// Copied into ModuleNavigation.WPFViewName at construction.
        /// </summary>
        public string ViewName
        {
            get { return this.Entity == null ? null : this.Entity.ViewName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnViewNameChanging(ref value);
                    if (!object.Equals(this.Entity.ViewName, value))
                    {
                        this.Entity.ViewName = value;
                        this.AddConditionalIsDirty();
                        this.OnViewNameChanged();
                    }
                    RaisePropertyChanged(() => this.ViewName);
                }
            }
        }

        /// <summary>
        /// Copied into ModuleNavigation.NavigationType at construction.
        /// </summary>
        public string NavigationType
        {
            get { return this.Entity == null ? null : this.Entity.NavigationType; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNavigationTypeChanging(ref value);
                    if (!object.Equals(this.Entity.NavigationType, value))
                    {
                        this.Entity.NavigationType = value;
                        this.AddConditionalIsDirty();
                        this.OnNavigationTypeChanged();
                    }
                    RaisePropertyChanged(() => this.NavigationType);
                }
            }
        }

        /// <summary>
        /// Handed to the ModuleNavigationViewModel constructor, so it must hold its final value
        /// before this wrapper is created.
        /// </summary>
        public string NavigationFilter
        {
            get { return this.Entity == null ? null : this.Entity.NavigationFilter; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNavigationFilterChanging(ref value);
                    if (!object.Equals(this.Entity.NavigationFilter, value))
                    {
                        this.Entity.NavigationFilter = value;
                        this.AddConditionalIsDirty();
                        this.OnNavigationFilterChanged();
                    }
                    RaisePropertyChanged(() => this.NavigationFilter);
                }
            }
        }

        /// <summary>
        /// Pass-through text with the standard setter rules.
        /// </summary>
        public string AdditionalInfo
        {
            get { return this.Entity == null ? null : this.Entity.AdditionalInfo; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAdditionalInfoChanging(ref value);
                    if (!object.Equals(this.Entity.AdditionalInfo, value))
                    {
                        this.Entity.AdditionalInfo = value;
                        this.AddConditionalIsDirty();
                        this.OnAdditionalInfoChanged();
                    }
                    RaisePropertyChanged(() => this.AdditionalInfo);
                }
            }
        }

        /// <summary>
        /// Number of decimal places used to round IndicatorValue for display. decimal.Round only
        /// accepts 0 to 28, so a value outside that range throws ArgumentOutOfRangeException during
        /// construction.
        /// </summary>
        public int? Scale
        {
            get { return this.Entity == null ? null : this.Entity.Scale; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnScaleChanging(ref value);
                    if (!object.Equals(this.Entity.Scale, value))
                    {
                        this.Entity.Scale = value;
                        this.AddConditionalIsDirty();
                        this.OnScaleChanged();
                    }
                    RaisePropertyChanged(() => this.Scale);
                }
            }
        }

        /// <summary>
        /// Pass-through text with the standard setter rules.
        /// </summary>
        public string ThresholdDirection
        {
            get { return this.Entity == null ? null : this.Entity.ThresholdDirection; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnThresholdDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.ThresholdDirection, value))
                    {
                        this.Entity.ThresholdDirection = value;
                        this.AddConditionalIsDirty();
                        this.OnThresholdDirectionChanged();
                    }
                    RaisePropertyChanged(() => this.ThresholdDirection);
                }
            }
        }

        /// <summary>
        /// Text added to the displayed indicator value; a blank symbol leaves the value bare.
        /// </summary>
        public string Symbol
        {
            get { return this.Entity == null ? null : this.Entity.Symbol; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSymbolChanging(ref value);
                    if (!object.Equals(this.Entity.Symbol, value))
                    {
                        this.Entity.Symbol = value;
                        this.AddConditionalIsDirty();
                        this.OnSymbolChanged();
                    }
                    RaisePropertyChanged(() => this.Symbol);
                }
            }
        }

        /// <summary>
        /// True appends Symbol after the value, false puts it in front, and null suppresses the
        /// symbol even when Symbol is set.
        /// </summary>
        public bool? SymbolSuffix
        {
            get { return this.Entity == null ? null : this.Entity.SymbolSuffix; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSymbolSuffixChanging(ref value);
                    if (!object.Equals(this.Entity.SymbolSuffix, value))
                    {
                        this.Entity.SymbolSuffix = value;
                        this.AddConditionalIsDirty();
                        this.OnSymbolSuffixChanged();
                    }
                    RaisePropertyChanged(() => this.SymbolSuffix);
                }
            }
        }

        /// <summary>
        /// Pass-through text with the standard setter rules.
        /// </summary>
        public string ThresholdDescription
        {
            get { return this.Entity == null ? null : this.Entity.ThresholdDescription; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnThresholdDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.ThresholdDescription, value))
                    {
                        this.Entity.ThresholdDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnThresholdDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.ThresholdDescription);
                }
            }
        }

        /// <summary>
        /// Assigned only by GetIndicatorValueColorKPI; the public property has no setter, so the
        /// KPI can change only through construction.
        /// </summary>
        private KPI _indicationValueColorKPI;
        public KPI IndicationValueColorKPI
        {
            get { return _indicationValueColorKPI; }
        }

        private bool _isIndicatorNumericValue;
        private bool _isIndicatorTextValue;
        private bool _isThresholdNumericValue;
        private bool _isThresholdTextValue;
        public bool IsIndicatorNumericValue
        {
            get { return _isIndicatorNumericValue; }
        }

        public bool IsIndicatorTextValue
        {
            get { return _isIndicatorTextValue; }
        }

        public bool IsThresholdNumericValue
        {
            get { return _isThresholdNumericValue; }
        }

        public bool IsThresholdTextValue
        {
            get { return _isThresholdTextValue; }
        }

        /// <summary>
        /// Created by SetModuleNavigation and released by Cleanup; after Cleanup the getter returns
        /// null.
        /// </summary>
        private ModuleNavigationViewModel _moduleNavigation;
        public ModuleNavigationViewModel ModuleNavigation
        {
            get { return _moduleNavigation; }
            set { Set(() => ModuleNavigation, ref _moduleNavigation, value); }
        }

        /// <summary>
        /// Filled in steps by SetIndicatorValueBasedOnScaleValue and SetIndicatorValueWithSymbol.
        /// Those steps write the field directly and raise the notification themselves. The public
        /// setter still lets callers overwrite the text.
        /// </summary>
        private string _indicatorValueWithSymbol;
        public string IndicatorValueWithSymbol
        {
            get { return _indicatorValueWithSymbol; }
            set { Set(() => IndicatorValueWithSymbol, ref _indicatorValueWithSymbol, value); }
        }

        #region Constructors
        /// <summary>
        /// Builds the wrapper around a new, empty entity and passes true as the third base
        /// argument. It then runs OnCreated followed by OnInitialised, so derived values come from
        /// whatever the fresh entity holds.
        /// </summary>
        public SentinelVesselModelExpertTypeFactorDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelVesselModelExpertTypeFactorDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion

        /// <summary>
        /// Derives display state once. The order is colour KPI, then navigation, then the
        /// text-value flag, then the value text. Each step reads through the property getters, so
        /// it must run after the base constructor has assigned Entity; with no entity, every read
        /// yields null.
        /// </summary>
        private void OnInitialised()
        {
            GetIndicatorValueColorKPI();
            SetModuleNavigation();
            // IsNullOrWhiteSpace counts null, empty and spaces-only text as absent, so "  " leaves
            // the flag false.
            _isIndicatorTextValue = (string.IsNullOrWhiteSpace(this.IndicatorValueText)) ? false : true;
            RaisePropertyChanged(() => this.IsIndicatorTextValue);

            SetIndicatorValueBasedOnScaleValue();
        }

        /// <summary>
        /// Builds the displayed value in three stages. For example, IndicatorValue 12.3456 with
        /// Scale 2, Symbol "%" and SymbolSuffix true gives "12.3456", then "12.35", then "12.35%".
        /// With IndicatorValue null nothing runs, and IndicatorValueWithSymbol keeps its previous
        /// value, which is null at construction.
        /// </summary>
        private void SetIndicatorValueBasedOnScaleValue()
        {
            if (this.IndicatorValue.HasValue && this.IndicatorValue is decimal)
            {
                // Starts from the unrounded value, formatted with the current culture, so the
                // decimal separator depends on the thread's culture.
                _indicatorValueWithSymbol = this.IndicatorValue.Value.ToString();
                RaisePropertyChanged(() => this.IndicatorValueWithSymbol);

                decimal? indicationValue = null;
                if (this.Scale.HasValue && this.Scale.HasValue)
                {
                    // decimal.Round with no mode uses round-half-to-even: 2.345 at two places
                    // gives 2.34, while 2.355 gives 2.36.
                    indicationValue = decimal.Round(this.IndicatorValue.Value, this.Scale.Value);
                }

                // Reached with a value only when Scale was set; without Scale the unrounded text
                // from the first stage stays in place.
                if (indicationValue.HasValue && indicationValue.HasValue)
                {
                    _indicatorValueWithSymbol = indicationValue.Value.ToString();
                    RaisePropertyChanged(() => this.IndicatorValueWithSymbol);
                }

                // The symbol is applied after rounding, so it wraps the rounded text rather than
                // the raw number.
                SetIndicatorValueWithSymbol();
            }
        }

        /// <summary>
        /// Decorates the current IndicatorValueWithSymbol text in place. Because it is called once
        /// per construction, the symbol is added exactly once. For example, "12.35" with Symbol "$"
        /// and SymbolSuffix false becomes "$12.35".
        /// </summary>
        private void SetIndicatorValueWithSymbol()
        {
            // Both conditions are required: a blank Symbol or a null SymbolSuffix leaves the text
            // undecorated and raises no notification.
            if (!string.IsNullOrWhiteSpace(this.Symbol) && this.SymbolSuffix.HasValue)
            {
                if (this.SymbolSuffix.Value)
                {
                    _indicatorValueWithSymbol = this.IndicatorValueWithSymbol + this.Symbol;
                }
                else
                {
                    _indicatorValueWithSymbol = this.Symbol + this.IndicatorValueWithSymbol;
                }
                RaisePropertyChanged(() => this.IndicatorValueWithSymbol);
            }
        }

        /// <summary>
        /// Maps the colour key to a KPI. A blank key gives KPI.Green. The Green, Amber and Red keys
        /// give Good, Average and PoorOrBelowAvg. Any other text falls back to KPI.Green.
        /// </summary>
        private void GetIndicatorValueColorKPI()
        {
            if (string.IsNullOrWhiteSpace(this.IndicatorColor))
            {
                _indicationValueColorKPI = KPI.Green;
            }
            else
            {
                // The == operator compares strings exactly and case-sensitively against each
                // SentinelDashboardColor member's GetKeyValue result. A key that differs only in
                // case or spacing therefore reaches the final else.
                if (this.IndicatorColor == SentinelDashboardColor.Green.GetKeyValue())
                {
                    _indicationValueColorKPI = KPI.Good;
                }
                else if (this.IndicatorColor == SentinelDashboardColor.Amber.GetKeyValue())
                {
                    _indicationValueColorKPI = KPI.Average;
                }
                else if (this.IndicatorColor == SentinelDashboardColor.Red.GetKeyValue())
                {
                    _indicationValueColorKPI = KPI.PoorOrBelowAvg;
                }
                else
                {
                    _indicationValueColorKPI = KPI.Green;
                }
            }
            // Raised on every path, so listeners see the KPI even when the fallback was chosen.
            RaisePropertyChanged(() => this.IndicationValueColorKPI);
        }

        /// <summary>
        /// Resolves NavigationService through CommonServiceLocator during construction, so the
        /// locator has to be set up before any of these wrappers is created.
        /// </summary>
        private void SetModuleNavigation()
        {
            var navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<NavigationService>();
            // Assigning through the property replaces any earlier instance via Set. The filter is
            // captured now, and later NavigationFilter changes are not forwarded to it.
            this.ModuleNavigation = new ModuleNavigationViewModel(navigationService, this.NavigationFilter);
            if (this.ModuleNavigation != null)
            {
                // The four navigation fields are copied at this point only; later changes to
                // ModuleName, ViewName, NavigationType or NavigationLinkName do not reach the
                // navigation view model.
                this.ModuleNavigation.WPFModuleName = this.ModuleName;
                this.ModuleNavigation.WPFViewName = this.ViewName;
                this.ModuleNavigation.NavigationType = this.NavigationType;
                this.ModuleNavigation.CommandButtonText = this.NavigationLinkName;
            }
        }

        /// <summary>
        /// Cleans up the owned navigation view model first, then clears the field so a second
        /// Cleanup call skips it, and finishes with the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_moduleNavigation != null)
            {
                _moduleNavigation.Cleanup();
                _moduleNavigation = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations for the setters above. Each Changing hook can rewrite the incoming
        /// value through ref before it is compared, and each Changed hook runs only after the
        /// entity was actually written.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnModelDimensionIdChanging(ref string value);
        partial void OnModelDimensionIdChanged();
        partial void OnIndicatorChanging(ref string value);
        partial void OnIndicatorChanged();
        partial void OnIndicatorValueChanging(ref decimal? value);
        partial void OnIndicatorValueChanged();
        partial void OnIndicatorColorChanging(ref string value);
        partial void OnIndicatorColorChanged();
        partial void OnThresholdValueChanging(ref decimal? value);
        partial void OnThresholdValueChanged();
        partial void OnWeightChanging(ref decimal? value);
        partial void OnWeightChanged();
        partial void OnIndicatorValueTextChanging(ref string value);
        partial void OnIndicatorValueTextChanged();
        partial void OnThresholdValueTextChanging(ref string value);
        partial void OnThresholdValueTextChanged();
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
        partial void OnScaleChanging(ref int? value);
        partial void OnScaleChanged();
        partial void OnThresholdDirectionChanging(ref string value);
        partial void OnThresholdDirectionChanged();
        partial void OnSymbolChanging(ref string value);
        partial void OnSymbolChanged();
        partial void OnSymbolSuffixChanging(ref bool? value);
        partial void OnSymbolSuffixChanged();
        partial void OnThresholdDescriptionChanging(ref string value);
        partial void OnThresholdDescriptionChanged();

        /// <summary>
        /// Wraps an existing entity and delegates with isStartMarkingDirty set to true.
        /// </summary>
        public SentinelVesselModelExpertTypeFactorDetailResponseViewModel(SentinelVesselModelExpertTypeFactorDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Unlike the empty-entity constructor, this passes false as the third base argument and
        /// does not call OnCreated. Only OnInitialised runs, deriving the display state from the
        /// supplied entity's current values.
        /// </summary>
        public SentinelVesselModelExpertTypeFactorDetailResponseViewModel(SentinelVesselModelExpertTypeFactorDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Delegates to the empty-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public SentinelVesselModelExpertTypeFactorDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}

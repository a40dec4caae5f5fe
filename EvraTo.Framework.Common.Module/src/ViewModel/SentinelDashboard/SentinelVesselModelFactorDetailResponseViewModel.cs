/*
 * Wraps one vessel model factor detail response so a view can bind to it, pairing pass-through
 * properties over the wrapped entity with display values computed once at construction. Each
 * constructor ends in OnInitialised, which builds a module navigation view model from the entity's
 * navigation fields, records whether a text or numeric value exists, and formats the numeric value
 * by rounding it to Scale places and placing Symbol before or after it. The entity-backed setters
 * route each write through partial changing and changed hooks, dirty marking and a change
 * notification, but nothing shown here recomputes the display values afterward. Cleanup releases
 * the navigation view model before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Module.ViewModel.CommonModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelVesselModelFactorDetailResponseViewModel : BaseEntityWrapper<SentinelVesselModelFactorDetailResponse>
    {
        #region Member Variables

        /// <summary>
        /// Set in OnInitialised from FactorValueNumeric and exposed read-only; later edits to
        /// FactorValueNumeric do not update it in this code.
        /// </summary>
        private bool _hasNumericValue;
        /// <summary>
        /// True when FactorValueText held non-whitespace text at initialisation, so a value such as
        /// "  " counts as no text.
        /// </summary>
        private bool _hasTextValue;
        /// <summary>
        /// Built in SetModuleNavigation from the entity's navigation fields and released in
        /// Cleanup.
        /// </summary>
        private ModuleNavigationViewModel _moduleNavigation;
        /// <summary>
        /// Display string for the numeric value; the formatting helpers write it directly,
        /// bypassing Set, and so raise the notification themselves.
        /// </summary>
        private string _factorValueWithSymbol;


        #endregion // Member Variables

        #region Properties


        /// <summary>
        /// Each entity-backed property here follows one pattern: reads return the type's default
        /// when there is no entity, and writes are dropped with no notification in that case.
        /// </summary>
        public System.String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
					// The changing hook receives the value by ref and may replace it before the
					// comparison, so the stored value can differ from the one assigned.
					OnVesselIdChanging(ref value);
					// Only a real change marks the wrapper dirty and runs the changed hook;
					// object.Equals treats two nulls as equal, so assigning null over null changes
					// nothing.
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
                        AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					// Raised even when the value was unchanged, so bindings are notified on every
					// write while an entity exists.
					this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public System.String ModelDimensionId
        {
            get { return Entity != null ? Entity.ModelDimensionId : null; }
            set
            {
                if (Entity != null)
                {
					OnModelDimensionIdChanging(ref value);
					if (!object.Equals(Entity.ModelDimensionId, value))
					{
						Entity.ModelDimensionId = value;
                        AddConditionalIsDirty();
						OnModelDimensionIdChanged();
					}
					this.RaisePropertyChanged(() => this.ModelDimensionId);
                }
            }
        }

        public System.String FactorName
        {
            get { return Entity != null ? Entity.FactorName : null; }
            set
            {
                if (Entity != null)
                {
					OnFactorNameChanging(ref value);
					if (!object.Equals(Entity.FactorName, value))
					{
						Entity.FactorName = value;
                        AddConditionalIsDirty();
						OnFactorNameChanged();
					}
					this.RaisePropertyChanged(() => this.FactorName);
                }
            }
        }

        public System.Boolean ActionableFactor
        {
            // Without an entity this reads false, which cannot be told apart from a stored false.
            get { return Entity != null ? Entity.ActionableFactor : false; }
            set
            {
                if (Entity != null)
                {
					OnActionableFactorChanging(ref value);
					if (!object.Equals(Entity.ActionableFactor, value))
					{
						Entity.ActionableFactor = value;
                        AddConditionalIsDirty();
						OnActionableFactorChanged();
					}
					this.RaisePropertyChanged(() => this.ActionableFactor);
                }
            }
        }

        public System.Nullable<System.Decimal> FactorValueNumeric
        {
            get { return Entity != null ? Entity.FactorValueNumeric : default(System.Nullable<System.Decimal>); }
            set
            {
                if (Entity != null)
                {
					OnFactorValueNumericChanging(ref value);
					// object.Equals on boxed decimals compares numeric value, so replacing 1.0
					// with 1.00 counts as no change and does not mark the wrapper dirty.
					if (!object.Equals(Entity.FactorValueNumeric, value))
					{
						// Assigning a new numeric value does not rerun rounding or symbol
						// formatting, so FactorValueWithSymbol keeps the text computed at
						// initialisation.
						Entity.FactorValueNumeric = value;
                        AddConditionalIsDirty();
						OnFactorValueNumericChanged();
					}
					this.RaisePropertyChanged(() => this.FactorValueNumeric);
                }
            }
        }

        public System.String FactorValueText
        {
            get { return Entity != null ? Entity.FactorValueText : null; }
            set
            {
                if (Entity != null)
                {
					OnFactorValueTextChanging(ref value);
					if (!object.Equals(Entity.FactorValueText, value))
					{
						Entity.FactorValueText = value;
                        AddConditionalIsDirty();
						OnFactorValueTextChanged();
					}
					this.RaisePropertyChanged(() => this.FactorValueText);
                }
            }
        }

        public System.Nullable<System.Int32> FactorRank
        {
            get { return Entity != null ? Entity.FactorRank : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
					OnFactorRankChanging(ref value);
					if (!object.Equals(Entity.FactorRank, value))
					{
						Entity.FactorRank = value;
                        AddConditionalIsDirty();
						OnFactorRankChanged();
					}
					this.RaisePropertyChanged(() => this.FactorRank);
                }
            }
        }




        /// <summary>
        /// The navigation properties from here down to NavigationFilter feed SetModuleNavigation,
        /// which copies them only when the wrapper is initialised.
        /// </summary>
        public System.String NavigationLinkName
        {
            get { return Entity != null ? Entity.NavigationLinkName : null; }
            set
            {
                if (Entity != null)
                {
					OnNavigationLinkNameChanging(ref value);
					if (!object.Equals(Entity.NavigationLinkName, value))
					{
						Entity.NavigationLinkName = value;
                        AddConditionalIsDirty();
						OnNavigationLinkNameChanged();
					}
					this.RaisePropertyChanged(() => this.NavigationLinkName);
                }
            }
        }

        public System.String ModuleName
        {
            get { return Entity != null ? Entity.ModuleName : null; }
            set
            {
                if (Entity != null)
                {
					OnModuleNameChanging(ref value);
					if (!object.Equals(Entity.ModuleName, value))
					{
						Entity.ModuleName = value;
                        AddConditionalIsDirty();
						OnModuleNameChanged();
					}
					this.RaisePropertyChanged(() => this.ModuleName);
                }
            }
        }

        public System.String ViewName
        {
            get { return Entity != null ? Entity.ViewName : null; }
            set
            {
                if (Entity != null)
                {
					OnViewNameChanging(ref value);
					if (!object.Equals(Entity.ViewName, value))
					{
						Entity.ViewName = value;
                        AddConditionalIsDirty();
						OnViewNameChanged();
					}
					this.RaisePropertyChanged(() => this.ViewName);
                }
            }
        }

        public System.String NavigationType
        {
            get { return Entity != null ? Entity.NavigationType : null; }
            set
            {
                if (Entity != null)
                {
					OnNavigationTypeChanging(ref value);
					if (!object.Equals(Entity.NavigationType, value))
					{
						Entity.NavigationType = value;
                        AddConditionalIsDirty();
						OnNavigationTypeChanged();
					}
					this.RaisePropertyChanged(() => this.NavigationType);
                }
            }
        }

        /// <summary>
        /// Passed into the ModuleNavigationViewModel constructor rather than assigned afterward
        /// like the other navigation fields.
        /// </summary>
        public System.String NavigationFilter
        {
            get { return Entity != null ? Entity.NavigationFilter : null; }
            set
            {
                if (Entity != null)
                {
					OnNavigationFilterChanging(ref value);
					if (!object.Equals(Entity.NavigationFilter, value))
					{
						Entity.NavigationFilter = value;
                        AddConditionalIsDirty();
						OnNavigationFilterChanged();
					}
					this.RaisePropertyChanged(() => this.NavigationFilter);
                }
            }
        }

        public System.String AdditionalInfo
        {
            get { return Entity != null ? Entity.AdditionalInfo : null; }
            set
            {
                if (Entity != null)
                {
					OnAdditionalInfoChanging(ref value);
					if (!object.Equals(Entity.AdditionalInfo, value))
					{
						Entity.AdditionalInfo = value;
                        AddConditionalIsDirty();
						OnAdditionalInfoChanged();
					}
					this.RaisePropertyChanged(() => this.AdditionalInfo);
                }
            }
        }

        /// <summary>
        /// Number of decimal places given to Decimal.Round; null leaves the value unrounded, and a
        /// value below 0 or above 28 makes Decimal.Round throw.
        /// </summary>
        public System.Nullable<System.Int32> Scale
        {
            get { return Entity != null ? Entity.Scale : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
					OnScaleChanging(ref value);
					if (!object.Equals(Entity.Scale, value))
					{
						Entity.Scale = value;
                        AddConditionalIsDirty();
						OnScaleChanged();
					}
					this.RaisePropertyChanged(() => this.Scale);
                }
            }
        }

        /// <summary>
        /// Applied only when SymbolSuffix also has a value; whitespace-only text is treated as no
        /// symbol.
        /// </summary>
        public System.String Symbol
        {
            get { return Entity != null ? Entity.Symbol : null; }
            set
            {
                if (Entity != null)
                {
					OnSymbolChanging(ref value);
					if (!object.Equals(Entity.Symbol, value))
					{
						Entity.Symbol = value;
                        AddConditionalIsDirty();
						OnSymbolChanged();
					}
					this.RaisePropertyChanged(() => this.Symbol);
                }
            }
        }

        /// <summary>
        /// True places Symbol after the number, false before it, and null suppresses the symbol
        /// entirely.
        /// </summary>
        public System.Nullable<System.Boolean> SymbolSuffix
        {
            get { return Entity != null ? Entity.SymbolSuffix : default(System.Nullable<System.Boolean>); }
            set
            {
                if (Entity != null)
                {
					OnSymbolSuffixChanging(ref value);
					if (!object.Equals(Entity.SymbolSuffix, value))
					{
						Entity.SymbolSuffix = value;
                        AddConditionalIsDirty();
						OnSymbolSuffixChanged();
					}
					this.RaisePropertyChanged(() => this.SymbolSuffix);
                }
            }
        }




        public bool HasNumericValue
        {
            get
            {
                return _hasNumericValue;
            }
        }

        public bool HasTextValue
        {
            get
            {
                return _hasTextValue;
            }
        }

        public ModuleNavigationViewModel ModuleNavigation
        {
            get
            {
                return _moduleNavigation;
            }
            set
            {
                Set(() => ModuleNavigation, ref _moduleNavigation, value);
            }
        }

        /// <summary>
        /// The public setter lets a caller replace the formatted text; the helpers below overwrite
        /// it only during initialisation.
        /// </summary>
        public string FactorValueWithSymbol
        {
            get
            {
                return _factorValueWithSymbol;
            }
            set
            {
                Set(() => FactorValueWithSymbol, ref _factorValueWithSymbol, value);
            }
        }
        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Wraps a newly created entity and runs OnCreated before OnInitialised, so anything
        /// OnCreated sets is seen when the display values are computed.
        /// </summary>
        public SentinelVesselModelFactorDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelVesselModelFactorDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Every step reads entity values through the properties, so this must run after the base
        /// constructor has set Entity; with a null entity all reads give defaults and both flags
        /// end up false.
        /// </summary>
        private void OnInitialised()
        {
            SetModuleNavigation();

            // The notification is raised by hand because the flag has no setter.
            this._hasTextValue = !String.IsNullOrWhiteSpace(this.FactorValueText);
            RaisePropertyChanged(() => this.HasTextValue);

            this._hasNumericValue = this.FactorValueNumeric.HasValue;
            RaisePropertyChanged(() => this.HasNumericValue);

            // Formatting runs only for numeric values, so a text-only factor leaves
            // FactorValueWithSymbol null.
            SetFactorValueNumericBasedOnScaleValue();

        }


        /// <summary>
        /// Example: FactorValueNumeric 12.3456, Scale 2, Symbol "%", SymbolSuffix true gives
        /// "12.3456", then "12.35", then "12.35%".
        /// </summary>
        private void SetFactorValueNumericBasedOnScaleValue()
        {
            if (FactorValueNumeric.HasValue && FactorValueNumeric is Decimal)
            {
                // The unrounded text is set first so a null Scale still yields a display string,
                // such as "12.3456"; ToString uses the current culture, so the decimal separator
                // follows it.
                this._factorValueWithSymbol = FactorValueNumeric.Value.ToString();
                RaisePropertyChanged(() => this.FactorValueWithSymbol);

                Decimal? roundedValue = null;
                if (this.Scale.HasValue && this.Scale.HasValue)
                {
                    // Decimal.Round rounds midpoints to the even digit by default: 12.3456 at 2
                    // places gives 12.35, 2.345 gives 2.34, and Scale 0 turns 12.6 into 13.
                    roundedValue = Decimal.Round(FactorValueNumeric.Value, this.Scale.Value);
                }
                if (roundedValue.HasValue && roundedValue.HasValue)
                {
                    // Replaces the unrounded text; a second notification follows so bindings pick
                    // up the rounded form.
                    this._factorValueWithSymbol = roundedValue.Value.ToString();
                    RaisePropertyChanged(() => this.FactorValueWithSymbol); 
                }
                
                // Must run after rounding, because it reads the current FactorValueWithSymbol and
                // wraps that text.
                SetFactorValueWithSymbol();
            }
        }

        /// <summary>
        /// Reads the display text through the property and adds Symbol to it, so each call adds one
        /// more copy; here it is invoked once, from the formatting step.
        /// </summary>
        private void SetFactorValueWithSymbol()
        {
            if (!String.IsNullOrWhiteSpace(this.Symbol) && this.SymbolSuffix.HasValue)
            {
                // Example: "12.35" with "%" and true gives "12.35%"; with "$" and false it gives
                // "$12.35".
                if (this.SymbolSuffix.Value)
                {
                    this._factorValueWithSymbol = this.FactorValueWithSymbol + this.Symbol;
                }
                else
                {
                    this._factorValueWithSymbol = this.Symbol + this.FactorValueWithSymbol;
                }
                RaisePropertyChanged(() => this.FactorValueWithSymbol);
            }
        }

        private void SetModuleNavigation()
        {
            // Resolved from the global service locator on each initialisation, so a locator able
            // to supply NavigationService must be configured before any wrapper is constructed.
            NavigationService _navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<NavigationService>();
            // Assigned through the property setter, so a binding on ModuleNavigation is notified
            // of the new instance.
            this.ModuleNavigation = new ModuleNavigationViewModel(_navigationService, this.NavigationFilter);
            if (this.ModuleNavigation != null)
            {
                // Values are copied, not linked, so later edits to ModuleName, ViewName,
                // NavigationType or NavigationLinkName do not reach this navigation view model.
                this.ModuleNavigation.WPFModuleName = this.ModuleName;
                this.ModuleNavigation.WPFViewName = this.ViewName;
                this.ModuleNavigation.NavigationType = this.NavigationType;
                this.ModuleNavigation.CommandButtonText = this.NavigationLinkName;
            }
        }


        #endregion // Constructor
        
        #region Cleanup
        /// <summary>
        /// Cleans up the owned navigation view model first and clears the field directly, bypassing
        /// Set so no change notification is raised during teardown.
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

        #endregion // Cleanup
        /// <summary>
        /// A partial method with no implementing declaration is a no-op whose calls and argument
        /// evaluation disappear, so these hooks cost nothing unless implemented; the changing hooks
        /// take the value by ref so an implementation can coerce it.
        /// </summary>
        partial void OnVesselIdChanging(ref System.String value);
        partial void OnVesselIdChanged();
        partial void OnModelDimensionIdChanging(ref System.String value);
        partial void OnModelDimensionIdChanged();
        partial void OnFactorNameChanging(ref System.String value);
        partial void OnFactorNameChanged();
        partial void OnActionableFactorChanging(ref System.Boolean value);
        partial void OnActionableFactorChanged();
        partial void OnFactorValueNumericChanging(ref System.Nullable<System.Decimal> value);
        partial void OnFactorValueNumericChanged();
        partial void OnFactorValueTextChanging(ref System.String value);
        partial void OnFactorValueTextChanged();
        partial void OnFactorRankChanging(ref System.Nullable<System.Int32> value);
        partial void OnFactorRankChanged();
        partial void OnNavigationLinkNameChanging(ref System.String value);
        partial void OnNavigationLinkNameChanged();
        partial void OnModuleNameChanging(ref System.String value);
        partial void OnModuleNameChanged();
        partial void OnViewNameChanging(ref System.String value);
        partial void OnViewNameChanged();
        partial void OnNavigationTypeChanging(ref System.String value);
        partial void OnNavigationTypeChanged();
        partial void OnNavigationFilterChanging(ref System.String value);
        partial void OnNavigationFilterChanged();
        partial void OnAdditionalInfoChanging(ref System.String value);
        partial void OnAdditionalInfoChanged();
        partial void OnScaleChanging(ref System.Nullable<System.Int32> value);
        partial void OnScaleChanged();
        partial void OnSymbolChanging(ref System.String value);
        partial void OnSymbolChanged();
        partial void OnSymbolSuffixChanging(ref System.Nullable<System.Boolean> value);
        partial void OnSymbolSuffixChanged();

        /// <summary>
        /// Wraps an existing entity with dirty marking started by default.
        /// </summary>
        public SentinelVesselModelFactorDetailResponseViewModel(SentinelVesselModelFactorDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Unlike the new-entity constructor this skips OnCreated, so only OnInitialised prepares
        /// the display values from the supplied entity; it passes false where that constructor
        /// passes true in the base call.
        /// </summary>
        public SentinelVesselModelFactorDetailResponseViewModel(SentinelVesselModelFactorDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity with dirty marking started by default.
        /// </summary>
        public SentinelVesselModelFactorDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}

/*
 * Wraps a SentinelOfficeVesselCategoryOverrideDetailResponse entity so that its office, fleet,
 * vessel, category and override fields can be bound and edited. Each pass-through property reads
 * and writes the entity, marks the wrapper dirty and raises change notifications. At construction,
 * OnInitialised turns the two score-colour strings into KPI values and builds a category
 * breadcrumb. Those derived values live in private fields and are only worked out then, so editing
 * the colour or category properties later does not refresh them. Partial Changing/Changed hooks
 * let another part of the class adjust or react to each edit.
 */
using System;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelOfficeVesselCategoryOverrideDetailResponseViewModel : BaseEntityWrapper<SentinelOfficeVesselCategoryOverrideDetailResponse>
    {
        #region Variables Declaration
        /// <summary>
        /// Backing field for the KPI form of OverrideScoreColor. OnInitialised assigns it directly;
        /// the public setter goes through Set. It stays unset when the colour string is blank.
        /// </summary>
        KPI _overrideScoreColorKPI;
        /// <summary>
        /// Backing field for the KPI form of CategoryCurrentScoreColor, filled the same way as
        /// _overrideScoreColorKPI.
        /// </summary>
        KPI _currentScoreColorKPI;
        /// <summary>
        /// Has no setter, so it changes only in OnInitialised.
        /// </summary>
        string _activeOverrideBreadcrumb;
        #endregion

        #region Properties
        /// <summary>
        /// Every entity-backed property below follows the same steps. The getter returns null, or
        /// zero for decimals, when there is no entity. The setter does nothing at all without an
        /// entity. Otherwise it runs the Changing hook, which can replace the value by ref. Only if
        /// the result differs from the stored value does it write it, mark the wrapper dirty and
        /// run the Changed hook. The property-changed notification is raised even when nothing
        /// changed.
        /// </summary>
        public string OfficeId
        {
            get { return (this.Entity == null) ? null : this.Entity.OfficeId; }
            set
            {
                if (this.Entity != null)
                {
                    // Runs before the comparison, so a hook that normalises the value, such as by
                    // trimming, can turn an edit into a no-op that leaves the dirty flag alone.
                    this.OnOfficeIdChanging(ref value);
                    if (!object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        // Inside the equality check, so assigning the current value again never
                        // marks the wrapper dirty.
                        this.AddConditionalIsDirty();
                        this.OnOfficeIdChanged();
                    }
                    // Outside the equality check, so bound views refresh on every assignment,
                    // including ones the Changing hook made redundant.
                    this.RaisePropertyChanged(() => this.OfficeId);
                }
            }
        }
        public string OfficeName
        {
            get { return (this.Entity == null) ? null : this.Entity.OfficeName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOfficeNameChanging(ref value);
                    if (!object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        this.AddConditionalIsDirty();
                        this.OnOfficeNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.OfficeName);
                }
            }
        }
        public string FleetId
        {
            get { return (this.Entity == null) ? null : this.Entity.FleetId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFleetIdChanging(ref value);
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.FleetId);
                }
            }
        }
        public string FleetName
        {
            get { return (this.Entity == null) ? null : this.Entity.FleetName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFleetNameChanging(ref value);
                    if (!object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.FleetName);
                }
            }
        }
        public string VesselId
        {
            get { return (this.Entity == null) ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return (this.Entity == null) ? null : this.Entity.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// Feeds the breadcrumb. A later change here does not rebuild ActiveOverrideBreadcrumb.
        /// </summary>
        public string CategoryName
        {
            get { return (this.Entity == null) ? null : this.Entity.CategoryName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCategoryNameChanging(ref value);
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }
        /// <summary>
        /// Decides whether the breadcrumb gets a " &gt; " segment, but only at construction time.
        /// </summary>
        public string SubcategoryName
        {
            get { return (this.Entity == null) ? null : this.Entity.SubcategoryName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSubcategoryNameChanging(ref value);
                    if (!object.Equals(Entity.SubcategoryName, value))
                    {
                        Entity.SubcategoryName = value;
                        this.AddConditionalIsDirty();
                        this.OnSubcategoryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.SubcategoryName);
                }
            }
        }
        /// <summary>
        /// Zero is returned both for a missing entity and for a real zero score, so callers cannot
        /// tell these apart from this property alone.
        /// </summary>
        public decimal CategoryCurrentScore
        {
            get { return (this.Entity == null) ? decimal.Zero : this.Entity.CategoryCurrentScore; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCategoryCurrentScoreChanging(ref value);
                    // object.Equals on boxed decimals compares numerically, so assigning 2.50 when
                    // 2.5 is stored counts as unchanged: the stored value and its scale stay as
                    // they were, and no dirty mark is added.
                    if (!object.Equals(Entity.CategoryCurrentScore, value))
                    {
                        Entity.CategoryCurrentScore = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryCurrentScoreChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryCurrentScore);
                }
            }
        }
        /// <summary>
        /// Raw colour key from the entity. OnInitialised maps it to CurrentScoreColorKPI once, and
        /// changing it afterwards leaves the KPI as it was.
        /// </summary>
        public string CategoryCurrentScoreColor
        {
            get { return (this.Entity == null) ? null : this.Entity.CategoryCurrentScoreColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCategoryCurrentScoreColorChanging(ref value);
                    if (!object.Equals(Entity.CategoryCurrentScoreColor, value))
                    {
                        Entity.CategoryCurrentScoreColor = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryCurrentScoreColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryCurrentScoreColor);
                }
            }
        }
        public string ActiveOverrideDescription
        {
            get { return (this.Entity == null) ? null : this.Entity.ActiveOverrideDescription; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnActiveOverrideDescriptionChanging(ref value);
                    if (!object.Equals(Entity.ActiveOverrideDescription, value))
                    {
                        Entity.ActiveOverrideDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnActiveOverrideDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.ActiveOverrideDescription);
                }
            }
        }
        /// <summary>
        /// Same numeric comparison as CategoryCurrentScore: values that differ only in trailing
        /// zeros do not count as a change.
        /// </summary>
        public decimal OverrideScore
        {
            get { return (this.Entity == null) ? decimal.Zero : this.Entity.OverrideScore; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOverrideScoreChanging(ref value);
                    if (!object.Equals(Entity.OverrideScore, value))
                    {
                        Entity.OverrideScore = value;
                        this.AddConditionalIsDirty();
                        this.OnOverrideScoreChanged();
                    }
                    this.RaisePropertyChanged(() => this.OverrideScore);
                }
            }
        }
        /// <summary>
        /// Raw colour key that OnInitialised maps to OverrideScoreColorKPI at construction. Later
        /// assignments do not remap it.
        /// </summary>
        public string OverrideScoreColor
        {
            get { return (this.Entity == null) ? null : this.Entity.OverrideScoreColor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOverrideScoreColorChanging(ref value);
                    if (!object.Equals(Entity.OverrideScoreColor, value))
                    {
                        Entity.OverrideScoreColor = value;
                        this.AddConditionalIsDirty();
                        this.OnOverrideScoreColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.OverrideScoreColor);
                }
            }
        }

        public string ActiveOverrideName
        {
            get { return (this.Entity == null) ? null : this.Entity.ActiveOverrideName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnActiveOverrideNameChanging(ref value);
                    if (!object.Equals(Entity.ActiveOverrideName, value))
                    {
                        Entity.ActiveOverrideName = value;
                        this.AddConditionalIsDirty();
                        this.OnActiveOverrideNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.ActiveOverrideName);
                }
            }
        }
        public string ActiveOverrideType
        {
            get { return (this.Entity == null) ? null : this.Entity.ActiveOverrideType; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnActiveOverrideTypeChanging(ref value);
                    if (!object.Equals(Entity.ActiveOverrideType, value))
                    {
                        Entity.ActiveOverrideType = value;
                        this.AddConditionalIsDirty();
                        this.OnActiveOverrideTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.ActiveOverrideType);
                }
            }
        }
        /// <summary>
        /// Kept in this view model rather than on the entity, so setting it never touches the
        /// wrapped response.
        /// </summary>
        public KPI OverrideScoreColorKPI
        {
            get { return _overrideScoreColorKPI ; }
            set
            {
                // Uses the base Set helper with the backing field.
                this.Set(() => this.OverrideScoreColorKPI, ref _overrideScoreColorKPI, value);
            }
        }
        public KPI CurrentScoreColorKPI
        {
            get { return _currentScoreColorKPI; }
            set
            {
                this.Set(() => this.CurrentScoreColorKPI, ref _currentScoreColorKPI, value);
            }
        }
        /// <summary>
        /// Read-only and derived: "Category" alone, or "Category &gt; Subcategory" when a
        /// subcategory is present.
        /// </summary>
        public string ActiveOverrideBreadcrumb
        {
            get { return _activeOverrideBreadcrumb; }
        }
        #endregion

        #region Constructor Region
        /// <summary>
        /// Creates a fresh empty entity. Unlike the entity-taking overload, it passes true as the
        /// third base argument and calls OnCreated before OnInitialised. With an empty entity the
        /// colour strings are normally blank, so the KPI fields stay unset.
        /// </summary>
        public SentinelOfficeVesselCategoryOverrideDetailResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new SentinelOfficeVesselCategoryOverrideDetailResponse(), context , true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Runs once per construction and derives all non-entity state. The colour keys are
        /// compared with ==, which is an exact, case-sensitive string match against the key string
        /// EnumsHelper returns for each SentinelDashboardColor member. A non-blank key that matches
        /// none of RED, BLUE or GREEN becomes KPI.NONE. A null, empty or whitespace key skips
        /// mapping entirely, so the field keeps whatever it held before.
        /// </summary>
        private void OnInitialised()
        {
            // Blank colours are left unmapped rather than set to NONE, so "no colour" and "unknown
            // colour" stay distinguishable.
            if (!String.IsNullOrWhiteSpace(CategoryCurrentScoreColor))
            {
                if (CategoryCurrentScoreColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.RED))
                {
                    _currentScoreColorKPI = KPI.Red;
                }
                else if (CategoryCurrentScoreColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.BLUE))
                {
                    _currentScoreColorKPI = KPI.BLUE;
                }
                else if (CategoryCurrentScoreColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.GREEN))
                {
                    _currentScoreColorKPI = KPI.Green;
                }
                else
                {
                    _currentScoreColorKPI = KPI.NONE;
                }
            }
            // Same three-way mapping as the current score, applied to the override colour.
            if (!String.IsNullOrWhiteSpace(OverrideScoreColor))
            {
                if (OverrideScoreColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.RED))
                {
                    _overrideScoreColorKPI = KPI.Red;
                }
                else if (OverrideScoreColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.BLUE))
                {
                    _overrideScoreColorKPI = KPI.BLUE;
                }
                else if (OverrideScoreColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.GREEN))
                {
                    _overrideScoreColorKPI = KPI.Green;
                }
                else
                {
                    _overrideScoreColorKPI= KPI.NONE;
                }
            }
            // The fields were assigned directly instead of through Set, so these notifications are
            // raised by hand.
            this.RaisePropertyChanged(() => CurrentScoreColorKPI);
            this.RaisePropertyChanged(() => OverrideScoreColor);
            // Starts from the category alone. For example, CategoryName "Safety" with a blank
            // SubcategoryName yields "Safety".
            _activeOverrideBreadcrumb = CategoryName;
            // Whitespace-only subcategories count as absent, so "Safety" with "  " still yields
            // just "Safety".
            if(!String.IsNullOrWhiteSpace(SubcategoryName))
            {
                // CategoryName "Safety" with SubcategoryName "Fire" gives "Safety > Fire". A null
                // CategoryName is concatenated as empty text, giving " > Fire".
                _activeOverrideBreadcrumb = CategoryName + " > " + SubcategoryName;
            }
            // The breadcrumb has no setter, so this explicit notification is how bound views learn
            // of the computed value.
            this.RaisePropertyChanged(() => ActiveOverrideBreadcrumb);
        }
        #endregion
        /// <summary>
        /// Optional extension hooks, one Changing/Changed pair per entity-backed property. Changing
        /// receives the incoming value by ref and may replace it before the comparison. Changed
        /// runs only after a real write. If no implementation exists, the calls are removed when
        /// compiled.
        /// </summary>
        partial void OnOfficeIdChanging(ref string value);
        partial void OnOfficeIdChanged();
        partial void OnOfficeNameChanging(ref string value);
        partial void OnOfficeNameChanged();
        partial void OnFleetIdChanging(ref string value);
        partial void OnFleetIdChanged();
        partial void OnFleetNameChanging(ref string value);
        partial void OnFleetNameChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnCategoryNameChanging(ref string value);
        partial void OnCategoryNameChanged();
        partial void OnSubcategoryNameChanging(ref string value);
        partial void OnSubcategoryNameChanged();
        partial void OnCategoryCurrentScoreChanging(ref decimal value);
        partial void OnCategoryCurrentScoreChanged();
        partial void OnCategoryCurrentScoreColorChanging(ref string value);
        partial void OnCategoryCurrentScoreColorChanged();
        partial void OnActiveOverrideDescriptionChanging(ref string value);
        partial void OnActiveOverrideDescriptionChanged();
        partial void OnOverrideScoreChanging(ref decimal value);
        partial void OnOverrideScoreChanged();
        partial void OnOverrideScoreColorChanging(ref string value);
        partial void OnOverrideScoreColorChanged();
        partial void OnActiveOverrideNameChanging(ref string value);
        partial void OnActiveOverrideNameChanged();
        partial void OnActiveOverrideTypeChanging(ref string value);
        partial void OnActiveOverrideTypeChanged();

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public SentinelOfficeVesselCategoryOverrideDetailResponseViewModel(SentinelOfficeVesselCategoryOverrideDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity and passes false as the third base argument. It skips OnCreated
        /// and goes straight to OnInitialised, so the KPIs and breadcrumb reflect the entity's
        /// values at this moment.
        /// </summary>
        public SentinelOfficeVesselCategoryOverrideDetailResponseViewModel(SentinelOfficeVesselCategoryOverrideDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Convenience overload that builds a new empty entity with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public SentinelOfficeVesselCategoryOverrideDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}

/*
 * Wraps one vessel sentinel value, with a vessel id, a total, a color string and a statistic date,
 * for display in a list. Each setter runs an optional Changing hook and compares with the entity.
 * Only on a real change does it mark the wrapper dirty and run the Changed hook, and it notifies
 * either way. OnInitialised maps the color string to a shield-icon KPI once and reads a security
 * permission. That permission plus a non-blank VesselId enables the command that navigates to the
 * vessel's rating detail. Constructors chain so that every path runs OnInitialised, but only the
 * isStartMarkingDirty constructor runs OnCreated.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class VesselSentinelValueViewModel : BaseEntityWrapper<VesselSentinelValue>
    {
        #region field
        /// <summary>
        /// Same backing state as in the score response wrapper; the KPI field is written only by
        /// OnInitialised.
        /// </summary>
        private KPI _shieldIconColorKPI;
        private bool _canShowVesselSentinelRating;
        private bool _isSelected;
        private BaseViewModel _vesselHealthDetail;
        private RelayCommand _openVesselHealthDetailCommand;
        #endregion

        #region entity mapped properties
        /// <summary>Gets or sets the VesselId property of the target entity (Entity). </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook can rewrite the value through ref before the comparison. Without an
                    // implementation in another part of the class, the call is removed at compile
                    // time.
                    OnVesselIdChanging(ref value);
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>Gets or sets the SentinelTotalValue property of the target entity (Entity). </summary>
        public decimal? SentinelTotalValue
        {
            get
            {
                return Entity == null ? null : Entity.SentinelTotalValue;
            }
            set
            {
                if (Entity != null)
                {
                    OnSentinelTotalValueChanging(ref value);
                    // Boxed decimals compare by value: 2.50 over a stored 2.5 is no change, so
                    // nothing is marked dirty and the entity keeps 2.5.
                    if (!Object.Equals(Entity.SentinelTotalValue, value))
                    {
                        Entity.SentinelTotalValue = value;
                        AddConditionalIsDirty();
                        OnSentinelTotalValueChanged();
                    }
                    RaisePropertyChanged(() => SentinelTotalValue);
                }
            }
        }

        /// <summary>Gets or sets the SentinelTotalValueColor property of the target entity (Entity). </summary>
        public string SentinelTotalValueColor
        {
            get
            {
                return Entity?.SentinelTotalValueColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnSentinelTotalValueColorChanging(ref value);
                    if (!Object.Equals(Entity.SentinelTotalValueColor, value))
                    {
                        Entity.SentinelTotalValueColor = value;
                        AddConditionalIsDirty();
                        OnSentinelTotalValueColorChanged();
                    }
                    RaisePropertyChanged(() => SentinelTotalValueColor);
                }
            }
        }

        /// <summary>
        /// Passes the entity's date through, and gives null when no entity is wrapped.
        /// </summary>
        public DateTime? StatDate
        {
            get
            {
                return Entity == null ? null : Entity.StatDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatDateChanging(ref value);
                    // DateTime equality compares ticks and ignores Kind. A UTC and a local value
                    // with the same ticks count as equal, so neither the stored Kind nor the dirty
                    // state changes.
                    if (!Object.Equals(Entity.StatDate, value))
                    {
                        Entity.StatDate = value;
                        AddConditionalIsDirty();
                        OnStatDateChanged();
                    }
                    RaisePropertyChanged(() => StatDate);
                }
            }
        }
        #endregion entity mapped properties

        #region constructor
        /// <summary>Initializes a new instance of the <see cref="VesselSentinelValueViewModel"/> class.</summary> 
        public VesselSentinelValueViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselSentinelValue(), context
            , isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised. The parameterless-entity constructor at the end
            // chains here, so it runs both.
            OnCreated();
            this.OnInitialised();
        }
        #endregion
        /// <summary>
        /// Read-only. Its value is set in OnInitialised and does not follow later changes to
        /// SentinelTotalValueColor.
        /// </summary>
        public KPI ShieldIconColorKPI
        {
            get
            {
                return _shieldIconColorKPI;
            }
        }

        public bool CanShowVesselSentinelRating
        {
            get
            {
                return _canShowVesselSentinelRating;
            }
            set
            {
                Set(() => CanShowVesselSentinelRating, ref _canShowVesselSentinelRating, value);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public BaseViewModel VesselHealthDetail
        {
            get
            {
                return _vesselHealthDetail;
            }
            set
            {
                Set(() => VesselHealthDetail, ref _vesselHealthDetail, value);
            }
        }

        public RelayCommand OpenVesselHealthDetailCommand
        {
            get
            {
                // Cached after the first read; the can-execute delegate checks the permission and
                // VesselId each time it is queried.
                return _openVesselHealthDetailCommand ?? (_openVesselHealthDetailCommand = new RelayCommand(NavigateVesselHealthDetail, CanNavigateVesselHealthDetail));
            }
        }

        #region Private methods
        private void OnInitialised()
        {
            // Blank colors and colors matching none of the three keys both end in the
            // not-available KPI.
            if (string.IsNullOrWhiteSpace(this.SentinelTotalValueColor))
            {
                _shieldIconColorKPI = KPI.KPI_NotAvailable;
            }
            else
            {
                // An exact, case-sensitive match against each enum key value in turn. For example,
                // a color equal to the Amber key skips the Red test and yields KPIAmber.
                if (this.SentinelTotalValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Red))
                {
                    _shieldIconColorKPI = KPI.KPI_Red;
                }
                else if (this.SentinelTotalValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Amber))
                {
                    _shieldIconColorKPI = KPI.KPIAmber;
                }
                else if (this.SentinelTotalValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Green))
                {
                    _shieldIconColorKPI = KPI.KPIGreen;
                }
                else
                {
                    _shieldIconColorKPI = KPI.KPI_NotAvailable;
                }
            }
            // The KPI has no setter, so its change is announced here.
            this.RaisePropertyChanged(() => ShieldIconColorKPI);
            // The permission is read once per instance; setting it through the property raises
            // PropertyChanged for bindings.
            this.CanShowVesselSentinelRating = VMService.ModuleService.GetSecurityKey(securityKey: "6BB5A332-F4D3-4106-9A13-1CB758FC3269").Permission;
        }

        /// <summary>
        /// The vessel's health detail opens for a row with a vessel, when the user may see the rating.
        /// </summary>
        private bool CanNavigateVesselHealthDetail()
        {
            return CanShowVesselSentinelRating && !string.IsNullOrWhiteSpace(VesselId);
        }

        private void NavigateVesselHealthDetail()
        {
            // The navigation parameter carries only this row's VesselId.
            SentinelDashboardNavigationParameter parameter = new SentinelDashboardNavigationParameter
            {
                VesselId = this.VesselId
            };
            VMService.ModuleNavigationService.Common.NavigateVesselSentinelRatingDetailView(this.NavigationContext, parameter);
        }

        #endregion Private methods
        #region override methods
        public override void Cleanup()
        {
            _openVesselHealthDetailCommand = null;
            // Unlike the score response wrapper, this goes through the property, so setting it to
            // null also raises PropertyChanged for VesselHealthDetail.
            if (this.VesselHealthDetail != null)
            {
                VesselHealthDetail.Cleanup();
                VesselHealthDetail = null;
            }
            // The base cleanup runs last, after the command and child view model are released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each Changing hook takes the same type as its property by ref, so an implementation can
        /// adjust the value, including to null for the nullable ones.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnSentinelTotalValueChanging(ref decimal? value);
        partial void OnSentinelTotalValueChanged();
        partial void OnSentinelTotalValueColorChanging(ref string value);
        partial void OnSentinelTotalValueColorChanged();
        partial void OnStatDateChanging(ref DateTime? value);
        partial void OnStatDateChanged();

        /// <summary>
        /// Chains to the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public VesselSentinelValueViewModel(VesselSentinelValue entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The positional arguments match the named ones in the first constructor: not new, dirty
        /// marking as given, and validation on property change.
        /// </summary>
        public VesselSentinelValueViewModel(VesselSentinelValue entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Only OnInitialised runs for an existing entity, so the KPI and permission reflect
            // the entity's current values; OnCreated is not called on this path.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the isStartMarkingDirty constructor with true, so a fresh entity gets both
        /// OnCreated and OnInitialised.
        /// </summary>
        public VesselSentinelValueViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}

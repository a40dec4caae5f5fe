/*
 * Wraps a vessel's sentinel score response for display. Three properties pass straight through to
 * the entity. At construction, OnInitialised turns the stored color string into a KPI value for
 * the shield icon and reads a security permission into CanShowVesselSentinelRating. That
 * permission, together with a non-blank VesselId, enables OpenVesselHealthDetailCommand, which
 * navigates with a parameter holding only the VesselId. The KPI is worked out once, so later color
 * changes leave it as it was. Cleanup drops the cached command and cleans up any child view model
 * before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class VesselSentinelScoreResponseViewModel : BaseEntityWrapper<VesselSentinelScoreResponse>
    {
        #region field
        /// <summary>
        /// Written only by OnInitialised and exposed read-only through ShieldIconColorKPI.
        /// </summary>
        private KPI _shieldIconColorKPI;
        private bool _canShowVesselSentinelRating;
        private bool _isSelected;
        private BaseViewModel _vesselHealthDetail;
        private RelayCommand _openVesselHealthDetailCommand;
        #endregion

        #region constructor
        /// <summary>
        /// The base constructor runs first, so Entity is set before OnInitialised reads the color.
        /// </summary>
        public VesselSentinelScoreResponseViewModel(VesselSentinelScoreResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>Initializes a new instance of the <see cref="VesselSentinelScoreResponseViewModel"/> class.</summary> 
        public VesselSentinelScoreResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselSentinelScoreResponse(), context
            , isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }
        #endregion

        #region entity mapped properties

        /// <summary>
        /// These setters have no Changing or Changed hooks. They only compare, store, mark dirty on
        /// change and notify.
        /// </summary>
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
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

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
                    // Object.Equals on boxed decimals compares numeric value, so 1.00 over a
                    // stored 1.0 counts as no change: nothing is marked dirty and the stored 1.0
                    // keeps its scale.
                    if (!Object.Equals(Entity.SentinelTotalValue, value))
                    {
                        Entity.SentinelTotalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SentinelTotalValue);
                }
            }
        }

        /// <summary>
        /// Setting this after construction does not re-run OnInitialised, so ShieldIconColorKPI
        /// keeps the value worked out from the original color.
        /// </summary>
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
                    if (!Object.Equals(Entity.SentinelTotalValueColor, value))
                    {
                        Entity.SentinelTotalValueColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SentinelTotalValueColor);
                }
            }
        }


        #endregion entity mapped properties

        #region Private Methods
        private void OnInitialised()
        {
            // A null, empty or whitespace color falls to the not-available KPI without any
            // comparison.
            if (string.IsNullOrWhiteSpace(this.SentinelTotalValueColor))
            {
                _shieldIconColorKPI = KPI.KPI_NotAvailable;
            }
            else
            {
                // The string must equal the enum's key value exactly, in case and spacing, because
                // == is ordinal. A color matching none of the three keys ends in the last else and
                // shows as not available.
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
            // ShieldIconColorKPI has no setter, so the change has to be announced here for bound
            // icons to refresh.
            this.RaisePropertyChanged(() => ShieldIconColorKPI);

            // The permission is read once per instance, at construction. Going through the
            // property's Set notifies bindings of the new value.
            this.CanShowVesselSentinelRating = VMService.ModuleService.GetSecurityKey(securityKey: "6BB5A332-F4D3-4106-9A13-1CB758FC3269").Permission;
        }
        #endregion

        #region public properties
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
                // Created on first use and cached. Cleanup clears the field, so a read after
                // Cleanup builds a fresh command.
                return _openVesselHealthDetailCommand ?? (_openVesselHealthDetailCommand = new RelayCommand(NavigateVesselHealthDetail, CanNavigateVesselHealthDetail));
            }
        }
        #endregion
        #region override methods
        /// <summary>
        /// The cached command is dropped, and the child view model is cleaned up and released
        /// before the base class cleans up itself.
        /// </summary>
        public override void Cleanup()
        {
            _openVesselHealthDetailCommand = null;
            // The backing field is written directly here, so no PropertyChanged is raised for
            // VesselHealthDetail.
            if (_vesselHealthDetail != null)
            {
                _vesselHealthDetail.Cleanup();
                _vesselHealthDetail = null;
            }
            base.Cleanup();
        }
        #endregion

        #region commands
        /// <summary>
        /// The vessel's health detail opens for a row with a vessel, when the user may see the rating.
        /// </summary>
        private bool CanNavigateVesselHealthDetail()
        {
            return CanShowVesselSentinelRating && !string.IsNullOrWhiteSpace(VesselId);
        }

        private void NavigateVesselHealthDetail()
        {
            // Only VesselId is passed on; the target view gets nothing else from this row.
            SentinelDashboardNavigationParameter parameter = new SentinelDashboardNavigationParameter
            {
                VesselId = this.VesselId
            };
            VMService.ModuleNavigationService.Common.NavigateVesselSentinelRatingDetailView(this.NavigationContext, parameter);
        }
        #endregion
    }
}

/*
 * Wraps a VettingApproverSummary entity as a bindable view model. It adds page-context flags
 * (sign-off page, read-only, company-maintainer origin, source module), logo display state and a
 * vessel-service selection flag, and each setter notifies through Set. VettingStatusKPI is the one
 * derived value: it is worked out from the entity's status short code on every read and has no
 * backing field or setter. Bindings therefore see a new KPI only when
 * RaisePropertyChangePropertiesAtUpdate is called after the entity changes, and that call also
 * re-announces the context flags.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public partial class CompanyMaintainerParameterWrapper : BaseEntityWrapper<VettingApproverSummary>
    {
        #region constructor
        #endregion
        #region Fields
        private bool _isCalledFromSignOffPage;
        private bool _isReadOnly;
        #endregion

        #region Properties

        public bool IsCalledFromSignOffPage
        {
            get => _isCalledFromSignOffPage;
            set => Set(() => IsCalledFromSignOffPage, ref _isCalledFromSignOffPage, value);
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => Set(() => IsReadOnly, ref _isReadOnly, value);
        }

        /// <summary>
        /// Parses the short code with EnumsHelper.GetEnumById and maps it one-to-one onto the KPI
        /// enum. A null entity, a blank or whitespace short code, or a parsed value that matches
        /// none of the seven cases all return Requested. For example, a blank code and a code for
        /// Requested show the same KPI.
        /// </summary>
        public VettingStatusKPI VettingStatusKPI
        {
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.VettingStatusShortCode))
                {
                    var enumShortCode = EnumsHelper.GetEnumById<VettingStatusEnum>(Entity.VettingStatusShortCode);
                    switch (enumShortCode)
                    {
                        case VettingStatusEnum.Requested:
                            return VettingStatusKPI.Requested;
                        case VettingStatusEnum.ReadyForVetting:
                            return VettingStatusKPI.ReadyForVetting;
                        case VettingStatusEnum.VettingInProgress:
                            return VettingStatusKPI.VettingInProgress;
                        case VettingStatusEnum.PendingSignOff:
                            return VettingStatusKPI.PendingSignOff;
                        case VettingStatusEnum.Approved:
                            return VettingStatusKPI.Approved;
                        case VettingStatusEnum.Rejected:
                            return VettingStatusKPI.Rejected;
                        case VettingStatusEnum.Cancelled:
                            return VettingStatusKPI.Cancelled;
                    }
                }
                return VettingStatusKPI.Requested;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Call this after the entity has been replaced or updated. Nothing else shown notifies a
        /// change to VettingStatusKPI. SourceModule, CompanyLogo, IsLogoAvailable and
        /// IsVesselServiceSelected are not re-announced here, so their bindings update only through
        /// their own setters.
        /// </summary>
        public void RaisePropertyChangePropertiesAtUpdate()
        {
            RaisePropertyChanged(() => IsCalledFromSignOffPage);
            RaisePropertyChanged(() => IsReadOnly);
            RaisePropertyChanged(() => IsFromCompanyMaintainer);
            RaisePropertyChanged(() => VettingStatusKPI);
        }
        #endregion

        private bool _isFromCompanyMaintainer;
        private string _sourceModule;

        public bool IsFromCompanyMaintainer
        {
            get { return _isFromCompanyMaintainer; }
            set { Set(() => IsFromCompanyMaintainer, ref _isFromCompanyMaintainer, value); }
        }

        public string SourceModule
        {
            get { return _sourceModule; }
            set { Set(() => SourceModule, ref _sourceModule, value); }
        }

        private bool _isLogoAvailable;
        private System.Windows.Media.ImageSource _companyLogo;
        private bool _isVesselServiceSelected;

        /// <summary>
        /// Kept separately from CompanyLogo, and neither setter updates the other. A caller that
        /// loads or clears the logo has to set both so the view stays consistent.
        /// </summary>
        public bool IsLogoAvailable
        {
            get { return _isLogoAvailable; }
            set { Set(() => IsLogoAvailable, ref _isLogoAvailable, value); }
        }

        public System.Windows.Media.ImageSource CompanyLogo
        {
            get { return _companyLogo; }
            set { Set(() => CompanyLogo, ref _companyLogo, value); }
        }

        public bool IsVesselServiceSelected
        {
            get { return _isVesselServiceSelected; }
            set { Set(() => IsVesselServiceSelected, ref _isVesselServiceSelected, value); }
        }
    }
}

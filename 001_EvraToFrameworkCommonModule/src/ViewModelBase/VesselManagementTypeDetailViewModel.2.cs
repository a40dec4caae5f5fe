using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Exceptions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationManager;
using EvraTo.Framework.Common.ViewModel;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselManagementTypeDetail for editing. Owner and client company details are loaded
    /// on demand, per label, through GetCompanyDetailCommand and kept in four slots.
    /// </summary>
    public class VesselManagementTypeDetailViewModel : BaseEntityWrapper<VesselManagementTypeDetail>
    {
        #region Fields

        #region Command
        private RelayCommand _openAttachmentsCommand = null;
        #endregion

        #region Get Company specific
        private RelayCommand<string> _getCompanyDetailCommand;
        private CompanyEntityDetailsViewModel _vesselOwner;
        private CompanyEntityDetailsViewModel _vesselRegisteredOwner;
        private CompanyEntityDetailsViewModel _companyGroupEffectiveClient;
        private CompanyEntityDetailsViewModel _vesselBeneficiaryOwner;
        #endregion

        #endregion

        #region Properties

        #region Shadow Properties

        public string VesselManagementId
        {
            get => Entity?.VesselManagementId;
            set
            {
                if (Entity != null)
                {
                    // This setter pattern applies to every shadow property. With no Entity the
                    // value is dropped and nothing is raised. Dirty marking happens only on a real
                    // change, but PropertyChanged is raised every time, so bindings re-read the
                    // stored value.
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        public string VesselManagementType
        {
            get => Entity?.VesselManagementType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementType, value))
                    {
                        Entity.VesselManagementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementType);
                }
            }
        }

        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public DateTime? ManagementStartDate
        {
            get => Entity?.ManagementStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        public DateTime? ManagementEndDate
        {
            get => Entity?.ManagementEndDate;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        public int AttachmentCount
        {
            // With no Entity the count reads 0, so HasAttachments is false.
            get => Entity?.AttachmentCount ?? default(int);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public string OwnerId
        {
            get => Entity?.OwnerId;
            set
            {
                if (Entity != null)
                {
                    // The changing hook takes value by ref, so it can replace the value before the
                    // equality check. The changed hook runs only after a real change, following
                    // dirty marking.
                    OnOwnerIdChanging(ref value);
                    if (!Equals(Entity.OwnerId, value))
                    {
                        Entity.OwnerId = value;
                        AddConditionalIsDirty();
                        OnOwnerIdChanged();
                    }
                    RaisePropertyChanged(() => OwnerId);
                }
            }
        }
        public string OwnerName
        {
            get => Entity?.OwnerName;
            set
            {
                if (Entity != null)
                {
                    OnOwnerNameChanging(ref value);
                    if (!Equals(Entity.OwnerName, value))
                    {
                        Entity.OwnerName = value;
                        AddConditionalIsDirty();
                        OnOwnerNameChanged();
                    }
                    RaisePropertyChanged(() => OwnerName);
                }
            }
        }
        public string EffectiveGroupClientId
        {
            get => Entity?.EffectiveGroupClientId;
            set
            {
                if (Entity != null)
                {
                    OnEffectiveGroupClientIdChanging(ref value);
                    if (!Equals(Entity.EffectiveGroupClientId, value))
                    {
                        Entity.EffectiveGroupClientId = value;
                        AddConditionalIsDirty();
                        OnEffectiveGroupClientIdChanged();
                    }
                    RaisePropertyChanged(() => EffectiveGroupClientId);
                }
            }
        }
        public string EffectiveGroupClientName
        {
            get => Entity?.EffectiveGroupClientName;
            set
            {
                if (Entity != null)
                {
                    OnEffectiveGroupClientNameChanging(ref value);
                    if (!Equals(Entity.EffectiveGroupClientName, value))
                    {
                        Entity.EffectiveGroupClientName = value;
                        AddConditionalIsDirty();
                        OnEffectiveGroupClientNameChanged();
                    }
                    RaisePropertyChanged(() => EffectiveGroupClientName);
                }
            }
        }
        public string RegisteredOwnerId
        {
            get => Entity?.RegisteredOwnerId;
            set
            {
                if (Entity != null)
                {
                    OnRegisteredOwnerIdChanging(ref value);
                    if (!Equals(Entity.RegisteredOwnerId, value))
                    {
                        Entity.RegisteredOwnerId = value;
                        AddConditionalIsDirty();
                        OnRegisteredOwnerIdChanged();
                    }
                    RaisePropertyChanged(() => RegisteredOwnerId);
                }
            }
        }
        public string RegisteredOwnerName
        {
            get => Entity?.RegisteredOwnerName;
            set
            {
                if (Entity != null)
                {
                    OnRegisteredOwnerNameChanging(ref value);
                    if (!Equals(Entity.RegisteredOwnerName, value))
                    {
                        Entity.RegisteredOwnerName = value;
                        AddConditionalIsDirty();
                        OnRegisteredOwnerNameChanged();
                    }
                    RaisePropertyChanged(() => RegisteredOwnerName);
                }
            }
        }
        public string BeneficiaryOwnerId
        {
            get => Entity?.BeneficiaryOwnerId;
            set
            {
                if (Entity != null)
                {
                    OnBeneficiaryOwnerIdChanging(ref value);
                    if (!Equals(Entity.BeneficiaryOwnerId, value))
                    {
                        Entity.BeneficiaryOwnerId = value;
                        AddConditionalIsDirty();
                        OnBeneficiaryOwnerIdChanged();
                    }
                    RaisePropertyChanged(() => BeneficiaryOwnerId);
                }
            }
        }
        public string BeneficiaryOwnerName
        {
            get => Entity?.BeneficiaryOwnerName;
            set
            {
                if (Entity != null)
                {
                    OnBeneficiaryOwnerNameChanging(ref value);
                    if (!Equals(Entity.BeneficiaryOwnerName, value))
                    {
                        Entity.BeneficiaryOwnerName = value;
                        AddConditionalIsDirty();
                        OnBeneficiaryOwnerNameChanged();
                    }
                    RaisePropertyChanged(() => BeneficiaryOwnerName);
                }
            }
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The overloads that take an entity pass false as the third base argument. The overloads
        /// that build a new VesselManagementTypeDetail pass true. isStartMarkingDirty defaults to
        /// true in the shorter overloads.
        /// </summary>
        public VesselManagementTypeDetailViewModel(VesselManagementTypeDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public VesselManagementTypeDetailViewModel(VesselManagementTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public VesselManagementTypeDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        public VesselManagementTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementTypeDetail()
                   , context
                   , true
                   , isStartMarkingDirty
                   , true)
        { }

        public VesselManagementTypeDetailViewModel() : base()
        {
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// All the hooks are empty, so the setters store the incoming value as given.
        /// </summary>
        private void OnBeneficiaryOwnerNameChanged() { }
        private void OnBeneficiaryOwnerNameChanging(ref string value) { }
        private void OnBeneficiaryOwnerIdChanged() { }
        private void OnBeneficiaryOwnerIdChanging(ref string value) { }
        private void OnRegisteredOwnerNameChanged() { }
        private void OnRegisteredOwnerNameChanging(ref string value) { }
        private void OnRegisteredOwnerIdChanged() { }
        private void OnRegisteredOwnerIdChanging(ref string value) { }
        private void OnEffectiveGroupClientNameChanged() { }
        private void OnEffectiveGroupClientNameChanging(ref string value) { }
        private void OnEffectiveGroupClientIdChanged() { }
        private void OnEffectiveGroupClientIdChanging(ref string value) { }
        private void OnOwnerNameChanged() { }
        private void OnOwnerNameChanging(ref string value) { }
        private void OnOwnerIdChanged() { }
        private void OnOwnerIdChanging(ref string value) { }
        #endregion

        #region Public Functions

        #region Commands
        /// <summary>
        /// Each command is created on first access and then reused.
        /// </summary>
        public RelayCommand OpenAttachmentsCommand => _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments));
        public RelayCommand<string> GetCompanyDetailCommand => _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
        #endregion

        #region Other Public Members

        #region Get Company Specific
        public bool HasAttachments => AttachmentCount > 0;
        public CompanyEntityDetailsViewModel VesselOwner
        {
            get
            {
                return _vesselOwner;
            }
            set
            {
                Set(() => VesselOwner, ref _vesselOwner, value);
            }
        }
        public CompanyEntityDetailsViewModel VesselRegisteredOwner
        {
            get
            {
                return _vesselRegisteredOwner;
            }
            set
            {
                Set(() => VesselRegisteredOwner, ref _vesselRegisteredOwner, value);
            }
        }
        public CompanyEntityDetailsViewModel CompanyGroupEffectiveClient
        {
            get
            {
                return _companyGroupEffectiveClient;
            }
            set
            {
                Set(() => CompanyGroupEffectiveClient, ref _companyGroupEffectiveClient, value);
            }
        }
        public CompanyEntityDetailsViewModel VesselBeneficiaryOwner
        {
            get
            {
                return _vesselBeneficiaryOwner;
            }
            set
            {
                Set(() => VesselBeneficiaryOwner, ref _vesselBeneficiaryOwner, value);
            }
        }
        #endregion
        #endregion

        #endregion

        #region Commands Implementation

        #region Private Helpers
        /// <summary>
        /// ParentId comes from the base ID. SourceId repeats VesselManagementId, which
        /// GetAttachmentParameters also sends as its own SourceId.
        /// </summary>
        private void OpenAttachments()
        {
            var arguments = new Dictionary<string, object>
            {
                { "ParentId", ID},
                { "SourceId", VesselManagementId },
                { "AttachmentParameters", GetAttachmentParameters()}
            };
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, arguments);
        }
        /// <summary>
        /// The add, edit and delete ids here equal the key CanUpdate checks, and the view id equals
        /// the key CanView checks. Change them together, or the ids the dialog is given and its
        /// permission callbacks will refer to different keys.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.VesselManagementInformation,
                Category = DocumentCategory.ManagementType,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Vessel),
                SourceId = VesselManagementId,
                IsLinkButtonVisible = false,
                AddAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                EditAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                DeleteAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                ViewAttachmentSecurityId = "4093A581-F7BB-469F-A5CD-2A7035A6062E",
                ModuleName = "Vessel",
                CanAddFunc = CanUpdate,
                CanEditFunc = CanUpdate,
                CanDeleteFunc = CanUpdate,
                CanViewFunc = CanView,
                EtxId = "GLAS00000187"
            };
        }
        /// <summary>
        /// The permission is read on every call and the argument is ignored. Nothing is cached
        /// here.
        /// </summary>
        private bool CanUpdate(object arg)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "633F1FFD-FAA6-4163-A9F9-80043C364BA6").Permission;
        }
        private bool CanView(object arg)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "4093A581-F7BB-469F-A5CD-2A7035A6062E").Permission;
        }

        private void GetCompanyDetail(string selectedOwnerType)
        {
            // Details load only for one of the four exact, case-sensitive labels "Owner",
            // "Beneficiary Owner", "Registered Owner" and "Effective Group Client", and only while
            // that label's slot is still null. Once a slot is filled it is not reloaded here, even
            // if the matching id changes later. Any other label, or a null or blank one, does
            // nothing.
            if (!string.IsNullOrWhiteSpace(selectedOwnerType) && ((selectedOwnerType.Equals("Owner") && VesselOwner == null) || (selectedOwnerType.Equals("Beneficiary Owner") && VesselBeneficiaryOwner == null) || (selectedOwnerType.Equals("Registered Owner") && VesselRegisteredOwner == null) || (selectedOwnerType.Equals("Effective Group Client") && CompanyGroupEffectiveClient == null)))
                GetCompanyDetailById(selectedOwnerType);
        }

        private async Task GetCompanyDetailById(string selectedOwnerType)
        {
            // Busy is added before anything can throw and removed in the finally block, so the
            // busy count stays balanced when the load succeeds, fails or is cancelled.
            AddIsBusy();
            // The previous token is released before a new one is created, so this request works
            // with the token that is current at its start.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            string companyId = null;
            CompanyEntityDetails company = null;

            if (!string.IsNullOrWhiteSpace(selectedOwnerType))
            {
                companyId = GetSelectedCompanyType(selectedOwnerType);
            }

            // A cancelled load is swallowed and leaves company null, so no slot is assigned. Any
            // other exception still passes through the finally block before leaving.
            try
            {
                // A blank id, or a label GetSelectedCompanyType does not recognise, skips the
                // service call entirely.
                if (!string.IsNullOrWhiteSpace(companyId))
                {
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The result goes to the slot for the label. This chain, the null check in
            // GetCompanyDetail and GetSelectedCompanyType must all use the same four strings, or a
            // load is skipped or its result dropped.
            if (company != null)
            {
                if (selectedOwnerType.Equals("Owner"))
                {
                    VesselOwner = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
                else if (selectedOwnerType.Equals("Beneficiary Owner"))
                {
                    VesselBeneficiaryOwner = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
                else if (selectedOwnerType.Equals("Registered Owner"))
                {
                    VesselRegisteredOwner = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
                else if (selectedOwnerType.Equals("Effective Group Client"))
                {
                    CompanyGroupEffectiveClient = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Maps a label to the matching id property. Returns null for an unknown label, and also
        /// when Entity is null, since the id getters read through Entity?.
        /// </summary>
        private string GetSelectedCompanyType(string selectedOwnerType)
        {
            if (!string.IsNullOrWhiteSpace(selectedOwnerType))
            {
                if (selectedOwnerType.Equals("Owner"))
                {
                    return OwnerId;
                }
                else if (selectedOwnerType.Equals("Beneficiary Owner"))
                {
                    return BeneficiaryOwnerId;
                }
                else if (selectedOwnerType.Equals("Registered Owner"))
                {
                    return RegisteredOwnerId;
                }
                else if (selectedOwnerType.Equals("Effective Group Client"))
                {
                    return EffectiveGroupClientId;
                }
            }

            return null;
        }
        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// Only the attachments command is cleared, so a later access builds a new one. The company
        /// command and any loaded company details stay set.
        /// </summary>
        public override void Cleanup()
        {
            _openAttachmentsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

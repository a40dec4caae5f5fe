/*
 * Exposes the fields of a vessel management type detail as bindable properties that write straight
 * through to the wrapped entity. It also holds the four company detail slots and the constructors.
 * Each shadow setter updates the entity, asks the base to mark it dirty, then raises
 * PropertyChanged. The owner and client setters also pass through paired changing and changed
 * hooks. The four owner and client id properties are what GetSelectedCompanyType reads when
 * GetCompanyDetailCommand resolves a label. The fetched company then lands in the matching slot
 * declared here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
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
    public partial class VesselManagementTypeDetailViewModel : BaseEntityWrapper<VesselManagementTypeDetail>
    {

        #region Fields
        #region Command
        #endregion
        #region Get Company specific
        #endregion

        #endregion

        #region Properties

        #region Shadow Properties

        /// <summary>
        /// Besides being stored, this id is sent as SourceId both in the attachments dialog
        /// parameters and inside the attachment parameters, so whatever value it holds when the
        /// dialog opens, including null, is what the dialog receives.
        /// </summary>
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
                        // The entity is written before the dirty call, so whatever the base does
                        // there already sees the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        /// <summary>
        /// Plain write-through with no hooks. Only the four id properties further down take part in
        /// company lookups.
        /// </summary>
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

        /// <summary>
        /// Not one of the four labels GetSelectedCompanyType knows, so GetCompanyDetailCommand
        /// never fetches company details for this id.
        /// </summary>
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

        /// <summary>
        /// Equals boxes both ints and compares them by value, so assigning the same count, such as
        /// 3 over a stored 3, writes nothing and marks nothing dirty.
        /// </summary>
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

        /// <summary>
        /// GetSelectedCompanyType returns this id for the label "Owner". Changing it does not clear
        /// VesselOwner, and GetCompanyDetail skips the lookup while VesselOwner is set, so details
        /// loaded for an earlier id stay in place.
        /// </summary>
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
                    // Worked case: with "A" stored, assigning "A" writes nothing, marks nothing
                    // dirty and skips the changed hook, yet PropertyChanged still fires. Assigning
                    // "B" writes, marks dirty, runs the changed hook, then raises.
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
        /// <summary>
        /// Stored and raised like the other names but never read by the lookup code. The fetched
        /// company view model is a separate object and does not update this name.
        /// </summary>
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
        /// <summary>
        /// Read for the label "Effective Group Client". A fetch with this id fills
        /// CompanyGroupEffectiveClient, not a slot named after this property.
        /// </summary>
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
        /// <summary>
        /// Read for the label "Registered Owner", and the result goes to VesselRegisteredOwner. A
        /// blank or whitespace id makes the lookup skip the service call and leave that slot null.
        /// </summary>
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
        /// <summary>
        /// Read for the label "Beneficiary Owner", and the result goes to VesselBeneficiaryOwner.
        /// </summary>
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

        /// <summary>
        /// Unlike the VesselManagementTypeViewModel constructors, nothing runs after the base call,
        /// so no derived state is computed at construction.
        /// </summary>
        public VesselManagementTypeDetailViewModel(VesselManagementTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public VesselManagementTypeDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Whatever defaults the new entity carries, the four company ids must be set to non-blank
        /// values before GetCompanyDetailCommand will call the service for any label.
        /// </summary>
        public VesselManagementTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementTypeDetail()
                   , context
                   , true
                   , isStartMarkingDirty
                   , true)
        { }

        /// <summary>
        /// Passes nothing to the base, so Entity comes only from what the base sets. While it is
        /// null every shadow getter returns null, or 0 for AttachmentCount, and every setter does
        /// nothing.
        /// </summary>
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
        #endregion

        #region Other Public Members

        #region Get Company Specific
        /// <summary>
        /// Computed from AttachmentCount and never raised on its own. The AttachmentCount setter
        /// notifies only AttachmentCount, so a binding on this property picks up a new count only
        /// when it re-reads for another reason. For example, a count of 0 gives false and 2 gives
        /// true.
        /// </summary>
        public bool HasAttachments => AttachmentCount > 0;
        /// <summary>
        /// Filled by GetCompanyDetailById for the label "Owner". While non-null it makes
        /// GetCompanyDetail skip that label, so assigning null is what lets the next command call
        /// fetch again.
        /// </summary>
        public CompanyEntityDetailsViewModel VesselOwner
        {
            get
            {
                return _vesselOwner;
            }
            set
            {
                // MvvmLight's Set compares the old and new values and raises PropertyChanged only
                // when they differ. The shadow setters above raise on every assignment instead.
                Set(() => VesselOwner, ref _vesselOwner, value);
            }
        }
        /// <summary>
        /// Filled for the label "Registered Owner" from RegisteredOwnerId. While non-null it blocks
        /// further lookups for that label.
        /// </summary>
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
        /// <summary>
        /// Filled for the label "Effective Group Client" from EffectiveGroupClientId. While
        /// non-null it blocks further lookups for that label.
        /// </summary>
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
        /// <summary>
        /// Filled for the label "Beneficiary Owner" from BeneficiaryOwnerId. While non-null it
        /// blocks further lookups for that label.
        /// </summary>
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
        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// Only the attachments command is cleared, so a later access builds a new one. The company
        /// command and any loaded company details stay set.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the field is enough to reset the command, because the
            // OpenAttachmentsCommand getter builds a new RelayCommand whenever this field is null.
            _openAttachmentsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

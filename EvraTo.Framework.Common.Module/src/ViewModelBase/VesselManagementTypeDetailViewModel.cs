/*
 * Wraps a vessel management type detail entity for binding, with editable management dates, an
 * attachments dialog and owner company details loaded on demand. Each date setter does nothing
 * without an entity, marks the wrapper dirty only when the value really changes, and raises
 * property change either way. The attachments command builds navigation parameters whose add, edit
 * and delete rights share one security key and CanUpdate, while viewing uses another key and
 * CanView. The company detail command takes one of four owner labels, finds the matching company
 * id and fetches it at most once per label. The result is kept in that label's own view model
 * property.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementTypeDetailViewModel : BaseEntityWrapper<VesselManagementTypeDetail>
    {
        #region Public Properties

        public DateTime? ManagementStartDate
        {
            get { return Entity?.ManagementStartDate; }
            // With a null Entity the assignment is dropped silently and no change notification is
            // raised.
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
            get { return Entity?.ManagementEndDate; }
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

        /// <summary>
        /// Created on first access and then reused, so bindings always see the same command
        /// instance.
        /// </summary>
        public RelayCommand OpenAttachmentsCommand
        {
            get { return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments)); }
        }

        public RelayCommand<string> GetCompanyDetailCommand
        {
            get { return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail)); }
        }

        #endregion

        #region Command Handlers

        private RelayCommand _openAttachmentsCommand;
        private RelayCommand<string> _getCompanyDetailCommand;

        private void OpenAttachments()
        {
            // SourceId is the vessel management id and is also set inside the attachment
            // parameters, while ParentId is this detail's own ID.
            var parameters = new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"SourceId", VesselManagementId},
                {"AttachmentParameters", GetAttachmentParameters()}
            };

            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, parameters);
        }

        private AttachmentParameters GetAttachmentParameters()
        {
            // The security ids here are the same keys CanUpdate and CanView query, so the dialog's
            // ids and its permission delegates test the same rights.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.Vessel_Management,
                Category = DocumentCategory.RepairAdaptationHSE,
                DctId = DocumentCategoryType.OtherAttachments.GetKeyValue(),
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
        /// The argument is ignored, and the permission is read from the "Vessel" module key each
        /// time it is called.
        /// </summary>
        private bool CanUpdate(object arg)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "633F1FFD-FAA6-4163-A9F9-80043C364BA6").Permission;
        }

        private bool CanView(object arg)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "4093A581-F7BB-469F-A5CD-2A7035A6062E").Permission;
        }

        #endregion

        #region Company Details

        private CompanyEntityDetailsViewModel _vesselOwner;
        private CompanyEntityDetailsViewModel _vesselRegisteredOwner;
        private CompanyEntityDetailsViewModel _companyGroupEffectiveClient;
        private CompanyEntityDetailsViewModel _vesselBeneficiaryOwner;

        /// <summary>
        /// Labels are compared exactly and are case-sensitive. A load starts only when the matching
        /// view model is still null, so picking an already-loaded owner type again does nothing.
        /// The task is not awaited, so this returns before the fetch finishes.
        /// </summary>
        private void GetCompanyDetail(string selectedOwnerType)
        {
            if (!string.IsNullOrWhiteSpace(selectedOwnerType)
                && ((selectedOwnerType.Equals("Owner") && VesselOwner == null)
                    || (selectedOwnerType.Equals("Beneficiary Owner") && VesselBeneficiaryOwner == null)
                    || (selectedOwnerType.Equals("Registered Owner") && VesselRegisteredOwner == null)
                    || (selectedOwnerType.Equals("Effective Group Client") && CompanyGroupEffectiveClient == null)))
            {
                var task = GetCompanyDetailById(selectedOwnerType);
            }
        }

        private async Task GetCompanyDetailById(string selectedOwnerType)
        {
            // The busy count is raised before the first await and lowered in finally, so it stays
            // balanced whether the fetch completes, is cancelled or throws.
            AddIsBusy();
            // The current cancellation token is replaced with a fresh one, which this fetch then
            // passes to the service.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            string companyId = null;
            CompanyEntityDetails company = null;

            if (!string.IsNullOrWhiteSpace(selectedOwnerType))
            {
                companyId = GetSelectedCompanyType(selectedOwnerType);
            }

            try
            {
                // A blank or missing id for the chosen label skips the service call, leaving
                // company null so no property is assigned.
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

            // For example, "Registered Owner" with a RegisteredOwnerId that returns a company sets
            // VesselRegisteredOwner. After that, GetCompanyDetail will not fetch that label again.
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
        /// Maps an owner label to the id property of the same role, and returns null for a blank or
        /// unrecognised label.
        /// </summary>
        private string GetSelectedCompanyType(string selectedOwnerType)
        {
            if (!string.IsNullOrWhiteSpace(selectedOwnerType))
            {
                if (selectedOwnerType.Equals("Owner"))
                {
                    return OwnerId;
                }
                if (selectedOwnerType.Equals("Beneficiary Owner"))
                {
                    return BeneficiaryOwnerId;
                }
                if (selectedOwnerType.Equals("Registered Owner"))
                {
                    return RegisteredOwnerId;
                }
                if (selectedOwnerType.Equals("Effective Group Client"))
                {
                    return EffectiveGroupClientId;
                }
            }

            return null;
        }
        #endregion
    }
}

/*
 * Edits a vessel's management record through the Welneren* fields of its base detail view model.
 * The constructor picks the office limit from the record or from the caller's default, then builds
 * three company lookups. Each lookup's selection callback writes the chosen company id into the
 * owner, beneficial owner or registered owner field. Once initialised, the view model registers
 * validations for management type, dates, name, office limit and three authority levels that must
 * rise in order. On save it trims the name, copies the office limit into the record field and
 * sends the record with VessaCompEntity to the marine API. Cleanup tears down the lookups before
 * the base cleanup runs.
 */
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel;
using VesselManagementDetail = EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class VesselManagementAddEditViewModel : VesselManagementDetailResponseViewModel
    {
        #region Private
        /// <summary>
        /// Backing value for OfficeLimit; the constructor writes it directly, skipping the setter
        /// that copies it into WelnerenAuthOfficeLimit.
        /// </summary>
        decimal? _officeLimit;
        CompanyLookupControlViewModel _ownerLookup;
        CompanyLookupControlViewModel _beneficiaryOwnerLookup;
        CompanyLookupControlViewModel _registeredOwnerLookup;
        /// <summary>
        /// Sent as Vessaccomp with every save; this class only reads it there and clears it in
        /// Cleanup, so it is filled from outside through VessaCompEntity.
        /// </summary>
        VessaccompDetails _vesCompEntity;
        #endregion

        #region Public
        public decimal? OfficeLimit
        {
            get
            {
                return _officeLimit;
            }
            set
            {
                // The limit is copied into WelnerenAuthOfficeLimit only when Set reports a change, so
                // the saved field follows every edit.
                if (Set(() => OfficeLimit, ref _officeLimit, value))
                {
                    WelnerenAuthOfficeLimit = OfficeLimit;
                }
            }
        }

        public CompanyLookupControlViewModel OwnerLookup
        {
            get
            {
                return _ownerLookup;
            }
            set
            {
                Set(() => OwnerLookup, ref _ownerLookup, value);
            }
        }

        public CompanyLookupControlViewModel BeneficiaryOwnerLookup
        {
            get
            {
                return _beneficiaryOwnerLookup;
            }
            set
            {
                Set(() => BeneficiaryOwnerLookup, ref _beneficiaryOwnerLookup, value);
            }
        }

        public CompanyLookupControlViewModel RegisteredOwnerLookup
        {
            get
            {
                return _registeredOwnerLookup;
            }
            set
            {
                Set(() => RegisteredOwnerLookup, ref _registeredOwnerLookup, value);
            }
        }

        public VessaccompDetails VessaCompEntity
        {
            get
            {
                return _vesCompEntity;
            }
            set
            {
                Set(() => VessaCompEntity, ref _vesCompEntity, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Because _officeLimit is assigned without the setter, WelnerenAuthOfficeLimit is not
        /// updated here; ExecuteSave copies it later. Example: a record limit of 500 with an
        /// argument of 1000 gives 500, and a null record gives 1000. BindLookup runs after the base
        /// constructor so the base owner properties it reads are available.
        /// </summary>
        public VesselManagementAddEditViewModel(VesselManagementDetail VesselManagementDetail, INavigationContext context, decimal? officeLimit = null) : base(VesselManagementDetail, context)
        {
            // VesselManagementDetail may be null here, so the record's limit is read only when
            // both it and WelnerenAuthOfficeLimit are set.
            if (VesselManagementDetail != null && VesselManagementDetail.WelnerenAuthOfficeLimit != null)
            {
                _officeLimit = VesselManagementDetail.WelnerenAuthOfficeLimit;
            }
            else
            {
                _officeLimit = officeLimit;
            }
            BindLookup();
        }
        #endregion

        #region Event
        #region Overrides
        protected override void AfterInitialised()
        {
            // Validations are registered before the base initialisation step runs.
            CreateValidations();
            base.AfterInitialised();
        }

        /// <summary>
        /// Returns the same text as the create message, so both paths show one confirmation.
        /// </summary>
        protected override String GetSuccessSaveMessage(VesselManagementDetail entity)
        {
            return "Management details saved successfully.";
        }

        /// <summary>
        /// Trims the name only when it is non-empty, so Trim is never called on null. The office
        /// limit is copied again because the constructor may have set it without the setter.
        /// RefetchAfterSave asks the API to return the stored record.
        /// </summary>
        protected override async Task<UpdateResponse<VesselManagementDetail>> ExecuteSave(VesselManagementDetail entity, CancellationToken token)
        {
            if (!String.IsNullOrEmpty(WelnerenVesselName))
            {
                WelnerenVesselName = WelnerenVesselName.Trim();
            }
            WelnerenAuthOfficeLimit = OfficeLimit;
            SaveVesselManagementRequest request = new SaveVesselManagementRequest()
            {
                ManagementDetails = entity,
                RefetchAfterSave = true,
                Vessaccomp = _vesCompEntity
            };
            return await VMService.DataService.SSMarineAPI.SaveVesselManagementDetail(request, token);
        }

        protected override string GetSuccessCreateMessage(VesselManagementDetail entity)
        {
            return "Management details saved successfully.";
        }
        #endregion

        #region Methods
        void CreateValidations()
        {
            // A null management type id is reported as blank.
            AddPropertyValidation(() => this.VmoId, () => this.VmoId == null ? "Management type cannot be blank." : string.Empty);
            // When both dates are set, a start on or after the end fails; equal dates also fail,
            // for example start and end both on the same day. Only when that check passes is a
            // missing start reported as blank.
            AddPropertyValidation(() => this.WelnerenManageStart, () => this.WelnerenManageStart != null && this.WelnerenManageStart != null && this.WelnerenManageEnd != null && this.WelnerenManageStart >= this.WelnerenManageEnd ? "Management start date cannot be greater than or equal to management end date." : (this.WelnerenManageStart == null ? "Management start date cannot be blank." : string.Empty));
            // Whitespace-only names count as blank, matching the Trim done on save.
            AddPropertyValidation(() => this.WelnerenVesselName, () => String.IsNullOrWhiteSpace(WelnerenVesselName) ? "Vessel management name cannot be blank." : string.Empty);
            // Mirrors the start-date comparison on the end field; an empty end date is allowed.
            AddPropertyValidation(() => this.WelnerenManageEnd, () => this.WelnerenManageStart != null && this.WelnerenManageEnd != null && this.WelnerenManageStart >= this.WelnerenManageEnd ? "Management end date cannot be less than or equal to management start date." : string.Empty);
            // A missing limit reports blank. Zero or a negative value gives the "less than or equal"
            // message.
            AddPropertyValidation(() => this.OfficeLimit, () => this.OfficeLimit != null && this.OfficeLimit != null && this.OfficeLimit <= 0 ? "Office limit cannot be less than or equal to 0" : (this.OfficeLimit == null ? "Office limit cannot be blank." : string.Empty));
            // Level 1 must exceed the larger of the vessel and office limits, with null limits
            // read as 0 by Convert.ToDecimal. Example: vessel 200 and office 500 give a maximum of
            // 500, so 500 fails and 501 passes. A blank level 1 is an error only when level 2 is
            // filled.
            AddPropertyValidation(() => this.WelnerenAuthLevel1, () => this.WelnerenAuthLevel1 != null && this.WelnerenAuthLevel1 <= Math.Max(Convert.ToDecimal(this.WelnerenAuthVesselLimit), Convert.ToDecimal(this.OfficeLimit)) ? "Level 1 limit cannot be less than or equal to maximum of vessel limit and office limit." : (this.WelnerenAuthLevel1 == null && this.WelnerenAuthLevel2 != null ? "Level 1 limit cannot be blank." : string.Empty));
            // Level 2 must exceed level 1 when both are set, and is required once level 3 is
            // filled.
            AddPropertyValidation(() => this.WelnerenAuthLevel2, () => this.WelnerenAuthLevel1 != null && this.WelnerenAuthLevel2 != null && this.WelnerenAuthLevel1 >= this.WelnerenAuthLevel2 ? "Level 2 limit cannot be less than or equal to level 1 limit." : (this.WelnerenAuthLevel3 != null && this.WelnerenAuthLevel2 == null ? "Level 2 limit cannot be blank." : (this.WelnerenAuthLevel1 != null && this.WelnerenAuthLevel3 != null && this.WelnerenAuthLevel2 == null ? "Level 2 limit cannot be blank." : string.Empty)));
            // With a null level 3, the lifted nullable comparison yields false, so this error
            // appears only when both levels hold values and level 2 is not below level 3.
            AddPropertyValidation(() => this.WelnerenAuthLevel3, () => this.WelnerenAuthLevel2 != null && this.WelnerenAuthLevel2 != null && this.WelnerenAuthLevel2 >= this.WelnerenAuthLevel3 ? "Level 3 limit cannot be less than or equal to level 2 limit." : string.Empty);
        }

        /// <summary>
        /// Seeds each lookup with the company currently held by the base record, or with no
        /// selection when that company is null. One parameters object is reused, with its type and
        /// selected item reassigned before each lookup is built.
        /// </summary>
        void BindLookup()
        {
            CompanySearchResponse ownerItem = null;
            if (base.VesselOwner != null)
            {
                ownerItem = new CompanySearchResponse()
                {
                    CompanyName = base.VesselOwner.CmpName,
                    CompanyId = base.VesselOwner.CmpId
                };
            }
            CompanyLookupParameters companyLookupParameters = new CompanyLookupParameters();
            companyLookupParameters.CompanyType = CompanyTypeEnum.OwningCompany;
            companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.OwningCompany };
            companyLookupParameters.SelectedItem = ownerItem;
            // Owner lookup limited to owning companies; OwnerLookupValueChange keeps WelnerenOwner
            // in step with the selection.
            OwnerLookup = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameters, OwnerLookupValueChange, false);

            CompanySearchResponse beneficiaryOwnerItem = null;
            if (base.VesselBeneficiaryOwner != null)
            {
                beneficiaryOwnerItem = new CompanySearchResponse()
                {
                    CompanyName = base.VesselBeneficiaryOwner.CmpName,
                    CompanyId = base.VesselBeneficiaryOwner.CmpId
                };
            }
            companyLookupParameters.CompanyType = CompanyTypeEnum.BeneficialOwner;
            companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.BeneficialOwner };
            companyLookupParameters.SelectedItem = beneficiaryOwnerItem;
            // Beneficial owner lookup; BeneficiaryLookupValueChange writes to WelnerenBenOwner.
            BeneficiaryOwnerLookup = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameters, BeneficiaryLookupValueChange, false);

            CompanySearchResponse registeredOwnerItem = null;
            if (base.VesselRegisteredOwner != null)
            {
                registeredOwnerItem = new CompanySearchResponse()
                {
                    CompanyName = base.VesselRegisteredOwner.CmpName,
                    CompanyId = base.VesselRegisteredOwner.CmpId
                };
            }
            companyLookupParameters.CompanyType = CompanyTypeEnum.RegisteredOwner;
            companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.RegisteredOwner };
            companyLookupParameters.SelectedItem = registeredOwnerItem;
            // Registered owner lookup; RegisteredlookupValueChange writes to WelnerenRegOwner.
            RegisteredOwnerLookup = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameters, RegisteredlookupValueChange, false);
        }

        /// <summary>
        /// Clearing the lookup, or an item without an entity, resets the registered owner id to
        /// null.
        /// </summary>
        void RegisteredlookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                WelnerenRegOwner = selectedItem.Entity.CompanyId;
            }
            else
            {
                WelnerenRegOwner = null;
            }
        }

        /// <summary>
        /// Same pattern for the beneficial owner id.
        /// </summary>
        void BeneficiaryLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                WelnerenBenOwner = selectedItem.Entity.CompanyId;
            }
            else
            {
                WelnerenBenOwner = null;
            }
        }

        /// <summary>
        /// Same pattern for the owning company id.
        /// </summary>
        void OwnerLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                WelnerenOwner = selectedItem.Entity.CompanyId;
            }
            else
            {
                WelnerenOwner = null;
            }
        }

        /// <summary>
        /// Each lookup has its items cleaned, its selection cleared and itself cleaned up, then the
        /// property is nulled through its setter. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (OwnerLookup != null)
            {
                OwnerLookup.CleanupItems();
                OwnerLookup.Clear();
                OwnerLookup.Cleanup();
                OwnerLookup = null;
            }

            if (BeneficiaryOwnerLookup != null)
            {
                BeneficiaryOwnerLookup.CleanupItems();
                BeneficiaryOwnerLookup.Clear();
                BeneficiaryOwnerLookup.Cleanup();
                BeneficiaryOwnerLookup = null;
            }

            if (RegisteredOwnerLookup != null)
            {
                RegisteredOwnerLookup.CleanupItems();
                RegisteredOwnerLookup.Clear();
                RegisteredOwnerLookup.Cleanup();
                RegisteredOwnerLookup = null;
            }

            // Drops the companion entity so a later save would send none.
            _vesCompEntity = null;
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}

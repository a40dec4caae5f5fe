/*
 * Wraps a vessel contract supplier record for editing. Each property reads from and writes to the
 * wrapped entity, marking it dirty and raising change notification only while an entity exists.
 * The constructor starts from a new entity and calls OnCreated. It then builds a company lookup
 * limited to contractee companies, whose selection writes the supplier company id, and registers
 * date and supplier validations. Save sends the whole entity to the marine data service, delete
 * sends only the record id, and Cleanup releases the lookup before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Marine.Common;
using CompanyDetails = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using System;
using EvraTo.Framework.Resource.Helpers;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselContractSupplierDetailsViewModel : BaseEntityWrapper<VesselContractSupplierDetails>
    {
        #region Notification Properties
        /// <summary>
        /// Setups the <see cref="CstId" /> property.
        /// </summary>
        public string CstId
        {
            get
            {
                // With no entity the getter yields null, so bindings see an empty field.
                return Entity == null ? null : Entity.CstId;

            }
            set
            {
                // Writes are ignored with no change notification when there is no entity.
                if (Entity != null)
                {
                    // The changing hook may replace the value by reference, so the comparison and
                    // the stored value use the adjusted value.
                    OnCstIdChanging(ref value);
                    // Dirty marking and the changed hook run only for a real change, but
                    // notification below is raised even for an equal value, so bindings refresh
                    // after the hook rewrites it.
                    if (!Equals(Entity.CstId, value))
                    {
                        Entity.CstId = value;
                        AddConditionalIsDirty();
                        OnCstIdChanged();
                    }

                    RaisePropertyChanged(() => CstId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="VesId" /> property.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;

            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="VcsCmpId" /> property.
        /// </summary>
        public string VcsCmpId
        {
            get
            {
                return Entity == null ? null : Entity.VcsCmpId;

            }
            set
            {
                if (Entity != null)
                {
                    OnVcsCmpIdChanging(ref value);
                    if (!Equals(Entity.VcsCmpId, value))
                    {
                        Entity.VcsCmpId = value;
                        AddConditionalIsDirty();
                        OnVcsCmpIdChanged();
                    }

                    RaisePropertyChanged(() => VcsCmpId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="VcsId" /> property.
        /// </summary>
        public string VcsId
        {
            get
            {
                return Entity == null ? null : Entity.VcsId;

            }
            set
            {
                if (Entity != null)
                {
                    OnVcsIdChanging(ref value);
                    if (!Equals(Entity.VcsId, value))
                    {
                        Entity.VcsId = value;
                        AddConditionalIsDirty();
                        OnVcsIdChanged();
                    }

                    RaisePropertyChanged(() => VcsId);
                }
            }
        }

        public System.DateTime? VcsStartDate
        {
            get
            {
                return Entity == null ? null : Entity.VcsStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsStartDateChanging(ref value);
                    // Nullable dates compare by value, so clearing an already empty date neither
                    // marks dirty nor calls the changed hook.
                    if (!Equals(Entity.VcsStartDate, value))
                    {
                        Entity.VcsStartDate = value;
                        AddConditionalIsDirty();
                        OnVcsStartDateChanged();
                    }

                    RaisePropertyChanged(() => VcsStartDate);
                }
            }
        }

        public System.DateTime? VcsEndDate
        {
            get
            {
                return Entity == null ? null : Entity.VcsEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsEndDateChanging(ref value);
                    if (!Equals(Entity.VcsEndDate, value))
                    {
                        Entity.VcsEndDate = value;
                        AddConditionalIsDirty();
                        OnVcsEndDateChanged();
                    }

                    RaisePropertyChanged(() => VcsEndDate);
                }
            }
        }

        public CompanyDetails Company
        {
            get
            {
                return Entity == null ? null : Entity.Company;
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyChanging(ref value);
                    // Setting Company does not update VcsCmpId. The supplier id is set only
                    // through the lookup callback or directly.
                    if (!Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                        OnCompanyChanged();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }

        /// <summary>
        /// Created in OnInitialised and released and nulled in Cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookupData;
        public CompanyLookupControlViewModel CompanyLookupData
        {
            get
            {
                return _companyLookupData;
            }

            set
            {
                // MvvmLight Set stores the value and raises notification only when the reference
                // differs.
                Set(() => CompanyLookupData, ref _companyLookupData, value);
            }
        }
        #endregion

        #region Constructor
        public VesselContractSupplierDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new VesselContractSupplierDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it puts on the entity is seen when
            // the lookup picks its preselected company.
            OnCreated();
            OnInitialised();
        }
        #endregion Constructor

        #region Initialise Methods
        private void OnInitialised()
        {
            CompanySearchResponse selectedCompanySearchResponse = null;

            // Preselects the entity's company in the lookup. Country?.CntDesc leaves the country
            // text null when the company has no country.
            if (Company != null)
            {
                selectedCompanySearchResponse = new CompanySearchResponse
                {
                    CompanyName = Company.CmpName,
                    CompanyId = Company.CmpId,
                    Address = Company.CmpAddr,
                    CountryId = Company.CntId,
                    Country = Company.Country?.CntDesc,
                };
            }

            // The contractee type is given both as the single type and as the only entry in the
            // type list, and currency display is switched on.
            CompanyLookupParameters _companyLookupParameters = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.Contractee,
                SelectedItem = selectedCompanySearchResponse,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Contractee },
                ShowCurrency = true
            };

            // Passes the one-argument OnCompanyChanged overload as the selection callback. It is
            // distinct from the parameterless partial hook of the same name.
            CompanyLookupData = new CompanyLookupControlViewModel(NavigationContext,
                                                                       _companyLookupParameters,
                                                                       OnCompanyChanged,
                                                                       false);

            GenerateContractSupplierValidations();
        }

        private void OnCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            // A null selection, a selection with no entity, or a blank id all clear VcsCmpId. For
            // example, an id of spaces becomes null, which the supplier validation then reports as
            // blank.
            if (selectedCompany != null && selectedCompany.Entity != null && !string.IsNullOrWhiteSpace(selectedCompany.Entity.CompanyId))
            {
                VcsCmpId = selectedCompany.Entity.CompanyId;
            }
            else
            {
                VcsCmpId = null;
            }
        }

        private void GenerateContractSupplierValidations()
        {
            // Convert.ToString of a null DateTime? gives an empty string, so these tests are null
            // checks. Start is required, end is optional, and only the calendar day counts: a
            // start and end on the same day at different times fail because the comparison is
            // strict.
            AddPropertyValidation(() => VcsStartDate, () => !string.IsNullOrWhiteSpace(Convert.ToString(VcsStartDate)) ?
                                                            string.IsNullOrWhiteSpace(Convert.ToString(VcsEndDate)) ||
                                                            VcsStartDate.Value.Date < VcsEndDate.Value.Date ?
                                                                string.Empty : "Start date cannot be greater than or equal to end date."
                                                            : "Start date cannot be blank.");

            // End reports an error only when both dates are set and the end day is not after the
            // start day. A blank end or a blank start passes here, and the start rule reports the
            // blank start.
            AddPropertyValidation(() => VcsEndDate, () => string.IsNullOrWhiteSpace(Convert.ToString(VcsEndDate)) || string.IsNullOrWhiteSpace(Convert.ToString(VcsStartDate)) || VcsEndDate.Value.Date > VcsStartDate.Value.Date ?
                                                            string.Empty : "End date cannot be less than or equal to start date.");

            // Only null counts as blank. The lookup callback turns blank ids into null so they are
            // caught here.
            AddPropertyValidation(() => VcsCmpId, () => VcsCmpId == null ? "Supplier cannot be blank." : string.Empty);
        }
        #endregion

        #region Save
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<VesselContractSupplierDetails>> ExecuteSave(VesselContractSupplierDetails entity, CancellationToken token)
        {
            // The service takes the entity inside a request object rather than directly.
            VesselContractSupplierRequest request = new VesselContractSupplierRequest()
            {
                VesContractSupplierDetails = entity
            };

            return await VMService.DataService.SSMarineAPI.SaveVesContractSupplierDetail(request, token);
        }

        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<VesselContractSupplierDetails>> ExecuteDelete(VesselContractSupplierDetails entity, CancellationToken token)
        {
            // Delete sends only VcsId to the detach call, so the other fields of the entity play
            // no part.
            return await VMService.DataService.SSMarineAPI.DetachVesselContractSupplier(entity.VcsId, token);
        }
        #endregion Save

        public override void Cleanup()
        {
            // Cleans up the lookup and then nulls it, so a second Cleanup call skips it. Setting
            // it to null through Set also raises a change notification.
            if (CompanyLookupData != null)
            {
                CompanyLookupData.Cleanup();
                CompanyLookupData = null;
            }
            // Base cleanup runs last, after the owned lookup is released.
            base.Cleanup();
        }
        /// <summary>
        /// The C# language drops partial methods that have no implementing declaration, together
        /// with their calls and argument evaluation. Without one, the changing hooks leave values
        /// unchanged and the changed hooks do nothing.
        /// </summary>
        partial void OnCstIdChanging(ref string value);
        partial void OnCstIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVcsCmpIdChanging(ref string value);
        partial void OnVcsCmpIdChanged();
        partial void OnVcsIdChanging(ref string value);
        partial void OnVcsIdChanged();
        partial void OnVcsStartDateChanging(ref System.DateTime? value);
        partial void OnVcsStartDateChanged();
        partial void OnVcsEndDateChanging(ref System.DateTime? value);
        partial void OnVcsEndDateChanged();
        partial void OnCompanyChanging(ref CompanyDetails value);
        partial void OnCompanyChanged();
    }
}

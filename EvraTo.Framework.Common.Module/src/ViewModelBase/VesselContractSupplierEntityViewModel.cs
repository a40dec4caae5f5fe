/*
 * Edits a vessel's contract supplier record. Each nullable property writes through to the wrapped
 * entity when one is present, marks the wrapper dirty only on a real change, and raises a
 * notification on any assignment. OnInitialised creates a supplier-only company lookup,
 * preselected with the entity's current Company, and registers validation rules for the start
 * date, end date and supplier. When the user picks a company in the lookup, OnCompanyChanged
 * copies its id into VcsCmpId, which is the value the supplier rule checks. Area and Product read
 * from the contract supplier type. Cleanup tears down the lookup before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{    
    public partial class VesselContractSupplierEntityViewModel : BaseEntityWrapper<VesselContractSupplierEntity>
    {
        /// <summary>
        /// Created in OnInitialised and released in Cleanup. Until OnInitialised runs, it is null.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookupData;

        public Guid? Rowguid
        {
            get { return Entity?.Rowguid;  }
            set
            {
                // Setting this while Entity is null is silently ignored. object.Equals compares
                // the boxed nullable values, so assigning the same Guid, or null over null, does
                // not mark the record dirty.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        public bool? VcsDeleted
        {
            get { return Entity?.VcsDeleted;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsDeleted, value))
                    {
                        Entity.VcsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsDeleted);
                }
            }
        }

        public DateTime? VcsEndDate
        {
            get { return Entity?.VcsEndDate;  }
            set
            {
                if (Entity != null)
                {
                    // A change here is not revalidated by this setter alone. The start and end
                    // rules compare both dates, so each date's error depends on the other.
                    if (!object.Equals(Entity.VcsEndDate, value))
                    {
                        Entity.VcsEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsEndDate);
                }
            }
        }

        public bool? VcsBelvito
        {
            get { return Entity?.VcsBelvito;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsBelvito, value))
                    {
                        Entity.VcsBelvito = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsBelvito);
                }
            }
        }

        public DateTime? VcsStartDate
        {
            get { return Entity?.VcsStartDate;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsStartDate, value))
                    {
                        Entity.VcsStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsStartDate);
                }
            }
        }

        public short? VcsStatus
        {
            get { return Entity?.VcsStatus;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsStatus, value))
                    {
                        Entity.VcsStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsStatus);
                }
            }
        }

        public byte? VcsTier
        {
            get { return Entity?.VcsTier;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsTier, value))
                    {
                        Entity.VcsTier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsTier);
                }
            }
        }

        public DateTime? VcsUpdatedOn
        {
            get { return Entity?.VcsUpdatedOn;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsUpdatedOn, value))
                    {
                        Entity.VcsUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsUpdatedOn);
                }
            }
        }

        private void OnInitialised()
        {
            CompanySearchResponse selectedCompany = null;
            // With no Company loaded, SelectedItem stays null and the lookup opens empty. Country
            // is null-conditioned because a company may have no Country loaded.
            if (Company != null)
            {
                selectedCompany = new CompanySearchResponse()
                {
                    CompanyName = Company.CmpName,
                    CompanyId = Company.CmpId,
                    Address = Company.CmpAddr,
                    CountryId = Company.CntId,
                    Country = Company.Country?.CntDesc
                };
            }
            // The lookup is limited to supplier companies. OnCompanyChanged is passed as its
            // selection callback, so picking or clearing a company flows back into VcsCmpId.
            CompanyLookupData = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.SUPPLIER,
                SelectedItem = selectedCompany,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.SUPPLIER },
                ShowCurrency = true
            }, OnCompanyChanged, false);
            // The rules are registered once per initialisation, after the lookup exists.
            GenerateContractSupplierValidations();
        }

        public string Area
        {
            // Returns an empty string rather than null when no contract supplier type is set.
            get { return ContractSupplierType != null ? ContractSupplierType.CstArea : string.Empty; }
        }

        public string Product
        {
            get { return ContractSupplierType != null ? ContractSupplierType.CstContractSupplierType : string.Empty; }
        }

        private void OnCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            // A missing selection, a missing entity or a blank company id all clear VcsCmpId. A
            // cleared id then fails the "Supplier cannot be blank" rule.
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
            // Convert.ToString of an empty DateTime? gives an empty string, so these blank checks
            // act as HasValue tests. Only .Date is compared, so the times are ignored: a start at
            // 10:00 and an end at 18:00 on the same day count as equal and fail.
            AddPropertyValidation(() => VcsStartDate, () =>
            {
                if (!string.IsNullOrWhiteSpace(Convert.ToString(VcsStartDate)))
                {
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(VcsEndDate)) && VcsStartDate.Value.Date >= VcsEndDate.Value.Date)
                    {
                        return "Start date cannot be greater than or equal to end date.";
                    }
                    return string.Empty;
                }
                return "Start date cannot be blank.";
            });
            // The end date is optional. An error appears only when both dates are set and the end
            // falls on or before the start day.
            AddPropertyValidation(() => VcsEndDate, () =>
            {
                if (!string.IsNullOrWhiteSpace(Convert.ToString(VcsEndDate)) && !string.IsNullOrWhiteSpace(Convert.ToString(VcsStartDate)) && VcsEndDate.Value.Date <= VcsStartDate.Value.Date)
                {
                    return "End date cannot be less than or equal to start date.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => VcsCmpId, () =>
            {
                // Only null is rejected here. A blank id that arrives through OnCompanyChanged has
                // already been turned into null.
                if (VcsCmpId == null)
                {
                    return "Supplier cannot be blank.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// The lookup is owned by this wrapper, so it is cleaned up and released here before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyLookupData != null)
            {
                CompanyLookupData.Cleanup();
                CompanyLookupData = null;
            }
            base.Cleanup();
        }

        public CompanyLookupControlViewModel CompanyLookupData
        {
            get { return _companyLookupData; }
            // There is no equality check and no dirty marking, because the lookup is view state
            // and not entity data.
            set
            {
                _companyLookupData = value;
                RaisePropertyChanged(() => CompanyLookupData);
            }
        }

        public string VcsCmpId
        {
            get { return Entity != null ? Entity.VcsCmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsCmpId, value))
                    {
                        Entity.VcsCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsCmpId);
                }
            }
        }

        public CompanyEntity Company
        {
            // Company is read when seeding the lookup. OnCompanyChanged updates only VcsCmpId, so
            // this navigation property is not changed by a new selection.
            get { return Entity != null ? Entity.Company : default(CompanyEntity); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public ContractSupplierTypeEntity ContractSupplierType
        {
            // Area and Product are both derived from this value.
            get { return Entity != null ? Entity.ContractSupplierType : default(ContractSupplierTypeEntity); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractSupplierType, value))
                    {
                        Entity.ContractSupplierType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractSupplierType);
                }
            }
        }
    }
}

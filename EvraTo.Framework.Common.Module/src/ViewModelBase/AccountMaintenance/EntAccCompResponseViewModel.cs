/*
 * Adds display members to the accounting company wrapper. The nullable financial-year start and
 * end dates write through to the entity and mark it dirty only on change. A combined id-and-name
 * label is built, and both a KPI level and a status description are derived from the status id.
 */
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class EntAccCompResponseViewModel : BaseEntityWrapper<EntAccCompResponse>
    {
        public DateTime? FinancialYearEndDate
        {
            get => Entity?.FinancialYearEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinancialYearEndDate, value))
                    {
                        Entity.FinancialYearEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinancialYearEndDate);
                }
            }
        }
        public DateTime? FinancialYearStartDate
        {
            get => Entity?.FinancialYearStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinancialYearStartDate, value))
                    {
                        Entity.FinancialYearStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinancialYearStartDate);
                }
            }
        }
        public string CoyAndCoyNameDisplay
        {
            get
            {
                // Only the name is trimmed: id "X01" with name " North " gives "X01 - North".
                return string.Format("{0} - {1}", AccCmpId, AccCmpName.Trim());
            }
        }

        public KPI AccountingCompanyManagement
        {
            get
            {
                // Each status's enum key value is compared with AccCmpStsId in turn: NotActive
                // maps to None, Active to Good, LiquidationInProgress to Warning and Old to
                // ExceptionAlert. Any id matching none of them falls through to Normal.
                if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.NotActive))
                    return KPI.None;
                else if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Active))
                    return KPI.Good;
                else if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.LiquidationInProgress))
                    return KPI.Warning;
                else if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Old))
                    return KPI.ExceptionAlert;
                else
                    return KPI.Normal;
            }
        }

        public string StatusId
        {
            get
            {
                if (!string.IsNullOrEmpty(AccCmpStsId))
                {
                    // Maps the status id back to an AccountingCompanyDisplayStatus member name,
                    // parses that name into the enum value and returns that value's description. A
                    // null or empty id yields an empty string.
                    return EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), AccCmpStsId)));
                }
                else
                    return "";
            }
        }
    }
}

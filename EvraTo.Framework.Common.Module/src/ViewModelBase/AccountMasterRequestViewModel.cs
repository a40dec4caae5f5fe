/*
 * Wraps an AccountMasterRequest so that each of its eight fields can be bound from a view. The
 * second constructor passes the entity, a navigation context and the isStartMarkingDirty flag on
 * to BaseEntityWrapper. The parameterless constructor sets nothing here, and while Entity is null
 * every getter returns null and every setter does nothing. Every property uses the same pattern:
 * read through Entity, write only on a real change, call AddConditionalIsDirty on that change,
 * then notify.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccountMasterRequestViewModel : BaseEntityWrapper<AccountMasterRequest>
    {
        /// <summary>Creates a wrapper with no request yet.</summary>
        public AccountMasterRequestViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing request.</summary>
        public AccountMasterRequestViewModel(AccountMasterRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region members

        public string SearchText
        {
            get { return Entity?.SearchText; }
            set
            {
                // Because of this null check, the setter silently drops values until an entity is
                // attached, and no notification is raised in that case either.
                if (Entity != null)
                {
                    // object.Equals compares strings ordinally and case-sensitively, so "ab"
                    // against "AB" is a change. Null against an empty string is also a change, and
                    // either one leads to AddConditionalIsDirty.
                    if (!object.Equals(Entity.SearchText, value))
                    {
                        Entity.SearchText = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised after the write, so handlers that read SearchText
                    // see the new value. It is raised even when the value was equal and nothing
                    // was written.
                    RaisePropertyChanged(() => SearchText);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity?.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        // AddConditionalIsDirty runs only on the changed branch, so assigning the
                        // same code again leaves the dirty state untouched.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public ChartDetailAccountType? ChartDetailAccType
        {
            // The nullable enum is passed through as is; with no Entity the result is null, which
            // looks the same to a binding as an entity with no type chosen.
            get { return Entity == null ? null : Entity?.ChartDetailAccType; }
            set
            {
                if (Entity != null)
                {
                    // Both sides box to the enum value or to null, so equal enum members compare
                    // equal, and null against null is not a change.
                    if (!object.Equals(Entity.ChartDetailAccType, value))
                    {
                        Entity.ChartDetailAccType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDetailAccType);
                }
            }
        }

        public AccountType? PostingSummaryType
        {
            get { return Entity == null ? null : Entity?.PostingSummaryType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostingSummaryType, value))
                    {
                        Entity.PostingSummaryType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingSummaryType);
                }
            }
        }

        public VesselEntityType? ChartType
        {
            get { return Entity == null ? null : Entity?.ChartType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartType, value))
                    {
                        Entity.ChartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartType);
                }
            }
        }
        public VesselTypeAttribute? VesselChartType
        {
            get { return Entity == null ? null : Entity?.VesselChartType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselChartType, value))
                    {
                        Entity.VesselChartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselChartType);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        #endregion
    }
}

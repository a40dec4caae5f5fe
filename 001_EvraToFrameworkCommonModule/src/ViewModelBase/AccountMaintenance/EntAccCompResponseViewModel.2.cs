using System;
using EvraTo.Framework.Common.ViewModel.ServiceListAtt;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ServiceInterface;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Wraps one accounting company record for binding. Every entity-backed property follows the
    /// same rule: when no Entity is present, reads return null or the type default and writes are
    /// ignored.
    /// </summary>
    public class EntAccCompResponseViewModel : BaseEntityWrapper<EntAccCompResponse>
    {

        #region Entity Properties
        /// <summary>
        /// The entity is written and marked conditionally dirty only when the value differs, but
        /// PropertyChanged is raised on every set, even an unchanged one.
        /// </summary>
        public string AccCmpId
        {
            get => Entity?.AccCmpId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpId, value))
                    {
                        Entity.AccCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpId);
                }
            }
        }

        public string AccCmpName
        {
            get => Entity?.AccCmpName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpName, value))
                    {
                        Entity.AccCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpName);
                }
            }
        }

        public string AccCmpStsId
        {
            get => Entity?.AccCmpStsId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpStsId, value))
                    {
                        Entity.AccCmpStsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpStsId);
                }
            }
        }

        public string AccCmpStsDesc
        {
            get => Entity?.AccCmpStsDesc;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpStsDesc, value))
                    {
                        Entity.AccCmpStsDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpStsDesc);
                }
            }
        }

        public string ChrHdrId
        {
            get => Entity?.ChrHdrId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChrHdrId, value))
                    {
                        Entity.ChrHdrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChrHdrId);
                }
            }
        }

        public string BseCur
        {
            get => Entity?.BseCur;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BseCur, value))
                    {
                        Entity.BseCur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BseCur);
                }
            }
        }

        public bool IsInActv
        {
            get => Entity != null ? Entity.IsInActv : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInActv, value))
                    {
                        Entity.IsInActv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInActv);
                }
            }
        }

        public string CoySourceLocation
        {
            get => Entity?.CoySourceLocation;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoySourceLocation, value))
                    {
                        Entity.CoySourceLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoySourceLocation);
                }
            }
        }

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

        #endregion Entity Properties

        #region Other Properties
        /// <summary>
        /// Joins the id and trimmed name with " - ". For example, id "C01" and name " Main  " give
        /// "C01 - Main".
        /// </summary>
        public string CoyAndCoyNameDisplay => $"{AccCmpId} - {AccCmpName.Trim()}";
        /// <summary>
        /// Maps the status key to an indicator: Closed gives Blocked, Active gives Good, Complying
        /// gives New, NotComplying gives NeedsAttention. Any other key, including null, falls
        /// through to Inactive.
        /// </summary>
        public KPI AccountingCompanyManagement
        {
            get
            {
                // Plain string equality, so the key must match the enum key value exactly,
                // including case.
                if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Closed))
                {
                    return KPI.Blocked;
                }
                else if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Active))
                {
                    return KPI.Good;
                }
                else if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Complying))
                {
                    return KPI.New;
                }
                else if (AccCmpStsId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.NotComplying))
                {
                    return KPI.NeedsAttention;
                }
                else
                {
                    return KPI.Inactive;
                }
            }
        }
        /// <summary>
        /// Returns the status description text, not an id.
        /// </summary>
        public string StatusId
        {
            get
            {
                // An empty or null status gives an empty string, not a description.
                if (!string.IsNullOrEmpty(AccCmpStsId))
                {
                    // The key is mapped to an AccountingCompanyDisplayStatus member name and then
                    // parsed. A key with no matching member makes Enum.Parse throw.
                    return EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), AccCmpStsId)));
                }
                else return "";
            }
        }
        #endregion Other Properties
        #region Constructor
        /// <summary>
        /// Passing an entity treats the record as existing (isNewItem false). Dirty marking starts
        /// immediately unless the overload below is given false.
        /// </summary>
        public EntAccCompResponseViewModel(EntAccCompResponse entity, INavigationContext context)
          : this(entity, context, true)
        { }
        public EntAccCompResponseViewModel(EntAccCompResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNewItem: false, isStartMarkingDirty: isStartMarkingDirty, isCommented: true)
        {
        }

        public EntAccCompResponseViewModel(INavigationContext context)
         : this(context, true)
        { }

        /// <summary>
        /// Creates an empty entity flagged as a new item.
        /// </summary>
        public EntAccCompResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new EntAccCompResponse(), context: context, isNewItem: true, isStartMarkingDirty: isStartMarkingDirty, isCommented: true)
        {

        }
        /// <summary>
        /// This constructor supplies no entity, so the entity-backed properties read as defaults.
        /// </summary>
        public EntAccCompResponseViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }
        #endregion Constructor
    }
}

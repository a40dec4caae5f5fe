/*
 * Wraps a BudgetManagementVesselLookupFilter so its criteria can be bound and edited: a vessel
 * name, an accounting company id, a budget year and a set of boolean switches. Each property is a
 * pass-through to the inherited Entity. When there is no Entity, reads yield null or false
 * depending on the type, and writes are dropped. With an Entity present, a setter stores the value
 * and calls AddConditionalIsDirty only when Object.Equals reports a difference, then calls
 * RaisePropertyChanged regardless. The wrapper keeps no state of its own, so every value lives on
 * the wrapped entity.
 */
using System;

using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetManagementVesselLookupFilterViewModel : BaseEntityWrapper<BudgetManagementVesselLookupFilter>
    {
        public string VesselName
        {
            // Returns null with no Entity; the name is passed on unchanged, with no trimming or
            // case folding in this class.
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so retyping "Alpha" as
                    // "ALPHA" is stored and marks the filter dirty.
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }
        public bool IsVesselsCurrentlyInManagement
        {
            // A plain bool reads as false when no Entity is attached, the same as a switch that is
            // really off.
            get { return Entity != null ? Entity.IsVesselsCurrentlyInManagement : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so setting true over true leaves the dirty
                    // state unchanged but still raises the notification.
                    if (!Object.Equals(Entity.IsVesselsCurrentlyInManagement, value))
                    {
                        Entity.IsVesselsCurrentlyInManagement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsVesselsCurrentlyInManagement);
                }
            }
        }
        public bool IsQuickSearch
        {
            get { return Entity != null ? Entity.IsQuickSearch : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsQuickSearch, value))
                    {
                        Entity.IsQuickSearch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsQuickSearch);
                }
            }
        }
        public bool FetchOnlyActivatedAccountingCompanies
        {
            get { return Entity != null ? Entity.FetchOnlyActivatedAccountingCompanies : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FetchOnlyActivatedAccountingCompanies, value))
                    {
                        Entity.FetchOnlyActivatedAccountingCompanies = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchOnlyActivatedAccountingCompanies);
                }
            }
        }
        public bool IsFetchForAllCompanies
        {
            get { return Entity != null ? Entity.IsFetchForAllCompanies : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFetchForAllCompanies, value))
                    {
                        Entity.IsFetchForAllCompanies = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFetchForAllCompanies);
                }
            }
        }
        public bool IsFetchForAllLocalCompanies
        {
            get { return Entity != null ? Entity.IsFetchForAllLocalCompanies : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFetchForAllLocalCompanies, value))
                    {
                        Entity.IsFetchForAllLocalCompanies = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFetchForAllLocalCompanies);
                }
            }
        }
        public bool? FetchOnlyActivatedCoys
        {
            // Unlike the other switches this one is bool?, so it has three states and reads as
            // null, not false, when there is no Entity.
            get { return Entity != null ? Entity.FetchOnlyActivatedCoys : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats null and false as different values, so moving from null
                    // to false is stored and marks the filter dirty.
                    if (!Object.Equals(Entity.FetchOnlyActivatedCoys, value))
                    {
                        Entity.FetchOnlyActivatedCoys = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchOnlyActivatedCoys);
                }
            }
        }
        public bool IsBudget
        {
            get { return Entity != null ? Entity.IsBudget : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsBudget, value))
                    {
                        Entity.IsBudget = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsBudget);
                }
            }
        }
        public bool IsFetchResponsibleVessels
        {
            get { return Entity != null ? Entity.IsFetchResponsibleVessels : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFetchResponsibleVessels, value))
                    {
                        Entity.IsFetchResponsibleVessels = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFetchResponsibleVessels);
                }
            }
        }
        public int? BudgetYear
        {
            // BudgetYear is nullable and reads as null without an Entity, so no year is supplied
            // by default.
            get { return Entity != null ? Entity.BudgetYear : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Setting null over a stored year counts as a change, so clearing the year is
                    // written to the entity and marks the filter dirty.
                    if (!Object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BudgetYear);
                }
            }
        }
        public bool IsFetchTechnicalOfficeDetails
        {
            get { return Entity != null ? Entity.IsFetchTechnicalOfficeDetails : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFetchTechnicalOfficeDetails, value))
                    {
                        Entity.IsFetchTechnicalOfficeDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFetchTechnicalOfficeDetails);
                }
            }
        }
        public bool IsFetchFleetDetails
        {
            get { return Entity != null ? Entity.IsFetchFleetDetails : default(bool); }
            set
            {
                // As in every setter here, a write with no Entity is ignored, so the getter keeps
                // returning false after such a write and no notification is raised.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFetchFleetDetails, value))
                    {
                        Entity.IsFetchFleetDetails = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised after the entity is updated, so a handler reading
                    // IsFetchFleetDetails sees the value just set.
                    RaisePropertyChanged(() => this.IsFetchFleetDetails);
                }
            }
        }
    }
}

/*
 * Wraps a BudgetManagementVesselLookupDetail entity so its fields can be bound and edited. Every
 * property except DisplayName reads from and writes to Entity directly, so the wrapper keeps no
 * copy of those values. Each setter stores the value, asks the base class for a conditional dirty
 * mark, and then raises its own change notification. The constructor hands a fresh entity to the
 * base class first and only then runs OnInitialised, so DisplayName is built from whatever the
 * entity holds at that moment. DisplayName is the only value kept in the wrapper itself.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Resources.Languages;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetManagementVesselLookupDetailViewModel : BaseEntityWrapper<BudgetManagementVesselLookupDetail>
    {
        #region Attribute
        /// <summary>
        /// Backing field for DisplayName. It is the only state held outside Entity, so it is not
        /// written into the wrapped entity and takes no part in dirty tracking.
        /// </summary>
        string _displayName;
        #endregion

        #region Properties
        /// <summary>
        /// Setter pattern shared by every property here: the dirty mark is added only when the
        /// value really differs (Object.Equals, so null equals null), but the change notification
        /// is raised even for an equal value, as long as Entity is not null.
        /// </summary>
        public string VesselId
        {
            // Returns null when there is no Entity, so a binding shows an empty value instead of
            // throwing.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // With no Entity the setter does nothing at all. The value is not stored, no dirty
                // mark is made and no notification is raised, so the bound control keeps showing
                // what the getter returns, which is null.
                if (Entity != null)
                {
                    // Strings are compared by content through Object.Equals, so "V1" over "V1"
                    // does not mark the wrapper dirty, but "v1" over "V1" does.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Runs after the store, so the entity already holds the new value when the
                        // base class decides whether to mark it dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised after the store, so a listener that reads VesselId in its handler
                    // sees the new value.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// One of the two inputs to DisplayName. A later change here leaves the label as it was, so
        /// code that needs a current label has to assign DisplayName itself.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// The other input to DisplayName. Null and an empty string give different labels, so
        /// clearing the company with "" differs from clearing it with null.
        /// </summary>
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
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Nullable dates: an unset value and a missing Entity both read as null, so a binding
        /// cannot tell them apart.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            // Written as default(DateTime?), which is simply null, so both branches of the
            // conditional have the same nullable type.
            get { return Entity != null ? Entity.ManagementStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on two DateTime values compares ticks only. The same instant
                    // with a different DateTimeKind counts as equal, so neither the new Kind nor a
                    // dirty mark is applied.
                    if (!Object.Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
        /// <summary>
        /// Stored independently of ManagementStartDate. The setter accepts any value, including an
        /// end earlier than the start, or a null.
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get { return Entity != null ? Entity.ManagementEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }
        public string TechnicalOfficeId
        {
            get { return Entity != null ? Entity.TechnicalOfficeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalOfficeId, value))
                    {
                        Entity.TechnicalOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeId);
                }
            }
        }
        public string VesselManagementId
        {
            get { return Entity != null ? Entity.VesselManagementId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }
        /// <summary>
        /// Like the management dates, the purchasing start and end are separate entity fields.
        /// Changing one neither reads nor adjusts the other.
        /// </summary>
        public DateTime? VesselManagementPurchasingDateEnd
        {
            get { return Entity != null ? Entity.VesselManagementPurchasingDateEnd : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselManagementPurchasingDateEnd, value))
                    {
                        Entity.VesselManagementPurchasingDateEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchasingDateEnd);
                }
            }
        }
        public DateTime? VesselManagementPurchasingDateStart
        {
            get { return Entity != null ? Entity.VesselManagementPurchasingDateStart : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselManagementPurchasingDateStart, value))
                    {
                        Entity.VesselManagementPurchasingDateStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchasingDateStart);
                }
            }
        }
        /// <summary>
        /// The id and the matching OfficeDescription are separate fields. Setting the id leaves the
        /// description untouched, so a caller that changes the office has to set both.
        /// </summary>
        public string OfficeId
        {
            get { return Entity != null ? Entity.OfficeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }
        public string OfficeDescription
        {
            get { return Entity != null ? Entity.OfficeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeDescription, value))
                    {
                        Entity.OfficeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeDescription);
                }
            }
        }
        /// <summary>
        /// As with the office, FleetId and FleetDescription are set separately, and each raises
        /// only its own notification.
        /// </summary>
        public string FleetId
        {
            get { return Entity != null ? Entity.FleetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public string FleetDescription
        {
            get { return Entity != null ? Entity.FleetDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetDescription, value))
                    {
                        Entity.FleetDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetDescription);
                }
            }
        }
        /// <summary>
        /// Compared with Object.Equals on boxed int?, so setting the same year again, or null over
        /// null, leaves the dirty state untouched.
        /// </summary>
        public int? BudgetYear
        {
            // Returns null both when the year is unset and when there is no Entity.
            get { return Entity != null ? Entity.BudgetYear : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }
        /// <summary>
        /// Follows the same setter pattern. An empty string and null are different values here, so
        /// switching between them marks the wrapper dirty.
        /// </summary>
        public string BudgetOptionId
        {
            get { return Entity != null ? Entity.BudgetOptionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }
        /// <summary>
        /// Paired with TechnicalOfficeId in the same way that OfficeDescription is paired with
        /// OfficeId. Neither setter touches the other field.
        /// </summary>
        public string TechnicalOfficeDescription
        {
            get { return Entity != null ? Entity.TechnicalOfficeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalOfficeDescription, value))
                    {
                        Entity.TechnicalOfficeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeDescription);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The wrapper always creates its own empty BudgetManagementVesselLookupDetail instead of
        /// taking one from the caller, so every property starts unset.
        /// </summary>
        public BudgetManagementVesselLookupDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetManagementVesselLookupDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs once, when every property is still at its default, so DisplayName is computed
            // from the empty entity and is not refreshed when VesselName or AccountingCompanyId
            // change later.
            OnInitialised();
        }

        /// <summary>
        /// Private and called only from the constructor, so code outside this class cannot
        /// recompute the label.
        /// </summary>
        void OnInitialised()
        {
            // With company "C1" and vessel "V1" the label is "C1 - V1". With no company it is just
            // the vessel name, and if that is null too the label is null. An empty company string
            // still gives the " - " form.
            DisplayName = AccountingCompanyId == null ? VesselName : AccountingCompanyId + " - " + VesselName;
        }
        #endregion
        /// <summary>
        /// Unlike the entity-backed properties, it needs no Entity, and assigning it never marks
        /// the wrapper dirty. A label change therefore does not count as an edit to the record.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // No equality check here, so assigning the same label again still raises a
                // notification.
                _displayName = value;
                // Raised on every assignment, including the one made during construction. Any
                // listener attached by then is told about the initial label.
                RaisePropertyChanged(() => DisplayName);
            }
        }
    }
}

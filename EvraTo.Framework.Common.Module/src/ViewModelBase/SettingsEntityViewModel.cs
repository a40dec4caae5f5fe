/*
 * Exposes each field of one settings record as a bindable property over the Entity held by the
 * BaseEntityWrapper base class. Each getter reads the record through a null-conditional, so
 * nullable fields read as null and non-nullable ones fall back to a default when no record is
 * attached. Each setter works only on an attached record. It compares the stored value with the
 * incoming one, writes it and calls the base class's AddConditionalIsDirty when they differ, and
 * then raises change notification under a name taken from a lambda. Callers must attach a record
 * before any edit, or the edit is dropped with no event.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    /// <summary>
    /// Wraps a settings record for binding. Every setter does nothing while no record is attached,
    /// writes through and marks the wrapper dirty only when the value differs, and raises change
    /// notification whenever a record is attached, even for an unchanged value.
    /// </summary>
    public partial class SettingsEntityViewModel : BaseEntityWrapper<SettingsEntity>
    {
        /// <summary>
        /// Nullable, so a missing record reads as null rather than zero.
        /// </summary>
        public Nullable<decimal> StgAccrualLimit
        {

            get
            {
                // Returns null both when no record is attached and when the record holds no limit,
                // so a caller cannot tell those two cases apart from this value alone.
                return Entity?.StgAccrualLimit;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Equals on the boxed values treats two nulls as equal and null versus a value
                    // as different, so clearing a set value still marks the wrapper dirty.
                    if (!Equals(Entity.StgAccrualLimit, value))
                    {
                        Entity.StgAccrualLimit = value;
                        // Dirty marking goes through the base class, which decides whether it
                        // applies; the record is already updated either way.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the comparison so bound controls refresh even when the value
                    // is unchanged, for example after a rejected or reformatted input.
                    RaisePropertyChanged(() => this.StgAccrualLimit);
                }
            }
        }

        public Nullable<DateTime> StgApprovalDate
        {

            get
            {
                return Entity?.StgApprovalDate;
            }
            set
            {
                if (!(Entity is null))
                {
                    // DateTime equality compares only ticks, so assigning the same instant with a
                    // different DateTimeKind counts as no change and the stored Kind is kept.
                    if (!Equals(Entity.StgApprovalDate, value))
                    {
                        Entity.StgApprovalDate = value;
                        AddConditionalIsDirty();
                    }
                    // MvvmLight reads the property name from this lambda, so renaming the property
                    // keeps the notification in step with it.
                    RaisePropertyChanged(() => this.StgApprovalDate);
                }
            }
        }

        /// <summary>
        /// Not nullable: with no record the getter yields 0, which a view cannot tell apart from a
        /// real zero cost.
        /// </summary>
        public decimal StgAuthCost
        {

            get
            {
                // The null-conditional makes the expression decimal?, and the fallback turns a
                // missing record into 0.
                return Entity?.StgAuthCost ?? 0;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Writing 0 over a stored 0 is no change and marks nothing, even though a
                    // missing record also reads as 0 in the getter.
                    if (!Equals(Entity.StgAuthCost, value))
                    {
                        Entity.StgAuthCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgAuthCost);
                }
            }
        }

        public Nullable<int> StgExactEquipment
        {

            get
            {
                return Entity?.StgExactEquipment;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Both sides box to an int or to null, so setting 0 over a stored null counts
                    // as a change and marks the wrapper dirty, while setting null over null does
                    // not.
                    if (!Equals(Entity.StgExactEquipment, value))
                    {
                        Entity.StgExactEquipment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgExactEquipment);
                }
            }
        }

        public Nullable<int> StgExactPart
        {

            get
            {
                return Entity?.StgExactPart;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.StgExactPart, value))
                    {
                        Entity.StgExactPart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgExactPart);
                }
            }
        }

        public Nullable<decimal> StgFreightLimit
        {

            get
            {
                return Entity?.StgFreightLimit;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Decimal equality ignores scale, so writing 2.50 over a stored 2.5 is treated
                    // as unchanged and the stored value keeps its single decimal place.
                    if (!Equals(Entity.StgFreightLimit, value))
                    {
                        Entity.StgFreightLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgFreightLimit);
                }
            }
        }

        public Nullable<bool> StgGraphicalcomms
        {

            get
            {
                return Entity?.StgGraphicalcomms;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Null, true and false are all distinct here, so setting false over a stored
                    // null marks the wrapper dirty.
                    if (!Equals(Entity.StgGraphicalcomms, value))
                    {
                        Entity.StgGraphicalcomms = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgGraphicalcomms);
                }
            }
        }

        public Nullable<DateTime> StgIamapprovalDate
        {

            get
            {
                return Entity?.StgIamapprovalDate;
            }
            set
            {
                if (!(Entity is null))
                {
                    // The same tick-only comparison as StgApprovalDate applies, so a value that
                    // differs only in DateTimeKind leaves the record untouched.
                    if (!Equals(Entity.StgIamapprovalDate, value))
                    {
                        Entity.StgIamapprovalDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgIamapprovalDate);
                }
            }
        }

        public Nullable<int> StgInvoiceHigh
        {

            get
            {
                return Entity?.StgInvoiceHigh;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Any int, negatives included, is passed straight through; no range check is
                    // applied before writing.
                    if (!Equals(Entity.StgInvoiceHigh, value))
                    {
                        Entity.StgInvoiceHigh = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgInvoiceHigh);
                }
            }
        }

        public Nullable<DateTime> StgIssueDate
        {

            get
            {
                return Entity?.StgIssueDate;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Writing null over a set issue date counts as a change and is stored, after
                    // which the getter returns null just as it does with no record attached.
                    if (!Equals(Entity.StgIssueDate, value))
                    {
                        Entity.StgIssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgIssueDate);
                }
            }
        }

        public Nullable<decimal> StgMincost
        {

            get
            {
                return Entity?.StgMincost;
            }
            set
            {
                if (!(Entity is null))
                {
                    // No relation to StgAccrualLimit or StgFreightLimit is enforced here; each
                    // decimal is compared and written on its own.
                    if (!Equals(Entity.StgMincost, value))
                    {
                        Entity.StgMincost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgMincost);
                }
            }
        }

        public Nullable<int> StgNoInvoiceDays
        {

            get
            {
                return Entity?.StgNoInvoiceDays;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Writing the same count again skips the dirty call but still raises the
                    // notification below, so listeners get an event with no change behind it.
                    if (!Equals(Entity.StgNoInvoiceDays, value))
                    {
                        Entity.StgNoInvoiceDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgNoInvoiceDays);
                }
            }
        }

        public Nullable<int> StgNoPricePo
        {

            get
            {
                return Entity?.StgNoPricePo;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.StgNoPricePo, value))
                    {
                        Entity.StgNoPricePo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgNoPricePo);
                }
            }
        }

        public Nullable<int> StgOrdInvBal
        {

            get
            {
                return Entity?.StgOrdInvBal;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.StgOrdInvBal, value))
                    {
                        Entity.StgOrdInvBal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgOrdInvBal);
                }
            }
        }

        /// <summary>
        /// Reads as DateTime.MinValue when no record is attached, since default for DateTime is
        /// that value.
        /// </summary>
        public DateTime StgUpdatedOn
        {

            get
            {
                return Entity?.StgUpdatedOn ?? default;
            }
            set
            {
                // Without a record the assignment is dropped silently and no notification is
                // raised, so the view keeps showing the default.
                if (!(Entity is null))
                {
                    // The tick-only comparison applies here too; because the field is not
                    // nullable, this setter cannot clear the value, only move it to another
                    // instant.
                    if (!Equals(Entity.StgUpdatedOn, value))
                    {
                        Entity.StgUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StgUpdatedOn);
                }
            }
        }

        public Nullable<DateTime> StgVatdate
        {

            get
            {
                return Entity?.StgVatdate;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.StgVatdate, value))
                    {
                        Entity.StgVatdate = value;
                        AddConditionalIsDirty();
                    }
                    // Like every property in this class, this one notifies under its own name
                    // only; no getter here reads another property, so no further notifications are
                    // needed.
                    RaisePropertyChanged(() => this.StgVatdate);
                }
            }
        }

    }
}

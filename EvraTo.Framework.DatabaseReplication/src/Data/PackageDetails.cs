/*
 * PackageDetails is a plain holder of public fields for one replication package: its number,
 * creation and receipt times, and size. PackageDetailsViewModel wraps it through BaseEntityWrapper
 * and exposes each field as a bindable property that reads and writes the entity directly. Getters
 * return the type's default when there is no entity, and setters then do nothing. When the entity
 * is present, a changed value is written and AddConditionalIsDirty is called, and PropertyChanged
 * is raised even when the value did not change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    /// <summary>
    /// Public fields, not properties, so change notification comes only through
    /// PackageDetailsViewModel.
    /// </summary>
    public class PackageDetails
    {
        public int PackageNumber;
        public DateTime PackageCreatedDate;
        public DateTime PackageReceivedDate;
        public int PackageSize;

    }

    public class PackageDetailsViewModel : BaseEntityWrapper<PackageDetails>
    {
        public int PackageNumber
        {
            // Returns 0 when no entity is wrapped, so a missing entity cannot be told apart from
            // package number 0.
            get { return Entity != null ? Entity.PackageNumber : default(int); }
            set
            {
                // Without an entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Equals boxes both ints and compares their values, so assigning 5 over 5
                    // skips the dirty mark.
                    if (!Equals(Entity.PackageNumber, value))
                    {
                        Entity.PackageNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Raised for every assignment while an entity exists, including one that left
                    // the value unchanged.
                    RaisePropertyChanged(() => PackageNumber);
                }
            }
        }

        public DateTime PackageCreatedDate
        {
            // Returns DateTime.MinValue when there is no entity.
            get { return Entity != null ? Entity.PackageCreatedDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs only in
                    // DateTimeKind counts as unchanged and is not written.
                    if (!Equals(Entity.PackageCreatedDate, value))
                    {
                        Entity.PackageCreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageCreatedDate);
                }
            }
        }

        public DateTime PackageReceivedDate
        {
            get { return Entity != null ? Entity.PackageReceivedDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageReceivedDate, value))
                    {
                        Entity.PackageReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageReceivedDate);
                }
            }
        }

        public int PackageSize
        {
            // Returns 0 without an entity. No unit or range is enforced on the size.
            get { return Entity != null ? Entity.PackageSize : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageSize, value))
                    {
                        Entity.PackageSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageSize);
                }
            }
        }

        /// <summary>
        /// Builds the wrapper without passing an entity to the base.
        /// </summary>
        public PackageDetailsViewModel()
        {

        }

        /// <summary>
        /// Forwards isStartMarkingDirty to the base wrapper and fixes the other two base flags to
        /// false.
        /// </summary>
        public PackageDetailsViewModel(PackageDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, false)
        {

        }
    }
}

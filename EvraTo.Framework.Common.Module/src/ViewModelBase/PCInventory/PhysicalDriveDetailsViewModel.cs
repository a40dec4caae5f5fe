/*
 * Exposes the drive letter, description and manufacturer of one physical disk for binding, and
 * keeps no copy of its own. Each value is written straight into the wrapped entity. The
 * constructors either wrap a record the caller supplies or create a fresh one. Both paths call the
 * same base constructor and differ only in the record passed and the third argument. Each setter
 * runs its steps in a fixed order: compare, assign, mark dirty on a real change, and then notify.
 */
using System;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PCInventory
{
    /// <summary>
    /// Wraps one physical disk record of a PC inventory. Every setter marks the record dirty only
    /// on a real change and stays inert while Entity is null.
    /// </summary>
    public class PhysicalDriveDetailsViewModel : BaseEntityWrapper<PhysicalDriveDetails>
    {
        #region Constructors

        /// <summary>
        /// Passes no entity to the base. While Entity is null, every getter returns null and every
        /// setter is ignored.
        /// </summary>
        public PhysicalDriveDetailsViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PhysicalDriveDetailsViewModel(PhysicalDriveDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PhysicalDriveDetailsViewModel(PhysicalDriveDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PhysicalDriveDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PhysicalDriveDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PhysicalDriveDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The letter is stored exactly as given, with no trimming or format check. "C", "C:" and
        /// "" are all distinct values, so moving between them marks the record dirty.
        /// </summary>
        public string DriveLetter
        {
            get { return this.Entity != null ? this.Entity.DriveLetter : default; }
            set
            {
                if (this.Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "c:" to "C:"
                    // counts as a change.
                    if (!Object.Equals(this.Entity.DriveLetter, value))
                    {
                        this.Entity.DriveLetter = value;
                        // This runs only after the entity already holds the new value.
                        this.AddConditionalIsDirty();
                    }
                    // The notification also goes out when nothing changed, so a binding that
                    // pushes back an identical value can re-read it without dirtying the record.
                    this.RaisePropertyChanged(() => this.DriveLetter);
                }
            }
        }

        public string Description
        {
            // A null entity and a record with a null description read the same.
            get { return this.Entity != null ? this.Entity.Description : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string Manufacturer
        {
            get { return this.Entity != null ? this.Entity.Manufacturer : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Case differences in the manufacturer name count as a change, for the same
                    // reason as for the drive letter.
                    if (!Object.Equals(this.Entity.Manufacturer, value))
                    {
                        this.Entity.Manufacturer = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Manufacturer);
                }
            }
        }

        #endregion
    }
}

/*
 * Wraps one installed-software record of a PC inventory entity for binding and change tracking.
 * Each property reads from the entity and writes back to it, marks the wrapper dirty only when the
 * value really changes, and raises a change notification on every set made while an entity is
 * present. The constructors for an existing entity pass false to the base as the third argument.
 * Those for a new entity build an empty entity and pass true, and both sets default
 * isStartMarkingDirty to true. InstalledDate is a DateTime value, while UpdatedDate is kept as
 * text.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PcInventorySoftwareDetailsViewModel : BaseEntityWrapper<PcInventorySoftwareDetails>
    {
        /// <summary>
        /// Gives the base no entity, so reads return defaults and writes are ignored until an
        /// entity is present.
        /// </summary>
        public PcInventorySoftwareDetailsViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PcInventorySoftwareDetailsViewModel(PcInventorySoftwareDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PcInventorySoftwareDetailsViewModel(PcInventorySoftwareDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PcInventorySoftwareDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PcInventorySoftwareDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PcInventorySoftwareDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        private string _productId;

        #region Properties
        /// <summary>
        /// If Entity is null, the getter returns null and the setter drops the value without any
        /// notification.
        /// </summary>
        public string FileName
        {
            get { return this.Entity != null ? this.Entity.FileName : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Compares with Object.Equals, so null and null count as equal and a repeated
                    // value does not mark the record dirty.
                    if (!Object.Equals(this.Entity.FileName, value))
                    {
                        this.Entity.FileName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        /// <summary>
        /// Held as free text, so two versions are compared by exact string equality, not by version
        /// order.
        /// </summary>
        public string Version
        {
            get { return this.Entity != null ? this.Entity.Version : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Version, value))
                    {
                        this.Entity.Version = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Version);
                }
            }
        }

        /// <summary>
        /// Follows the same write pattern: the entity is updated and the record marked dirty only
        /// on a real change.
        /// </summary>
        public string Description
        {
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

        /// <summary>
        /// Kept as entered; casing or spacing differences count as a change and mark the record
        /// dirty.
        /// </summary>
        public string Vendor
        {
            get { return this.Entity != null ? this.Entity.Vendor : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Vendor, value))
                    {
                        this.Entity.Vendor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Vendor);
                }
            }
        }

        /// <summary>
        /// A plain string mapped straight to the entity field, with no trimming or validation.
        /// </summary>
        public string ProductName
        {
            get { return this.Entity != null ? this.Entity.ProductName : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ProductName, value))
                    {
                        this.Entity.ProductName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProductName);
                }
            }
        }

        /// <summary>
        /// Without an entity, this reads DateTime.MinValue, the default for DateTime, not null.
        /// </summary>
        public DateTime InstalledDate
        {
            get { return this.Entity != null ? this.Entity.InstalledDate : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Both values are boxed and compared by value, so assigning the same date and
                    // time does not mark the record dirty.
                    if (!Object.Equals(this.Entity.InstalledDate, value))
                    {
                        this.Entity.InstalledDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InstalledDate);
                }
            }
        }

        /// <summary>
        /// Held as free text; the wrapper puts no limit on the allowed values.
        /// </summary>
        public string Type
        {
            get { return this.Entity != null ? this.Entity.Type : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// Unlike InstalledDate, this date is a string, so it is compared as text and no date
        /// parsing or format check happens here.
        /// </summary>
        public string UpdatedDate
        {
            get { return this.Entity != null ? this.Entity.UpdatedDate : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedDate, value))
                    {
                        this.Entity.UpdatedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedDate);
                }
            }
        }

        #endregion
    }
}

/*
 * Wraps one drive record of a PC inventory entity so its fields can be bound and tracked for
 * changes. Each property reads from the entity and writes back to it. A setter marks the wrapper
 * dirty only when the value differs, and raises a change notification even when the value is the
 * same. The constructors for an existing entity pass false to the base as the third argument, and
 * those for a new entity create an empty entity and pass true. Both sets default
 * isStartMarkingDirty to true when it is not given.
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
    public class PcInventoryDriveDetailsViewModel : BaseEntityWrapper<PcInventoryDriveDetails>
    {
        /// <summary>
        /// Passes no entity or context to the base, so the properties below read defaults and
        /// ignore writes until an entity is present.
        /// </summary>
        public PcInventoryDriveDetailsViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PcInventoryDriveDetailsViewModel(PcInventoryDriveDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PcInventoryDriveDetailsViewModel(PcInventoryDriveDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PcInventoryDriveDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PcInventoryDriveDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PcInventoryDriveDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        #region Properties

        /// <summary>
        /// Stored as text with no check on its format or length.
        /// </summary>
        public string DriveLetter
        {
            get { return this.Entity != null ? this.Entity.DriveLetter : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats two null strings as equal, so clearing an already empty
                    // value does not mark the record dirty.
                    if (!Object.Equals(this.Entity.DriveLetter, value))
                    {
                        this.Entity.DriveLetter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DriveLetter);
                }
            }
        }

        /// <summary>
        /// Size and FreeSpace are kept as strings, so no numeric check or unit conversion is made,
        /// and free space is never compared with size.
        /// </summary>
        public string Size
        {
            get { return this.Entity != null ? this.Entity.Size : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Size, value))
                    {
                        this.Entity.Size = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Size);
                }
            }
        }
        /// <summary>
        /// Same write pattern as Size: a value that differs, even only by text, marks the record
        /// dirty.
        /// </summary>
        public string FreeSpace
        {
            get { return this.Entity != null ? this.Entity.FreeSpace : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FreeSpace, value))
                    {
                        this.Entity.FreeSpace = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FreeSpace);
                }
            }
        }
        /// <summary>
        /// Read and written as free text; the wrapper does not restrict which values are allowed.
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

        #endregion
    }
}

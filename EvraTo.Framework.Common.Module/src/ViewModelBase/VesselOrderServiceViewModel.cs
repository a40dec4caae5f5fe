/*
 * Exposes the identifiers, descriptive text, service and warranty dates and deletion flag of a
 * wrapped VesselOrderService entity as bindable properties. Every property writes through to the
 * entity. Each property flags a change through AddConditionalIsDirty only on a real change and
 * raises a notification on each set while an entity exists. Construction goes through the
 * parameterless base constructor or the two-argument base overload, and no validation is
 * registered.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselOrderServiceViewModel : BaseEntityWrapper<VesselOrderService>
    {
        /// <summary>
        /// Leaves Entity to whatever the base parameterless constructor sets. Until an entity
        /// exists, every getter returns null or false and every setter does nothing.
        /// </summary>
        public VesselOrderServiceViewModel()
        {
        }

        /// <summary>
        /// Uses the base overload without the extra flags, so dirty tracking starts in whatever
        /// mode that overload chooses.
        /// </summary>
        public VesselOrderServiceViewModel(VesselOrderService entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Public Properties

        public string OrderLineId
        {
            // Null both when no entity is wrapped and when the line id is unset.
            get => this.Entity?.OrderLineId;
            set
            {
                if (this.Entity != null)
                {
                    // Ordinal comparison: "a1" and "A1" differ, so a case-only edit is written and
                    // flagged.
                    if (!Equals(this.Entity.OrderLineId, value))
                    {
                        this.Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }

                    // Sent on every set while an entity is present, changed or not.
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        public string ComponentId
        {
            get => this.Entity?.ComponentId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string VesselInventoryId
        {
            get => this.Entity?.VesselInventoryId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselInventoryId, value))
                    {
                        this.Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        public string ServiceName
        {
            get => this.Entity?.ServiceName;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ServiceName, value))
                    {
                        this.Entity.ServiceName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceName);
                }
            }
        }

        public DateTime? LastServiceDate
        {
            // Nullable DateTime; equal ticks count as unchanged even when Kind differs, and null
            // to any date is a change.
            get => this.Entity?.LastServiceDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LastServiceDate, value))
                    {
                        this.Entity.LastServiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastServiceDate);
                }
            }
        }

        public string Description
        {
            // Null, empty and whitespace-only text are all distinct values, so moving between them
            // is flagged.
            get => this.Entity?.Description;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string SystemAreaId
        {
            get => this.Entity?.SystemAreaId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string ComponentName
        {
            // Stored separately from ComponentId; changing one does not update the other.
            get => this.Entity?.ComponentName;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ServiceUnit
        {
            get => this.Entity?.ServiceUnit;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ServiceUnit, value))
                    {
                        this.Entity.ServiceUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceUnit);
                }
            }
        }

        public bool IsDeleted
        {
            // Unlike the other getters this one cannot return null: with no entity it reports
            // false, so a view cannot tell a missing entity from a live one that is not deleted.
            get => this.Entity?.IsDeleted ?? false;
            set
            {
                if (this.Entity != null)
                {
                    // Setting false on an entity that is already false changes nothing except the
                    // notification below.
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        // Only the flag changes; the wrapper removes nothing and every other
                        // property stays readable.
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public DateTime? WarrantyDate
        {
            // Independent of LastServiceDate; no ordering between the two dates is enforced.
            get => this.Entity?.WarrantyDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.WarrantyDate, value))
                    {
                        this.Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }


        public string Position
        {
            get => this.Entity?.Position;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Position, value))
                    {
                        this.Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string ClassCode
        {
            get => this.Entity?.ClassCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ClassCode, value))
                    {
                        this.Entity.ClassCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        public string Maker
        {
            // Stored exactly as given with no trimming, so "X " and "X" differ and the change is
            // flagged.
            get => this.Entity?.Maker;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Maker, value))
                    {
                        this.Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public string Designer
        {
            get => this.Entity?.Designer;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Designer, value))
                    {
                        this.Entity.Designer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string SerialNumber
        {
            // Not checked for uniqueness or format here; any string, including empty, is accepted
            // and written.
            get => this.Entity?.SerialNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SerialNumber, value))
                    {
                        this.Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    // The raise follows the dirty mark, so handlers see the entity already
                    // updated.
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }


        #endregion Public Properties
    }
}

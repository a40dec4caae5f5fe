/*
 * Exposes each field of a VesselMachinery entity as a bindable property that reads from and writes
 * to the wrapped Entity. Every setter follows the same sequence. It does nothing when no entity is
 * wrapped, and compares the incoming value with the stored one through Object.Equals. It writes
 * the value and calls AddConditionalIsDirty only when they differ, then raises a change
 * notification for that property whether or not the value changed. The entity is the only store
 * for these values, and the constructors choose which entity is wrapped and which flags reach the
 * base wrapper.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The wrapper adds no fields of its own, so anything a binding reads or writes here lands
    /// directly on the VesselMachinery instance held in Entity.
    /// </summary>
    public class VesselMachineryViewModel : BaseEntityWrapper<VesselMachinery>
    {
        #region Properties 

        public string VesselId
        {
            // The null-conditional read lets a binding query this property before any entity is
            // attached; it yields null instead of throwing.
            get { return this.Entity?.VesselId; }
            set
            {
                // Without an entity the assignment is silently dropped, and no change notification
                // is raised either, so the bound control keeps showing its previous value.
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning "A" over "A" or null over null counts as no change.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        // This call sits inside the inequality check, so reassigning an identical
                        // value never reaches the dirty-tracking logic; assigning "B" over null
                        // does.
                        this.AddConditionalIsDirty();
                    }

                    // The notification sits outside the inequality check, so it fires even when
                    // the value was unchanged, as long as an entity exists.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// PtrId and the string properties below repeat the VesselId pattern exactly; only the
        /// entity member they touch differs.
        /// </summary>
        public string PtrId
        {
            get { return this.Entity?.PtrId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string PtrName
        {
            get { return this.Entity?.PtrName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PtrName, value))
                    {
                        this.Entity.PtrName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrName);
                }
            }
        }

        public string Type
        {
            get { return this.Entity?.Type; }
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

        public string ComponentName
        {
            get { return this.Entity?.ComponentName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public string Maker
        {
            get { return this.Entity?.Maker; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Maker, value))
                    {
                        this.Entity.Maker = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Maker);
                }
            }
        }
	 
        /// <summary>
        /// KeyPar, ValueName and Value are plain pass-throughs with no cross-property rules, so
        /// setting one never touches another.
        /// </summary>
        public string KeyPar
        {
            get { return this.Entity?.KeyPar; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.KeyPar, value))
                    {
                        this.Entity.KeyPar = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.KeyPar);
                }
            }
        }

        public string ValueName
        {
            get { return this.Entity?.ValueName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ValueName, value))
                    {
                        this.Entity.ValueName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ValueName);
                }
            }
        }
		
        public string Value
        {
            get { return this.Entity?.Value; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Value, value))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }
		
        public int SeqOrder
        {
            // An int cannot hold null, so with no entity the getter falls back to 0; a binding
            // therefore sees 0 both for a missing entity and for a real SeqOrder of 0.
            get { return this.Entity?.SeqOrder ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed for Object.Equals, which still compares the integer
                    // values, so setting 3 over 3 is treated as unchanged.
                    if (!Object.Equals(this.Entity.SeqOrder, value))
                    {
                        this.Entity.SeqOrder = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SeqOrder);
                }
            }
        }

        public string PgrId
        {
            get { return this.Entity?.PgrId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        public string PpsId
        {
            get { return this.Entity?.PpsId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PpsId, value))
                    {
                        this.Entity.PpsId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PpsId);
                }
            }
        }

        public string Position
        {
            get { return this.Entity?.Position; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Position, value))
                    {
                        this.Entity.Position = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Position);
                }
            }
        }

        public bool Critical
        {
            // With no entity the getter reports false, which a bound check box shows the same way
            // as an entity whose Critical is false.
            get { return this.Entity?.Critical ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison works on boxed booleans, so toggling from false to true
                    // writes the value and calls the dirty hook, while re-setting true does not.
                    if (!Object.Equals(this.Entity.Critical, value))
                    {
                        this.Entity.Critical = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Critical);
                }
            }
        }

        public string Details
        {
            get { return this.Entity?.Details; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Details, value))
                    {
                        this.Entity.Details = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Details);
                }
            }
        }

        public string Area
        {
            get { return this.Entity?.Area; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Area, value))
                    {
                        this.Entity.Area = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Area);
                }
            }
        }

        public string Designer
        {
            get { return this.Entity?.Designer; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Designer, value))
                    {
                        this.Entity.Designer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Designer);
                }
            }
        }

        /// <summary>
        /// The remaining properties repeat the same read-through and compare-then-write pattern for
        /// their own entity members.
        /// </summary>
        public string PtrManufacturerId
        {
            get { return this.Entity?.PtrManufacturerId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PtrManufacturerId, value))
                    {
                        this.Entity.PtrManufacturerId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrManufacturerId);
                }
            }
        }

        public string EdtId
        {
            get { return this.Entity?.EdtId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EdtId, value))
                    {
                        this.Entity.EdtId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EdtId);
                }
            }
        }

        public string PptId
        {
            get { return this.Entity?.PptId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PptId, value))
                    {
                        this.Entity.PptId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PptId);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This overload delegates with isStartMarkingDirty set to true, so wrapping an existing
        /// entity this way uses the same base setup as the three-argument overload with that flag
        /// on.
        /// </summary>
        public VesselMachineryViewModel(VesselMachinery entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The existing entity goes to the base with false as the third argument, while the
        /// context-only overload passes true. That argument is what distinguishes a supplied entity
        /// from a freshly created one when the base is set up.
        /// </summary>
        public VesselMachineryViewModel(VesselMachinery entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// This overload delegates with isStartMarkingDirty set to true, so it behaves like the
        /// two-argument overload called with that flag on.
        /// </summary>
        public VesselMachineryViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A new, empty VesselMachinery is created here and wrapped with true as the third base
        /// argument, so the view model starts with an entity and every setter takes effect from the
        /// first assignment.
        /// </summary>
        public VesselMachineryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselMachinery(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// This constructor passes no entity and relies on the base class's parameterless
        /// constructor. The null-tolerant getters return null, 0 or false when nothing is wrapped,
        /// and setters are ignored until an entity is present.
        /// </summary>
        public VesselMachineryViewModel()
        {
        }
        #endregion
    }
}

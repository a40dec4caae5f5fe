/*
 * Gives a VesselVoucherDetailLine bindable string, StringBuilder and int properties, plus the
 * constructors for this partial class. Each property reads through to Entity. When Entity exists,
 * a set writes back only on an object.Equals difference, calls AddConditionalIsDirty after that
 * write, and raises PropertyChanged every time. The two wrapping constructors take the caller's
 * entity and the two creating constructors build a new one. Each shorter form forwards with
 * isStartMarkingDirty set to true. The parameterless form sets no entity or context here, so its
 * properties read as defaults until an entity is supplied.
 */
using EvraTo.Contracts.Custom.Accounts;
using System;
using System.Text;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editable wrapper over a VesselVoucherDetailLine. With an entity, a differing value is
    /// written and the wrapper is marked dirty, and PropertyChanged is raised on every set. With no
    /// entity, getters return defaults and setters are ignored.
    /// </summary>
    public partial class VesselVoucherDetailLineViewModel : BaseEntityWrapper<VesselVoucherDetailLine>
    {

        public System.String DR_Account
        {
            // With no entity the getter returns null, the same value a stored null gives, so
            // callers cannot tell the two apart from this property.
            get { return Entity != null ? Entity.DR_Account : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison with no trimming: "dr" over "DR" or "DR "
                    // over "DR" counts as a change.
                    if (!object.Equals(Entity.DR_Account, value))
                    {
                        Entity.DR_Account = value;
                        // Runs only on a real change. Writing back the value already stored leaves
                        // the entity untouched and the wrapper not dirty.
                        AddConditionalIsDirty();

                    }
                    // Raised on every set while Entity exists, after the dirty mark when there was
                    // one, so bindings refresh even on an unchanged value.
                    RaisePropertyChanged(() => DR_Account);
                }
            }
        }
        /// <summary>
        /// Same rules as DR_Account. Neither setter reads the other, so a line may hold the same
        /// account on both sides, or only one of them.
        /// </summary>
        public System.String CR_Account
        {
            get { return Entity != null ? Entity.CR_Account : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CR_Account, value))
                    {
                        Entity.CR_Account = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => CR_Account);
                }
            }
        }
        /// <summary>
        /// Claims, Seasonal, Nationality and Rank are stored as given; no setter here trims,
        /// validates or updates another field.
        /// </summary>
        public System.String Claims
        {
            get { return Entity != null ? Entity.Claims : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Claims, value))
                    {
                        Entity.Claims = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Claims);
                }
            }
        }
        public System.String Seasonal
        {
            get { return Entity != null ? Entity.Seasonal : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Seasonal, value))
                    {
                        Entity.Seasonal = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Seasonal);
                }
            }
        }
        public System.String Nationality
        {
            get { return Entity != null ? Entity.Nationality : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public System.String Rank
        {
            get { return Entity != null ? Entity.Rank : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// Vessel is free text on the line; setting it does not look up or change any other record.
        /// </summary>
        public System.String Vessel
        {
            get { return Entity != null ? Entity.Vessel : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Vessel);
                }
            }
        }
        public System.String General1
        {
            get { return Entity != null ? Entity.General1 : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.General1, value))
                    {
                        Entity.General1 = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => General1);
                }
            }
        }
        public System.String General3
        {
            get { return Entity != null ? Entity.General3 : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.General3, value))
                    {
                        Entity.General3 = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => General3);
                }
            }
        }
        /// <summary>
        /// Curr is plain text; nothing in this setter checks it against a list or ties it to
        /// Orig_Amount.
        /// </summary>
        public System.String Curr
        {
            get { return Entity != null ? Entity.Curr : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Curr, value))
                    {
                        Entity.Curr = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Curr);
                }
            }
        }
        /// <summary>
        /// Ref is not checked for uniqueness across lines, so two lines may carry the same value.
        /// </summary>
        public System.String Ref
        {
            get { return Entity != null ? Entity.Ref : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Ref, value))
                    {
                        Entity.Ref = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Ref);
                }
            }
        }
        /// <summary>
        /// Text is stored exactly as given. An empty string and null are different stored values,
        /// so switching between them marks the line dirty.
        /// </summary>
        public System.String Text
        {
            get { return Entity != null ? Entity.Text : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }
        public StringBuilder Errors
        {
            // Returns the entity's own instance. Appending through this getter changes the entity
            // without calling AddConditionalIsDirty or raising PropertyChanged.
            get { return Entity != null ? Entity.Errors : default(StringBuilder); }
            set
            {
                if (Entity != null)
                {
                    // StringBuilder does not override Equals(object), so this is a reference
                    // check. Assigning back the same, modified instance is no change; only a
                    // different instance marks the wrapper dirty.
                    if (!object.Equals(Entity.Errors, value))
                    {
                        Entity.Errors = value;
                        AddConditionalIsDirty();

                    }
                    // Raised even when the same instance is assigned back. Re-setting Errors after
                    // appending in place therefore refreshes bindings, though it still does not
                    // mark the wrapper dirty.
                    RaisePropertyChanged(() => Errors);
                }
            }
        }
        public System.Int32 LineNumber
        {
            // With no entity this reads 0, so a 0 here may mean there is no entity rather than a
            // stored line number of 0.
            get { return Entity != null ? Entity.LineNumber : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    // Compared by value; the setter does not check the number against other lines.
                    if (!object.Equals(Entity.LineNumber, value))
                    {
                        // The entity is updated before AddConditionalIsDirty runs, in the same
                        // order as every other setter here.
                        Entity.LineNumber = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => LineNumber);
                }
            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselVoucherDetailLineViewModel(VesselVoucherDetailLine entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps the caller's entity, with false as the third base argument.
        /// </summary>
        public VesselVoucherDetailLineViewModel(VesselVoucherDetailLine entity, EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true; the two-argument form then creates the new
        /// VesselVoucherDetailLine that this wrapper edits.
        /// </summary>
        public VesselVoucherDetailLineViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates a fresh VesselVoucherDetailLine and passes true as the third base argument.
        /// </summary>
        public VesselVoucherDetailLineViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(new VesselVoucherDetailLine(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Runs the parameterless base constructor and supplies no entity or context here.
        /// </summary>
        public VesselVoucherDetailLineViewModel()
        { }
    }
}

/*
 * Wraps a VesselAttributeLookupResponse entity so its fields can be bound and edited. Each
 * property reads through to the entity, and a setter stores the value and flags the wrapper dirty
 * only when it differs, while still raising PropertyChanged. The wrapper adds a selection flag
 * that calls a handler when it turns on, and it clears OnSelected during cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Custom;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAttributeLookupResponseViewModel : BaseEntityWrapper<VesselAttributeLookupResponse>
    {
        /// <summary>
        /// With no entity wrapped, the getter returns null and the setter silently discards the
        /// value without raising PropertyChanged.
        /// </summary>
        public String VlkId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VlkId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value, so reassigning equal text does not
                    // mark the wrapper dirty. Null and an empty string still count as different.
                    if (!object.Equals(this.Entity.VlkId, value))
                    {
                        this.Entity.VlkId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VlkId);
                }
            }
        }

        public String LookupCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LookupCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LookupCode, value))
                    {
                        this.Entity.LookupCode = value; this.AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, changed or not, so bound
                    // views refresh even on a redundant set.
                    this.RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        public String Name
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Name;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Name);
                }
            }
        }

        public String Description
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Description;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        public String Param1
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Param1;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Param1, value))
                    {
                        this.Entity.Param1 = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Param1);
                }
            }
        }

        public String Setting
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Setting;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Setting, value))
                    {
                        this.Entity.Setting = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Setting);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and hands over to the three-argument constructor.
        /// </summary>
        public VesselAttributeLookupResponseViewModel(VesselAttributeLookupResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// An entity supplied by the caller goes to the base with false as the third argument. The
        /// context-only form below passes true with a new, empty entity instead.
        /// </summary>
        public VesselAttributeLookupResponseViewModel(VesselAttributeLookupResponse entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselAttributeLookupResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        public VesselAttributeLookupResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new VesselAttributeLookupResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor, so no entity or context is given here.
        /// </summary>
        public VesselAttributeLookupResponseViewModel() : base()
        {
        }
        /// <summary>
        /// OnIsSelectedChanged runs only when the flag changes to true. Deselecting updates the
        /// flag but calls no handler, and setting true again while already true does nothing.
        /// </summary>
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                if (this.Set(() => IsSelected, ref this._isSelected, value))
                {
                    if (value)
                    {
                        OnIsSelectedChanged();
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // OnSelected is cleared before base.Cleanup, so this wrapper no longer holds whatever
            // it referenced once cleanup finishes.
            this.OnSelected = null;
            base.Cleanup();
        }
    }
}

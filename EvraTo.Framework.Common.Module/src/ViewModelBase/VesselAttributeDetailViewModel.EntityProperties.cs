/*
 * Exposes four string fields of a VesselAttributeDetail entity as bindable view model properties.
 * Each getter returns null while no entity is wrapped, and each setter then ignores the value
 * entirely. With an entity present, a setter writes the value and calls AddConditionalIsDirty only
 * when object.Equals reports a difference, yet it raises the property change on every assignment.
 * The constructors follow the same scheme as the other wrappers and differ only in whether the
 * entity is supplied or freshly created.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAttributeDetailViewModel : BaseEntityWrapper<VesselAttributeDetail>
    {
        #region Properties

        public string VlkId
        {
            get
            {
                return Entity != null ? Entity.VlkId : default(string);
            }
            set
            {
                // Without an entity the assignment is dropped and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal: setting "A" over "A", or null over
                    // null, skips both the write and the dirty call, while "B" over "A" does both.
                    if (!object.Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                    }
                    // Fires even for an unchanged value, so listeners hear about every assignment
                    // to a wrapped entity.
                    RaisePropertyChanged(() => this.VlkId);
                }
            }
        }
        public string VlkLookupCode
        {
            get
            {
                return Entity != null ? Entity.VlkLookupCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkLookupCode, value))
                    {
                        Entity.VlkLookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkLookupCode);
                }
            }
        }
        public string VlkName
        {
            get
            {
                return Entity != null ? Entity.VlkName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkName, value))
                    {
                        Entity.VlkName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkName);
                }
            }
        }
        /// <summary>
        /// RowIdentifier is settable and dirty-tracked exactly like the lookup fields above.
        /// </summary>
        public string RowIdentifier
        {
            get
            {
                return Entity != null ? Entity.RowIdentifier : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RowIdentifier);
                }
            }
        }
        #endregion Properties
        #region Constructors

        public VesselAttributeDetailViewModel(VesselAttributeDetail entity, INavigationContext context) : this(entity, context, true)
        {
            ;
        }

        public VesselAttributeDetailViewModel(VesselAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public VesselAttributeDetailViewModel(INavigationContext context) : this(context, true)
        {
            ;
        }

        /// <summary>
        /// These are the only overloads that create the entity themselves; they pass true as the
        /// third base argument, where the entity-taking ones pass false.
        /// </summary>
        public VesselAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        public VesselAttributeDetailViewModel()
        {
            ;
        }
        #endregion Constructors
    }
}

/*
 * Exposes the fields of a consumable grade detail record to data binding, reading and writing each
 * value directly on the wrapped entity. Every setter follows the same sequence. It does nothing
 * when there is no entity. Otherwise the Changing hook may adjust the incoming value, and the
 * value is written only if it differs by object.Equals, which then marks the wrapper dirty and
 * runs the Changed hook. PropertyChanged is raised whether or not anything was written.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public partial class ConsumableGradeDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.PMSSpares.ConsumableGradeDetail>
    {
        /// <summary>
        /// Wraps an existing entity; unlike the constructor further down, it runs no OnCreated or
        /// OnInitialised hooks.
        /// </summary>
        public ConsumableGradeDetailViewModel(EvraTo.Framework.Common.Model.Marine.PMSSpares.ConsumableGradeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public string GrdId
        {
            // With no entity the getter returns null rather than throwing, so a bound field simply
            // shows empty.
            get { return (Entity != null ? Entity.GrdId : null); }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by reference and can replace it; the replaced
                    // value is what gets compared and stored.
                    OngrdIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so assigning null to a field that
                    // is already null writes nothing and leaves the dirty state alone.
                    if (!object.Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                        OngrdIdChanged();
                    }
                    // Raised even when nothing was written, for example when the Changing hook
                    // coerced the value back to the stored one, so bindings reread the current
                    // value.
                    RaisePropertyChanged(() => GrdId);
                }
            }
        }
        public int? ObrandId
        {
            get { return (Entity != null ? Entity.ObrandId : null); }
            set
            {
                if (Entity != null)
                {
                    OnobrandIdChanging(ref value);
                    // For nullable ints object.Equals compares the boxed values: 5 and 5 count as
                    // equal, while null and 0 differ and are written.
                    if (!object.Equals(Entity.ObrandId, value))
                    {
                        Entity.ObrandId = value;
                        AddConditionalIsDirty();
                        OnobrandIdChanged();
                    }
                    RaisePropertyChanged(() => ObrandId);
                }
            }
        }
        public int? OilGradeId
        {
            get { return (Entity != null ? Entity.OilGradeId : null); }
            set
            {
                if (Entity != null)
                {
                    OnoilGradeIdChanging(ref value);
                    if (!object.Equals(Entity.OilGradeId, value))
                    {
                        Entity.OilGradeId = value;
                        AddConditionalIsDirty();
                        OnoilGradeIdChanged();
                    }
                    RaisePropertyChanged(() => OilGradeId);
                }
            }
        }
        public string OilManufacturer
        {
            get { return (Entity != null ? Entity.OilManufacturer : null); }
            set
            {
                if (Entity != null)
                {
                    OnoilManufacturerChanging(ref value);
                    if (!object.Equals(Entity.OilManufacturer, value))
                    {
                        Entity.OilManufacturer = value;
                        AddConditionalIsDirty();
                        OnoilManufacturerChanged();
                    }
                    RaisePropertyChanged(() => OilManufacturer);
                }
            }
        }
        public string Grade
        {
            get { return (Entity != null ? Entity.Grade : null); }
            set
            {
                if (Entity != null)
                {
                    OngradeChanging(ref value);
                    if (!object.Equals(Entity.Grade, value))
                    {
                        Entity.Grade = value;
                        AddConditionalIsDirty();
                        OngradeChanged();
                    }
                    RaisePropertyChanged(() => Grade);
                }
            }
        }
        public string OilBrand
        {
            get { return (Entity != null ? Entity.OilBrand : null); }
            set
            {
                if (Entity != null)
                {
                    OnoilBrandChanging(ref value);
                    if (!object.Equals(Entity.OilBrand, value))
                    {
                        Entity.OilBrand = value;
                        AddConditionalIsDirty();
                        OnoilBrandChanged();
                    }
                    RaisePropertyChanged(() => OilBrand);
                }
            }
        }
        /// <summary>
        /// Creates a new, empty ConsumableGradeDetail to wrap; isStartMarkingDirty is passed
        /// straight to the base constructor.
        /// </summary>
        public ConsumableGradeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ConsumableGradeDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor has set
            // up the new entity.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Each pair brackets one property's setter; if no other part of the class implements a
        /// hook, its call does nothing.
        /// </summary>
        partial void OngrdIdChanging(ref string value);
        partial void OngrdIdChanged();
        partial void OnobrandIdChanging(ref int? value);
        partial void OnobrandIdChanged();
        partial void OnoilGradeIdChanging(ref int? value);
        partial void OnoilGradeIdChanged();
        partial void OnoilManufacturerChanging(ref string value);
        partial void OnoilManufacturerChanged();
        partial void OngradeChanging(ref string value);
        partial void OngradeChanged();
        partial void OnoilBrandChanging(ref string value);
        partial void OnoilBrandChanged();
    }
}

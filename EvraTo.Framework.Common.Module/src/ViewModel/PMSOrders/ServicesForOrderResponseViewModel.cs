/*
 * Binds a ServicesForOrderResponse record to the UI. Every property reads straight from the
 * wrapped entity and writes back through the same setter steps. A set first passes the value
 * through a changing hook and compares it with the stored value. On a difference it stores the
 * value, calls AddConditionalIsDirty and the changed hook, and then raises change notification for
 * that property. One constructor wraps an entity the caller supplies. The other builds a fresh
 * entity, passes dirty-marking and validation settings to the base, and then runs OnCreated and
 * OnInitialised. The hooks are partial methods declared at the end.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class ServicesForOrderResponseViewModel : BaseEntityWrapper<ServicesForOrderResponse>
    {
        /// <summary>
        /// Only the entity and context reach the base, so the remaining base settings take their
        /// defaults. Unlike the other constructor, this one does not call OnCreated or
        /// OnInitialised, so setup placed in those hooks does not run for an entity passed in here.
        /// </summary>
        public ServicesForOrderResponseViewModel(ServicesForOrderResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

    
        #region Wrapped Properties
        
        /// <summary>
        /// Every property in this class follows one pattern. With no entity the getter returns the
        /// default and the setter does nothing. The changing hook can rewrite the value by ref. The
        /// dirty mark and the changed hook happen only on a real change.
        /// </summary>
        public string VesInventoryId
        {
            // The property has no backing field and each read goes to the entity. A change made
            // directly on the entity shows here on the next read, but this wrapper raises no
            // notification for it.
            get { return Entity == null ? default(string) : Entity.VesInventoryId; }
            set
            {
                if (Entity != null)
                {
                    // The equality check sees the value the hook produced, not the raw input.
                    OnVesInventoryIdChanging(ref value);
                    // object.Equals compares strings by value, ordinal and case-sensitive. Setting
                    // "abc" over "ABC" counts as a change and marks dirty, while null over null
                    // does not. Null and the empty string differ, so clearing a null field to ""
                    // still marks the record dirty.
                    if (!object.Equals(Entity.VesInventoryId, value))
                    {
                        // The entity already holds the new value when AddConditionalIsDirty and
                        // OnVesInventoryIdChanged run, so both see the updated state.
                        Entity.VesInventoryId = value;
                        AddConditionalIsDirty();
                        // The changed hook runs before the notification below, so listeners that
                        // re-read the property see whatever the hook left behind.
                        OnVesInventoryIdChanged();
                    }
					// The property-changed event is raised even when nothing was stored, so any
					// bound control re-reads the value after every set.
					RaisePropertyChanged(() => VesInventoryId);
                }
            }
        }
        
        public string ComponentName
        {
            get { return Entity == null ? default(string) : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    // Names are compared exactly as given with no trimming. "Pump " is a different
                    // value from "Pump" and sets the dirty flag.
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
					RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        
        /// <summary>
        /// ComponentId and ComponentName are stored separately. Changing one does not refresh or
        /// check the other.
        /// </summary>
        public string ComponentId
        {
            get { return Entity == null ? default(string) : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        // AddConditionalIsDirty is reached once per real change. Repeating the
                        // same set afterwards leaves it uncalled.
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
					RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        
        public string SystemAreaId
        {
            get { return Entity == null ? default(string) : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
					RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        
        public string ServiceName
        {
            get { return Entity == null ? default(string) : Entity.ServiceName; }
            set
            {
                if (Entity != null)
                {
                    OnServiceNameChanging(ref value);
                    if (!object.Equals(Entity.ServiceName, value))
                    {
                        Entity.ServiceName = value;
                        AddConditionalIsDirty();
                        OnServiceNameChanged();
                    }
					RaisePropertyChanged(() => ServiceName);
                }
            }
        }
        
        public string ServiceUnit
        {
            get { return Entity == null ? default(string) : Entity.ServiceUnit; }
            set
            {
                if (Entity != null)
                {
                    OnServiceUnitChanging(ref value);
                    // The unit is free text with no check against ServiceName or any list.
                    // Whatever the changing hook leaves is stored as is.
                    if (!object.Equals(Entity.ServiceUnit, value))
                    {
                        Entity.ServiceUnit = value;
                        AddConditionalIsDirty();
                        OnServiceUnitChanged();
                    }
					RaisePropertyChanged(() => ServiceUnit);
                }
            }
        }
        
        /// <summary>
        /// Reads as null without an entity. Date columns that sort or format this value must accept
        /// null.
        /// </summary>
        public DateTime? LastServiceDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastServiceDate; }
            set
            {
                if (Entity != null)
                {
                    OnLastServiceDateChanging(ref value);
                    // For DateTime? the boxed values compare by ticks only, because DateTime
                    // equality ignores Kind. Writing 10:00 Utc over a stored 10:00 Local counts as
                    // equal, so nothing is stored and the entity keeps its old Kind. Null over
                    // null is also equal.
                    if (!object.Equals(Entity.LastServiceDate, value))
                    {
                        Entity.LastServiceDate = value;
                        AddConditionalIsDirty();
                        OnLastServiceDateChanged();
                    }
					RaisePropertyChanged(() => LastServiceDate);
                }
            }
        }
        
        public string Description
        {
            get { return Entity == null ? default(string) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
					RaisePropertyChanged(() => Description);
                }
            }
        }
        
        /// <summary>
        /// WarrantyDate has no ordering rule against LastServiceDate. Both accept any value, and no
        /// cross-field check happens here.
        /// </summary>
        public DateTime? WarrantyDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.WarrantyDate; }
            set
            {
                if (Entity != null)
                {
                    OnWarrantyDateChanging(ref value);
                    if (!object.Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                        OnWarrantyDateChanged();
                    }
					RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }
        
        public string Position
        {
            get { return Entity == null ? default(string) : Entity.Position; }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
					RaisePropertyChanged(() => Position);
                }
            }
        }
        
        public string ClassCode
        {
            get { return Entity == null ? default(string) : Entity.ClassCode; }
            set
            {
                if (Entity != null)
                {
                    OnClassCodeChanging(ref value);
                    if (!object.Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                        OnClassCodeChanged();
                    }
					RaisePropertyChanged(() => ClassCode);
                }
            }
        }
        
        public string Maker
        {
            get { return Entity == null ? default(string) : Entity.Maker; }
            set
            {
                if (Entity != null)
                {
                    OnMakerChanging(ref value);
                    if (!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                        OnMakerChanged();
                    }
					RaisePropertyChanged(() => Maker);
                }
            }
        }
        
        public string Designer
        {
            get { return Entity == null ? default(string) : Entity.Designer; }
            set
            {
                if (Entity != null)
                {
                    OnDesignerChanging(ref value);
                    if (!object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                        OnDesignerChanged();
                    }
					RaisePropertyChanged(() => Designer);
                }
            }
        }
        
        public string SerialNumber
        {
            get { return Entity == null ? default(string) : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    OnSerialNumberChanging(ref value);
                    // This setter does not normalise the serial number, so only the changing hook
                    // can alter what gets stored.
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                        OnSerialNumberChanged();
                    }
					RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        

		#endregion

		#region ctor constructor
		/// <summary>
		/// Wraps a new empty ServicesForOrderResponse and ignores read-only state.
		/// isStartMarkingDirty decides whether the first edits mark it dirty.
		/// </summary>
		public ServicesForOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ServicesForOrderResponse(), context: context, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated must stay ahead of OnInitialised. Partial hooks may depend on this order.
            OnCreated();
            // The base constructor has already run with the new entity before this body, so both
            // hooks run after base setup is complete.
            OnInitialised();
        }
   		#endregion
        /// <summary>
        /// By C# rules a partial method with no implementing declaration is removed together with
        /// every call to it and the evaluation of its arguments. In that case the setters above
        /// store the caller's value unchanged and no changed hook runs.
        /// </summary>
        partial void OnVesInventoryIdChanging(ref string value);
        partial void OnVesInventoryIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnServiceNameChanging(ref string value);
        partial void OnServiceNameChanged();
        partial void OnServiceUnitChanging(ref string value);
        partial void OnServiceUnitChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so a hook may replace a date or set it to null
        /// before the equality check decides whether anything changed.
        /// </summary>
        partial void OnLastServiceDateChanging(ref DateTime? value);
        partial void OnLastServiceDateChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnWarrantyDateChanging(ref DateTime? value);
        partial void OnWarrantyDateChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnClassCodeChanging(ref string value);
        partial void OnClassCodeChanged();
        partial void OnMakerChanging(ref string value);
        partial void OnMakerChanged();
        partial void OnDesignerChanging(ref string value);
        partial void OnDesignerChanged();
        partial void OnSerialNumberChanging(ref string value);
        partial void OnSerialNumberChanged();
    }
}

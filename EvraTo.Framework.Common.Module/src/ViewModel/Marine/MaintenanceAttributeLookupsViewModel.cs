/*
 * Wraps a maintenance attribute lookup entity so its fields can be bound and edited. Each data
 * property reads through to the wrapped Entity. On a set, it runs a Changing hook that may rewrite
 * the value, writes the entity only when the value really differs, marks the wrapper dirty, runs a
 * Changed hook and raises change notification. Selection is kept on the wrapper rather than on the
 * entity, and each real change of it is reported to a single OnSelected callback. The partial
 * hooks at the end let another part of the class intercept edits.
 */
#region Using Directives

using System;

using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Marine {
    public partial class MaintenanceAttributeLookupsViewModel : BaseEntityWrapper<MaintenanceAttributeLookup> 
	{  
        /// <summary>
        /// Wraps an existing entity and forwards the caller's choice on dirty marking. It passes
        /// false as the third base argument, where the constructor that creates a fresh entity
        /// passes true.
        /// </summary>
        public MaintenanceAttributeLookupsViewModel(MaintenanceAttributeLookup entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shortcut that always starts dirty marking, the same as passing true to the
        /// three-argument constructor.
        /// </summary>
        public MaintenanceAttributeLookupsViewModel(MaintenanceAttributeLookup entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A public field rather than an event, so assigning it replaces any earlier handler. It is
        /// invoked with no arguments, so the handler must already hold a reference to the item it
        /// watches.
        /// </summary>
        public Action OnSelected;
		public String AttributeId
        {
            // With no wrapped entity the getter returns null instead of throwing, so bindings can
            // attach before an entity exists.
            get { return Entity == null ? default(String) : Entity.AttributeId; }
            set
            {
                // Without an entity the set is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The hook runs before the comparison and takes the value by ref, so it can
                    // replace the incoming text. When no implementation of the partial method
                    // exists, C# removes the call entirely.
                    OnAttributeIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by value.
                    // Assigning the same text again therefore leaves the entity and the dirty
                    // state untouched.
                    if (!object.Equals(Entity.AttributeId, value))
                    {
                        Entity.AttributeId = value;
                        // Dirty marking is reached only for a real change, after the entity
                        // already holds the new value.
                        AddConditionalIsDirty();
                        OnAttributeIdChanged();
                    }
                    // Raised for every set on a present entity, changed or not, so a binding also
                    // sees a value the Changing hook substituted.
                    RaisePropertyChanged(() => AttributeId);
                 }
            }
        }
		
		public String AttributeName
        {
            get { return Entity == null ? default(String) : Entity.AttributeName; }
            set
            {
                if (Entity != null)
                {
                    OnAttributeNameChanging(ref value);
                    if (!object.Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                        OnAttributeNameChanged();
                    }
                    RaisePropertyChanged(() => AttributeName);
                 }
            }
        }
		
		public String AttributeDescription
        {
            get { return Entity == null ? default(String) : Entity.AttributeDescription; }
            set
            {
                if (Entity != null)
                {
                    OnAttributeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.AttributeDescription, value))
                    {
                        Entity.AttributeDescription = value;
                        AddConditionalIsDirty();
                        OnAttributeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => AttributeDescription);
                 }
            }
        }
		
		public String LookupCode
        {
            get { return Entity == null ? default(String) : Entity.LookupCode; }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);
                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }
                    RaisePropertyChanged(() => LookupCode);
                 }
            }
        }
		
		public Int32? SortOrder
        {
            // A null sort order and a missing entity both read as null, so callers cannot tell
            // them apart through this getter.
            get { return Entity == null ? default(Int32?) : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    OnSortOrderChanging(ref value);
                    // Equals on boxed nullable ints compares values. For example, 3 against 3 is
                    // unchanged and null against null is unchanged, while null against 0 counts as
                    // a change.
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                        OnSortOrderChanged();
                    }
                    RaisePropertyChanged(() => SortOrder);
                 }
            }
        }
		
		public String PathButtonImage
        {
            get { return Entity == null ? default(String) : Entity.PathButtonImage; }
            set
            {
                if (Entity != null)
                {
                    OnPathButtonImageChanging(ref value);
                    if (!object.Equals(Entity.PathButtonImage, value))
                    {
                        Entity.PathButtonImage = value;
                        AddConditionalIsDirty();
                        OnPathButtonImageChanged();
                    }
                    RaisePropertyChanged(() => PathButtonImage);
                 }
            }
        }
		
		public String MlaParams
        {
            get { return Entity == null ? default(String) : Entity.MlaParams; }
            set
            {
                if (Entity != null)
                {
                    OnMlaParamsChanging(ref value);
                    if (!object.Equals(Entity.MlaParams, value))
                    {
                        Entity.MlaParams = value;
                        AddConditionalIsDirty();
                        OnMlaParamsChanged();
                    }
                    RaisePropertyChanged(() => MlaParams);
                 }
            }
        }
		
		public String MlaParam2
        {
            get { return Entity == null ? default(String) : Entity.MlaParam2; }
            set
            {
                if (Entity != null)
                {
                    OnMlaParam2Changing(ref value);
                    if (!object.Equals(Entity.MlaParam2, value))
                    {
                        Entity.MlaParam2 = value;
                        AddConditionalIsDirty();
                        OnMlaParam2Changed();
                    }
                    RaisePropertyChanged(() => MlaParam2);
                 }
            }
        }

        #region Is Selected
        /// <summary>
        /// Held on the wrapper, not the entity, so selecting an item never writes to the entity or
        /// its dirty state.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The callback fires only when Set reports a change, so reselecting an already
                // selected item does nothing. The field is already updated by then, so the handler
                // reads the new IsSelected.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnSelected != null)
                    {
                        OnSelected();
                    }
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a blank entity and passes true as the third base argument. It then runs
        /// OnCreated before OnInitialised; the other constructors call neither.
        /// </summary>
        public MaintenanceAttributeLookupsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MaintenanceAttributeLookup(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Hook pairs for every data property. Each Changing hook may rewrite the incoming value
        /// before the comparison, and each Changed hook runs only after the entity has been updated
        /// and marked dirty.
        /// </summary>
        partial void OnAttributeIdChanging(ref String value);
        partial void OnAttributeIdChanged();
        partial void OnAttributeNameChanging(ref String value);
        partial void OnAttributeNameChanged();
        partial void OnAttributeDescriptionChanging(ref String value);
        partial void OnAttributeDescriptionChanged();
        partial void OnLookupCodeChanging(ref String value);
        partial void OnLookupCodeChanged();
        partial void OnSortOrderChanging(ref Int32? value);
        partial void OnSortOrderChanged();
        partial void OnPathButtonImageChanging(ref String value);
        partial void OnPathButtonImageChanged();
        partial void OnMlaParamsChanging(ref String value);
        partial void OnMlaParamsChanged();
        partial void OnMlaParam2Changing(ref String value);
        partial void OnMlaParam2Changed();
    }
}

/*
 * Wraps a ComponentAlternativeNumberResponse so that a view can bind to and edit its three string
 * fields. Each property passes reads and writes straight through to the entity, tolerates a null
 * entity, marks the wrapper dirty only on a real change, and offers partial hooks before and after
 * each change. One pair of constructors wraps an existing entity and calls only OnInitialised. The
 * other pair builds a fresh entity and calls OnCreated and then OnInitialised.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSComponent
{
    public partial class ComponentAlternativeNumberResponseViewModel : BaseEntityWrapper<ComponentAlternativeNumberResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ComponentAlternativeNumberResponseViewModel(ComponentAlternativeNumberResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ComponentAlternativeNumberResponseViewModel(ComponentAlternativeNumberResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Existing entities pass false as the base's third flag, while new entities pass true;
            // isStartMarkingDirty defaults to true through the shorter overload.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ComponentAlternativeNumberResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// All three properties follow the same pattern. The getter yields null when no entity is
        /// wrapped, and the setter silently does nothing in that case, raising no notification.
        /// </summary>
        public string AlternativeNumberId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AlternativeNumberId;
            }
            set
            {
                if (Entity == null)
                    return;

                // The value is passed by ref, so an implementation in another part of this partial
                // class can replace it before it is compared and stored.
                OnAlternativeNumberIdChanging(ref value);

                // Object.Equals also copes with null on either side. Assigning null over null, or
                // "A" over "A", therefore skips the store, the dirty mark and the Changed hook.
                if ( !System.Object.Equals(Entity.AlternativeNumberId, value) )
                {
                    Entity.AlternativeNumberId = value;
                    AddConditionalIsDirty();
                    OnAlternativeNumberIdChanged();
                }

                // This is raised on every non-null-entity assignment, even when the value was
                // unchanged.
                RaisePropertyChanged(() => AlternativeNumberId);
            }
        }

        /// <summary>
        /// Works like AlternativeNumberId: null entity gives null and ignores writes; only a
        /// differing value is stored and marks the wrapper dirty.
        /// </summary>
        public string AlternativeNumberType
        {
            get
            {
                return Entity == null ? default(string) : Entity.AlternativeNumberType;
            }
            set
            {
                if (Entity == null)
                    return;

                OnAlternativeNumberTypeChanging(ref value);

                if ( !System.Object.Equals(Entity.AlternativeNumberType, value) )
                {
                    Entity.AlternativeNumberType = value;
                    AddConditionalIsDirty();
                    OnAlternativeNumberTypeChanged();
                }

                RaisePropertyChanged(() => AlternativeNumberType);
            }
        }

        /// <summary>
        /// Works like AlternativeNumberId, with the same null-entity and equality handling.
        /// </summary>
        public string AlternativeNumberValue
        {
            get
            {
                return Entity == null ? default(string) : Entity.AlternativeNumberValue;
            }
            set
            {
                if (Entity == null)
                    return;

                OnAlternativeNumberValueChanging(ref value);

                if ( !System.Object.Equals(Entity.AlternativeNumberValue, value) )
                {
                    Entity.AlternativeNumberValue = value;
                    AddConditionalIsDirty();
                    OnAlternativeNumberValueChanged();
                }

                RaisePropertyChanged(() => AlternativeNumberValue);
            }
        }

        /// <summary>
        /// Builds a brand-new empty entity; the overload taking only a context forwards here with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public ComponentAlternativeNumberResponseViewModel(INavigationContext context,
                bool isStartMarkingDirty) 
                    : base(new ComponentAlternativeNumberResponse(), 
                        context, 
                        true,
                        isStartMarkingDirty,
                        true)
        {            
            // OnCreated runs before OnInitialised, so creation-only setup is in place when the
            // shared initialisation hook runs.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// These hooks are declared without bodies; where no other part of the partial class
        /// implements them, C# removes their calls entirely.
        /// </summary>
        partial void OnAlternativeNumberIdChanging(ref string value);
        partial void OnAlternativeNumberIdChanged();
        partial void OnAlternativeNumberTypeChanging(ref string value);
        partial void OnAlternativeNumberTypeChanged();
        partial void OnAlternativeNumberValueChanging(ref string value);
        partial void OnAlternativeNumberValueChanged();
    }
}

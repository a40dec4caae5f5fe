/*
 * Wraps a voyage-reporting attribute lookup detail entity and exposes each of its fields as a
 * bindable property for the UI. Every getter reads straight from the wrapped entity and falls back
 * to the type's default when there is none. Every setter runs the same steps in the same order: a
 * changing hook that may rewrite the incoming value, an equality check, the write, dirty marking,
 * a changed hook, and finally a property-changed notification. When the entity is null a setter
 * does nothing at all, not even notify. The constructor supplies a fresh entity, so a newly built
 * instance can be edited straight away.
 */
using System;
using OC = EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class PosAttributeLookupDetailViewModel: BaseEntityWrapper<OC.PosAttributeLookupDetail>
    {
        
        /// <summary>
        /// Identifier field, and the model for the setter pattern that every property below
        /// repeats; without an entity the getter yields null.
        /// </summary>
        public string PlkId
        {
            get { return (Entity != null) ? Entity.PlkId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref, so a hook can replace it; the equality check and
                    // the write below then use the replaced value, not the caller's.
                    OnPlkIdChanging(ref value);

                    // object.Equals copes with null on either side, so assigning null over null
                    // counts as no change and leaves the dirty state untouched.
                    if (!object.Equals(Entity.PlkId, value))
                    {
                        Entity.PlkId = value;

                        // Reached only on a real change, so assigning the current value again
                        // never marks the wrapper dirty.
                        AddConditionalIsDirty();

                        OnPlkIdChanged();

                    }   
                        // Raised whether or not the value changed, so bound controls always
                        // re-read the getter; if the changing hook rewrote the value, the UI shows
                        // what was actually stored.
                        RaisePropertyChanged(() => PlkId);
                }

            }
        }
        
        public string LookupCode
        {
            get { return (Entity != null) ? Entity.LookupCode : default(string); }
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
        
        public string Name
        {
            get { return (Entity != null) ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);

                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;

                        AddConditionalIsDirty();

                        OnNameChanged();

                    }   
                        RaisePropertyChanged(() => Name);
                }

            }
        }
        
        public string Description
        {
            get { return (Entity != null) ? Entity.Description : default(string); }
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
        /// Both sides are boxed for object.Equals, so 3 against 3 is equal and null against null is
        /// equal, while null against 0 counts as a change.
        /// </summary>
        public System.Int32? SortIndex
        {
            get { return (Entity != null) ? Entity.SortIndex : default(System.Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnSortIndexChanging(ref value);

                    if (!object.Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;

                        AddConditionalIsDirty();

                        OnSortIndexChanged();

                    }   
                        RaisePropertyChanged(() => SortIndex);
                }

            }
        }
        
        /// <summary>
        /// Non-nullable, so without an entity the getter reports false rather than null.
        /// </summary>
        public System.Boolean IsDeleted
        {
            get { return (Entity != null) ? Entity.IsDeleted : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();

                        OnIsDeletedChanged();

                    }   
                        RaisePropertyChanged(() => IsDeleted);
                }

            }
        }
        
        /// <summary>
        /// Three-state value: moving from null to false passes the inequality check and marks the
        /// wrapper dirty, even though both may look unchecked in a bound checkbox.
        /// </summary>
        public System.Boolean? IsReadOnly
        {
            get { return (Entity != null) ? Entity.IsReadOnly : default(System.Boolean?); }
            set
            {
                if (Entity != null)
                {
                    OnIsReadOnlyChanging(ref value);

                    if (!object.Equals(Entity.IsReadOnly, value))
                    {
                        Entity.IsReadOnly = value;

                        AddConditionalIsDirty();

                        OnIsReadOnlyChanged();

                    }   
                        RaisePropertyChanged(() => IsReadOnly);
                }

            }
        }
        
        /// <summary>
        /// Same three-state handling as IsReadOnly, kept as a separate field on the entity.
        /// </summary>
        public System.Boolean? IsViewOnly
        {
            get { return (Entity != null) ? Entity.IsViewOnly : default(System.Boolean?); }
            set
            {
                if (Entity != null)
                {
                    OnIsViewOnlyChanging(ref value);

                    if (!object.Equals(Entity.IsViewOnly, value))
                    {
                        Entity.IsViewOnly = value;

                        AddConditionalIsDirty();

                        OnIsViewOnlyChanged();

                    }   
                        RaisePropertyChanged(() => IsViewOnly);
                }

            }
        }
        
        public string Param1
        {
            get { return (Entity != null) ? Entity.Param1 : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnParam1Changing(ref value);

                    if (!object.Equals(Entity.Param1, value))
                    {
                        Entity.Param1 = value;

                        AddConditionalIsDirty();

                        OnParam1Changed();

                    }   
                        RaisePropertyChanged(() => Param1);
                }

            }
        }
        
        /// <summary>
        /// Stored as a plain string; nothing here checks that it refers to an existing record.
        /// </summary>
        public string ParentId
        {
            get { return (Entity != null) ? Entity.ParentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnParentIdChanging(ref value);

                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;

                        AddConditionalIsDirty();

                        OnParentIdChanged();

                    }   
                        RaisePropertyChanged(() => ParentId);
                }

            }
        }

        /// <summary>
        /// Always starts from a newly created, empty entity and passes it to the base constructor
        /// together with the navigation context, the caller's dirty-marking choice and two fixed
        /// flags.
        /// </summary>
        public PosAttributeLookupDetailViewModel
            (INavigationContext context,
            bool isStartMarkingDirty ) : base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosAttributeLookupDetail(), context,true, isStartMarkingDirty,true)
        {
            // Runs only after the base constructor has finished, so both hooks can already rely on
            // the wrapped entity and the context; OnCreated always runs before OnInitialised.
            OnCreated();
            OnInitialised();
        }
        
        

        /// <summary>
        /// Hook declarations used by the setters above. If no other part of the class supplies a
        /// body, a call to one of them does nothing and its arguments are not evaluated. The
        /// setters then simply write, mark dirty and notify.
        /// </summary>
        partial void OnPlkIdChanging(ref string value);
        partial void OnPlkIdChanged();
        partial void OnLookupCodeChanging(ref string value);
        partial void OnLookupCodeChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnSortIndexChanging(ref System.Int32? value);
        partial void OnSortIndexChanged();
        partial void OnIsDeletedChanging(ref System.Boolean value);
        partial void OnIsDeletedChanged();
        partial void OnIsReadOnlyChanging(ref System.Boolean? value);
        partial void OnIsReadOnlyChanged();
        partial void OnIsViewOnlyChanging(ref System.Boolean? value);
        partial void OnIsViewOnlyChanged();
        partial void OnParam1Changing(ref string value);
        partial void OnParam1Changed();
        partial void OnParentIdChanging(ref string value);
        partial void OnParentIdChanged();
    }
}

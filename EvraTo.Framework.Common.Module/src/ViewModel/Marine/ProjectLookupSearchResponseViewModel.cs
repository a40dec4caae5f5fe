/*
 * Wraps one project lookup search result entity for binding. Properties read from the wrapped
 * entity and, in their setters, run the changing hook by ref, compare the value, store it and mark
 * dirty only on a real change, then always raise property-changed. The entity-taking constructors
 * wrap a caller's entity and pass false as the base's third argument. The context-only
 * constructors build a new empty response, pass true and then run OnCreated followed by
 * OnInitialised. Both constructor pairs default isStartMarkingDirty to true when it is omitted.
 */
#region Using Directives

using System;

using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Marine {
    public partial class ProjectLookupSearchResponseViewModel : BaseEntityWrapper<ProjectLookupSearchResponse> 
	{  
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ProjectLookupSearchResponseViewModel(ProjectLookupSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity as it is; if it is null, every getter returns its type default
        /// and every setter is ignored.
        /// </summary>
        public ProjectLookupSearchResponseViewModel(ProjectLookupSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

		public String ProjectId
        {
            // Null entity yields null, keeping search-result bindings from throwing.
            get { return Entity == null ? default(String) : Entity.ProjectId; }
            set
            {
                // Assignments are ignored entirely while no entity is wrapped.
                if (Entity != null)
                {
                    // The ref parameter lets the changing hook substitute the value before
                    // comparison.
                    OnProjectIdChanging(ref value);
                    // Only a real change marks the wrapper dirty and fires the changed hook.
                    if (!object.Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                        OnProjectIdChanged();
                    }
                    RaisePropertyChanged(() => ProjectId);
                 }
            }
        }
		
		public String Description
        {
            get { return Entity == null ? default(String) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    // Assigning "Deck" over a stored "Deck" leaves the dirty state and
                    // OnDescriptionChanged untouched, though the notification is still raised.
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
		
		public String ProjectCode
        {
            get { return Entity == null ? default(String) : Entity.ProjectCode; }
            set
            {
                if (Entity != null)
                {
                    OnProjectCodeChanging(ref value);
                    if (!object.Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                        OnProjectCodeChanged();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                 }
            }
        }
		
		/// <summary>
		/// MlaIdCategory and Category are separate stored strings; setting one never updates the
		/// other.
		/// </summary>
		public String MlaIdCategory
        {
            get { return Entity == null ? default(String) : Entity.MlaIdCategory; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdCategoryChanging(ref value);
                    if (!object.Equals(Entity.MlaIdCategory, value))
                    {
                        Entity.MlaIdCategory = value;
                        AddConditionalIsDirty();
                        OnMlaIdCategoryChanged();
                    }
                    RaisePropertyChanged(() => MlaIdCategory);
                 }
            }
        }
		
		/// <summary>
		/// Non-nullable, so with no entity the getter reports 0 rather than null.
		/// </summary>
		public Int32 TotalRecords
        {
            get { return Entity == null ? default(Int32) : Entity.TotalRecords; }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the Int32 by ref, so any value it substitutes is what gets
                    // compared against the stored count and then stored.
                    OnTotalRecordsChanging(ref value);
                    // object.Equals boxes both ints and compares by value, so an identical count
                    // is not treated as an edit.
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                        OnTotalRecordsChanged();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                 }
            }
        }
		
		public String Category
        {
            get { return Entity == null ? default(String) : Entity.Category; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                 }
            }
        }

        #region Constructors
        /// <summary>
        /// Builds over a new empty response; the base receives true here, unlike the entity-taking
        /// constructor elsewhere.
        /// </summary>
        public ProjectLookupSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ProjectLookupSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            // The entity-taking constructors above call neither hook, so OnCreated and
            // OnInitialised run only for wrappers built over a new empty response.
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// A partial hook with no implementing declaration elsewhere does nothing, leaving the
        /// setter to store the incoming value unchanged.
        /// </summary>
        partial void OnProjectIdChanging(ref String value);
        partial void OnProjectIdChanged();
        partial void OnDescriptionChanging(ref String value);
        partial void OnDescriptionChanged();
        partial void OnProjectCodeChanging(ref String value);
        partial void OnProjectCodeChanged();
        partial void OnMlaIdCategoryChanging(ref String value);
        partial void OnMlaIdCategoryChanged();
        partial void OnTotalRecordsChanging(ref Int32 value);
        partial void OnTotalRecordsChanged();
        partial void OnCategoryChanging(ref String value);
        partial void OnCategoryChanged();

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty true, so it also builds
        /// a new empty response and runs both creation hooks.
        /// </summary>
        public ProjectLookupSearchResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}

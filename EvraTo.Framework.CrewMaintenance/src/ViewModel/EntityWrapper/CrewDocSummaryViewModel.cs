/*
 * Wraps a CrewDocSummary entity for binding. Each property reads from and writes to the wrapped
 * entity, calls AddConditionalIsDirty when a written value differs from the stored one, and raises
 * a change notification. A selection flag passes its changes on to a callback supplied by the
 * first constructor, and Cleanup drops that callback. The constructors differ in whether they wrap
 * a given entity or a new CrewDocSummary, and in the flags they pass to BaseEntityWrapper. The
 * parameterless constructor passes nothing to the base, so the getters guard against a null
 * Entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;

using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Crew;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
      public class CrewDocSummaryViewModel: BaseEntityWrapper<CrewDocSummary>, IDragData
    {
        /// <summary>
        /// This is the only constructor that takes a selection callback, and it uses the
        /// four-argument base constructor, unlike the other entity constructors, which use the
        /// five-argument one.
        /// </summary>
        public CrewDocSummaryViewModel(CrewDocSummary entity,INavigationContext navigationContext,bool isStartMarkingDirty,Action selectedDocumentChangedAction):base(entity, navigationContext,isStartMarkingDirty, true)
        {
            _selectedDocumentChangedAction = selectedDocumentChangedAction;
        }

        bool _isDocumentSelected;
        /// <summary>
        /// Called after IsDocumentSelected actually changes; it may be null, and Cleanup sets it to
        /// null.
        /// </summary>
        Action _selectedDocumentChangedAction;

        public bool IsDocumentSelected
        {
            get { return _isDocumentSelected; }

            set
            {
                // The callback runs only when Set reports a change, so assigning the current value
                // again does not call it; for example, setting true twice in a row calls it once.
                if (this.Set(() => IsDocumentSelected, ref  _isDocumentSelected, value))
                {
                    if (_selectedDocumentChangedAction != null)
                    {
                        _selectedDocumentChangedAction();
                    }
                }
            }
        }

        public string DragTitle
        {
            get
            {
                // Reads Entity directly with no null check, unlike the properties below.
                return Entity.DocumentName;
            }
        }


        public override void Cleanup()
        {

            // Once the callback is null, later IsDocumentSelected changes reach the null check and
            // call nothing.
            _selectedDocumentChangedAction = null;
            base.Cleanup();

        }

    public string DocumentId
    {
      get
      {
        // Returns null when no entity is wrapped, as after the parameterless constructor.
        return this.Entity != null ? this.Entity.DocumentId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          // Only a differing value updates the entity and calls AddConditionalIsDirty; the
          // notification below is raised for any assignment while an entity is wrapped, even an
          // equal one.
          if (!object.Equals(this.Entity.DocumentId, value))
          {
            this.Entity.DocumentId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.DocumentId);
        }
      }
    }

    public string DocumentName
    {
      get
      {
        return this.Entity != null ? this.Entity.DocumentName : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.DocumentName, value))
          {
            this.Entity.DocumentName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.DocumentName);
        }
      }
    }

    public bool IsActive
    {
      get
      {
        // Reads as false when no entity is wrapped.
        return this.Entity != null && this.Entity.IsActive;
      }
      set
      {
        if (this.Entity != null)
        {
          // Both bools are boxed for object.Equals, which compares their values, so setting true
          // over true skips AddConditionalIsDirty.
          if (!object.Equals(this.Entity.IsActive, value))
          {
            this.Entity.IsActive = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<bool>(() => this.IsActive);
        }
      }
    }

    /// <summary>
    /// EquivalentId and CoverageId follow the same pattern as DocumentId.
    /// </summary>
    public string EquivalentId
    {
      get
      {
        return this.Entity != null ? this.Entity.EquivalentId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.EquivalentId, value))
          {
            this.Entity.EquivalentId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.EquivalentId);
        }
      }
    }

    public string CoverageId
    {
      get
      {
        return this.Entity != null ? this.Entity.CoverageId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.CoverageId, value))
          {
            this.Entity.CoverageId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.CoverageId);
        }
      }
    }

    /// <summary>
    /// Chains to the next constructor with isStartMarkingDirty set to true.
    /// </summary>
    public CrewDocSummaryViewModel(CrewDocSummary entity, INavigationContext context)
      : this(entity, context, true)
    {
    }

    /// <summary>
    /// Wraps an existing entity and passes false as the base constructor's third argument.
    /// </summary>
    public CrewDocSummaryViewModel(CrewDocSummary entity, INavigationContext context, bool isStartMarkingDirty)
      : base(entity, context, false, isStartMarkingDirty, true)
    {
    }

    public CrewDocSummaryViewModel(INavigationContext context)
      : this(context, true)
    {
    }

    /// <summary>
    /// Creates a new CrewDocSummary and passes true as the base third argument, the only difference
    /// from the entity overload.
    /// </summary>
    public CrewDocSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new CrewDocSummary(), context, true, isStartMarkingDirty, true)
    {
    }

    /// <summary>
    /// Nothing is wrapped here, so getters return null or false and setters do nothing.
    /// </summary>
    public CrewDocSummaryViewModel()
    {
    }
  }
}

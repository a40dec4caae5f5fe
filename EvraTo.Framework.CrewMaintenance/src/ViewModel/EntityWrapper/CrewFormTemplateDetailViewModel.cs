/*
 * Wraps a CrewFormTemplateDetail for editing and validation. Each property mirrors a field of the
 * wrapped entity: it calls AddConditionalIsDirty only when the value differs, and it raises a
 * change notification on any assignment while an entity is wrapped. The four constructors that
 * take a navigation context register rules for Description and FttId through OnInitialised, after
 * the base constructor has run. The parameterless constructor registers no rules and wraps
 * nothing. Each rule returns an error message, or an empty string when the value passes.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;


using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class CrewFormTemplateDetailViewModel:BaseEntityWrapper<CrewFormTemplateDetail>
    {
        #region -- Methods --
      /// <summary>
      /// Each rule reads its property through the wrapper when it is invoked, so it checks whatever
      /// value the entity holds at that moment.
      /// </summary>
      private void CreateValidationRules()
      {
        // A null or empty description is rejected; returning an empty string means no error.
        this.AddPropertyValidation<string>(() => this.Description, () =>
        {
          if (string.IsNullOrEmpty(this.Description))
            return "Description cannot be blank.";
          return string.Empty;
        });
        this.AddPropertyValidation<string>(() => this.FttId, () =>
        {
          // Only null fails here, so an empty string passes the Type rule, while the same empty
          // value fails the Description rule.
          if (this.FttId == null)
            return "Type cannot be blank.";
          return string.Empty;
        });
      }
        #endregion

        #region -- Constructors --
    /// <summary>
    /// Chains with isStartMarkingDirty true, so both entity constructors end up registering the
    /// rules.
    /// </summary>
    public CrewFormTemplateDetailViewModel(CrewFormTemplateDetail entity, INavigationContext context)
      : this(entity, context, true)
    {
    }

    /// <summary>
    /// The rules are added only after the base constructor returns, so none exist while the base is
    /// running.
    /// </summary>
    public CrewFormTemplateDetailViewModel(CrewFormTemplateDetail entity, INavigationContext context, bool isStartMarkingDirty)
      : base(entity, context, false, isStartMarkingDirty, true)
    {
      this.OnInitialised();
    }

    public CrewFormTemplateDetailViewModel(INavigationContext context)
      : this(context, true)
    {
    }

    /// <summary>
    /// Builds a new CrewFormTemplateDetail and passes true as the base third argument, where the
    /// entity overload passes false.
    /// </summary>
    public CrewFormTemplateDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new CrewFormTemplateDetail(), context, true, isStartMarkingDirty, true)
    {
      this.OnInitialised();
    }

    /// <summary>
    /// OnInitialised is not called here, so this instance has neither an entity nor any validation
    /// rules.
    /// </summary>
    public CrewFormTemplateDetailViewModel()
    {
    }

    /// <summary>
    /// The single initialisation step shared by the two constructors that reach the base with a
    /// context.
    /// </summary>
    private void OnInitialised()
    {
      this.CreateValidationRules();
    }

    #endregion

        #region -- Properties --

    public string CftId
    {
      get
      {
        // Returns null when no entity is wrapped.
        return this.Entity != null ? this.Entity.CftId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          // An equal value leaves the entity and dirty state alone; for example, assigning the
          // current CftId still raises the notification below but skips AddConditionalIsDirty.
          if (!object.Equals(this.Entity.CftId, value))
          {
            this.Entity.CftId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.CftId);
        }
      }
    }

    /// <summary>
    /// EmtId, FttId, Description and FileName repeat the CftId pattern.
    /// </summary>
    public string EmtId
    {
      get
      {
        return this.Entity != null ? this.Entity.EmtId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.EmtId, value))
          {
            this.Entity.EmtId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.EmtId);
        }
      }
    }

    public string FttId
    {
      get
      {
        return this.Entity != null ? this.Entity.FttId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.FttId, value))
          {
            // Setting FttId to null makes the Type rule fail the next time it runs.
            this.Entity.FttId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.FttId);
        }
      }
    }

    public string Description
    {
      get
      {
        return this.Entity != null ? this.Entity.Description : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.Description, value))
          {
            this.Entity.Description = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.Description);
        }
      }
    }

    public string FileName
    {
      get
      {
        return this.Entity != null ? this.Entity.FileName : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.FileName, value))
          {
            this.Entity.FileName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.FileName);
        }
      }
    }

    public bool IsActive
    {
      get
      {
        // A missing entity reads as inactive.
        return this.Entity != null && this.Entity.IsActive;
      }
      set
      {
        if (this.Entity != null)
        {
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
    /// Stored on the entity like IsActive; this class adds nothing to it beyond dirty tracking and
    /// notification.
    /// </summary>
    public bool ModifyOnlyIsActive
    {
      get
      {
        return this.Entity != null && this.Entity.ModifyOnlyIsActive;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.ModifyOnlyIsActive, value))
          {
            this.Entity.ModifyOnlyIsActive = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<bool>(() => this.ModifyOnlyIsActive);
        }
      }
    }
        #endregion
    }
}

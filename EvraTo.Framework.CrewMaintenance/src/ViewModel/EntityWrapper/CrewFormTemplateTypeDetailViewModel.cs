/*
 * Wraps a CrewFormTemplateTypeDetail for editing and validation. Each property reads and writes a
 * field of the wrapped entity: a differing value updates the entity and calls
 * AddConditionalIsDirty, and any assignment while an entity is wrapped raises a change
 * notification. The constructors that take a navigation context call OnInitialised after the base
 * constructor, which registers blank-value rules for ShortCode, Description and DsgId. The
 * parameterless constructor skips this, so it has no entity and no rules, and its getters return
 * null or false.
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
    public class CrewFormTemplateTypeDetailViewModel:BaseEntityWrapper<CrewFormTemplateTypeDetail>
    {
        #region -- Methods --
      /// <summary>
      /// All three rules use string.IsNullOrEmpty, so both null and an empty string fail, while a
      /// string of spaces passes.
      /// </summary>
      private void CreateValidationRules()
      {
        // Each rule returns an empty string when satisfied; a null or empty value fails.
        this.AddPropertyValidation<string>(() => this.ShortCode, () =>
        {
          if (string.IsNullOrEmpty(this.ShortCode))
            return "Short Code cannot be blank.";
          return string.Empty;
        });
        this.AddPropertyValidation<string>(() => this.Description, () =>
        {
          if (string.IsNullOrEmpty(this.Description))
            return "Description cannot be blank.";
          return string.Empty;
        });
        this.AddPropertyValidation<string>(() => this.DsgId, () =>
        {
          // DsgId is checked here, but FttId and SPName have no rule, so leaving them blank
          // produces no error from this class.
          if (string.IsNullOrEmpty(this.DsgId))
            return "Document Group cannot be blank.";
          return string.Empty;
        });
      }
        #endregion

        #region -- Constructors --

    /// <summary>
    /// Chains with isStartMarkingDirty true.
    /// </summary>
    public CrewFormTemplateTypeDetailViewModel(CrewFormTemplateTypeDetail entity, INavigationContext context)
      : this(entity, context, true)
    {
    }

    /// <summary>
    /// Wraps an existing entity, passing false as the base third argument, then adds the rules.
    /// </summary>
    public CrewFormTemplateTypeDetailViewModel(CrewFormTemplateTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
      : base(entity, context, false, isStartMarkingDirty, true)
    {
      this.OnInitialised();
    }

    public CrewFormTemplateTypeDetailViewModel(INavigationContext context)
      : this(context, true)
    {
    }

    /// <summary>
    /// Creates a new CrewFormTemplateTypeDetail and passes true as the base third argument, unlike
    /// the entity overload.
    /// </summary>
    public CrewFormTemplateTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new CrewFormTemplateTypeDetail(), context, true, isStartMarkingDirty, true)
    {
      // On a fresh entity the fields are whatever CrewFormTemplateTypeDetail's constructor leaves
      // them, so the rules can report blanks before any edit.
      this.OnInitialised();
    }

    /// <summary>
    /// Neither an entity nor validation rules are set up, because OnInitialised is never reached.
    /// </summary>
    public CrewFormTemplateTypeDetailViewModel()
    {
    }

    /// <summary>
    /// Shared by both constructors that receive a context, so rule registration lives in one place.
    /// </summary>
    private void OnInitialised()
    {
      this.CreateValidationRules();
    }

    #endregion

        #region -- Properties --

    public string FttId
    {
      get
      {
        // Returns null when no entity is wrapped.
        return this.Entity != null ? this.Entity.FttId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          // An equal value skips the entity write and AddConditionalIsDirty, but the notification
          // below is still raised.
          if (!object.Equals(this.Entity.FttId, value))
          {
            this.Entity.FttId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.FttId);
        }
      }
    }

    /// <summary>
    /// DsgId, Description, ShortCode and SPName follow the FttId pattern.
    /// </summary>
    public string DsgId
    {
      get
      {
        return this.Entity != null ? this.Entity.DsgId : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.DsgId, value))
          {
            this.Entity.DsgId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.DsgId);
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

    public string ShortCode
    {
      get
      {
        return this.Entity != null ? this.Entity.ShortCode : null;
      }
      set
      {
        if (this.Entity != null)
        {
          // Changing ShortCode from "A" to "" updates the entity and calls AddConditionalIsDirty,
          // and the ShortCode rule then reports a blank.
          if (!object.Equals(this.Entity.ShortCode, value))
          {
            this.Entity.ShortCode = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.ShortCode);
        }
      }
    }

    public string SPName
    {
      get
      {
        return this.Entity != null ? this.Entity.SPName : null;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.SPName, value))
          {
            this.Entity.SPName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.SPName);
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
          // The bools are boxed for object.Equals, which compares their values, so true over true
          // does not call AddConditionalIsDirty.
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
    /// Held on the entity like IsActive; this class gives it only dirty tracking and notification.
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

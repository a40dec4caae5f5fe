/*
 * Exposes the fields of a JsaAttributeLookupDetailResponse entity as bindable properties that read
 * and write straight through to the wrapped entity. Every setter follows the same sequence: a
 * Changing hook may rewrite the incoming value, an equality check decides whether the entity is
 * updated and marked dirty, a Changed hook runs, and a property-changed notification is raised.
 * When no entity is attached, reads give the type's default and writes are dropped. One
 * constructor builds a fresh empty entity and runs the creation hooks, while the other wraps an
 * existing entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.JSA
{
  using System;
  using System.Linq.Expressions;
  using EvraTo.DataServices.Shared.Contracts.Common;
  using EvraTo.Framework.Common.Services;
  using EvraTo.Framework.Common.Shared;
  using EvraTo.Framework.Common.ViewModel;
  using EvraTo.Framework.Common.Model.Marine.JSA;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.Navigation;
  using GalaSoft.MvvmLight.Command;

  public partial class JsaAttributeLookupDetailResponseViewModel : BaseEntityWrapper<JsaAttributeLookupDetailResponse>
  {
    #region Properties

    #region Primitive Properties

    /// <summary>
    /// Shows the pattern every property here repeats. Setting JslId to "X" when the entity already
    /// holds "X" skips the dirty mark and OnJslIdChanged, but still raises the notification.
    /// </summary>
    public string JslId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.JslId;
      }

      set
      {
        // Without an entity the assignment is ignored, and no hook or notification runs.
        if (this.Entity != null)
        {
          // The hook takes the value by ref, so it can replace the value before the comparison and
          // the store.
          this.OnJslIdChanging(ref value);

          // Only a real change reaches the entity and AddConditionalIsDirty, so rewriting the same
          // value leaves the dirty state alone.
          if (!object.Equals(this.Entity.JslId, value))
          {
            this.Entity.JslId = value;

            this.AddConditionalIsDirty();

            this.OnJslIdChanged();
          }

          // This is raised whether or not the value changed.
          this.RaisePropertyChanged(() => this.JslId);
        }
      }
    }

    public string LookupCode
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.LookupCode;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnLookupCodeChanging(ref value);

          if (!object.Equals(this.Entity.LookupCode, value))
          {
            this.Entity.LookupCode = value;

            this.AddConditionalIsDirty();

            this.OnLookupCodeChanged();
          }

          this.RaisePropertyChanged(() => this.LookupCode);
        }
      }
    }

    public string Name
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.Name;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnNameChanging(ref value);

          if (!object.Equals(this.Entity.Name, value))
          {
            this.Entity.Name = value;

            this.AddConditionalIsDirty();

            this.OnNameChanged();
          }

          this.RaisePropertyChanged(() => this.Name);
        }
      }
    }

    public string Description
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.Description;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnDescriptionChanging(ref value);

          if (!object.Equals(this.Entity.Description, value))
          {
            this.Entity.Description = value;

            this.AddConditionalIsDirty();

            this.OnDescriptionChanged();
          }

          this.RaisePropertyChanged(() => this.Description);
        }
      }
    }

    /// <summary>
    /// The comparison goes through boxed object.Equals. Null to null and 5 to 5 both count as
    /// unchanged, while null to 5 is a change.
    /// </summary>
    public int? SortOrder
    {
      get
      {
        return this.Entity == null ? default(int?) : this.Entity.SortOrder;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnSortOrderChanging(ref value);

          if (!object.Equals(this.Entity.SortOrder, value))
          {
            this.Entity.SortOrder = value;

            this.AddConditionalIsDirty();

            this.OnSortOrderChanged();
          }

          this.RaisePropertyChanged(() => this.SortOrder);
        }
      }
    }

    public string Param1
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.Param1;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnParam1Changing(ref value);

          if (!object.Equals(this.Entity.Param1, value))
          {
            this.Entity.Param1 = value;

            this.AddConditionalIsDirty();

            this.OnParam1Changed();
          }

          this.RaisePropertyChanged(() => this.Param1);
        }
      }
    }
    #endregion

    #region View Navigation Properties

    #endregion

    #region View Model Properties

    #endregion
    #endregion

    #region Constructors
    /// <summary>
    /// Starts from a new, empty entity, so every property reads its default until it is set. Only
    /// isStartMarkingDirty comes from the caller; the other base flags are fixed.
    /// </summary>
    public JsaAttributeLookupDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new JsaAttributeLookupDetailResponse(), context, true, isStartMarkingDirty, true)
    {
      // OnCreated runs before OnInitialised.
      this.OnCreated();
      this.OnInitialised();
    }
    #endregion

    #region Methods

    #region Initialisation

    #endregion

    #region Command Methods

    #endregion

    #region Callbacks
    #endregion

    #region Private Methods
    #endregion

    #endregion
      /// <summary>
      /// These hooks are optional. If no other part of the class implements them, the calls in the
      /// setters do nothing.
      /// </summary>
      partial void OnJslIdChanging(ref string value);
      partial void OnJslIdChanged();
      partial void OnLookupCodeChanging(ref string value);
      partial void OnLookupCodeChanged();
      partial void OnNameChanging(ref string value);
      partial void OnNameChanged();
      partial void OnDescriptionChanging(ref string value);
      partial void OnDescriptionChanged();
      partial void OnSortOrderChanging(ref int? value);
      partial void OnSortOrderChanged();
      partial void OnParam1Changing(ref string value);
      partial void OnParam1Changed();

        /// <summary>
        /// Wraps an entity the caller supplies. This constructor does not run OnCreated or
        /// OnInitialised.
        /// </summary>
        public JsaAttributeLookupDetailResponseViewModel(JsaAttributeLookupDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}

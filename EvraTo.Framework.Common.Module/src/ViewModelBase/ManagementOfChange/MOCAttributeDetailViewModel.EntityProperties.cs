/*
 * Wraps a MOCAttributeDetail entity for binding. Each entity property has a getter that returns
 * null, false or 0 when no entity is wrapped. Its setter runs a changing hook, writes to the
 * entity only on a real change, then calls AddConditionalIsDirty and a changed hook, and always
 * raises PropertyChanged. Both entity constructors finish by setting status flags, enability and
 * attachments in that order. MoaStatus, IsEditable and Attachments are kept on the view model, not
 * on the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange {

  public partial class MOCAttributeDetailViewModel : BaseEntityWrapper<MOCAttributeDetail> {
    #region Constructors
    /// <summary>
    /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
    /// </summary>
    public MOCAttributeDetailViewModel(MOCAttributeDetail entity, INavigationContext context) : this(entity, context, true) { }
    /// <summary>
    /// Reads true until something assigns it; the parameterless constructor runs no initialisation,
    /// so it keeps this value there.
    /// </summary>
    private bool _isEditable = true;
    /// <summary>
    /// Wraps a supplied entity and passes false as the base's third argument, where the new-entity
    /// path passes true; OnCreated is not called here.
    /// </summary>
    public MOCAttributeDetailViewModel(MOCAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty) {
      OnInitialised();
    }

    public MOCAttributeDetailViewModel(INavigationContext context) : this(context, true) { }
    /// <summary>
    /// Builds a fresh MOCAttributeDetail for the base and passes true as its third argument;
    /// OnCreated runs before OnInitialised, and OnCreated has an empty body.
    /// </summary>
    public MOCAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new MOCAttributeDetail(), context, true, isStartMarkingDirty) {
      OnCreated();
      OnInitialised();
    }

    /// <summary>
    /// Skips OnInitialised, so status flags, enability and attachments are not set up; every setter
    /// checks for a null Entity.
    /// </summary>
    public MOCAttributeDetailViewModel() {
    }
    /// <summary>
    /// Both entity constructors call this last, after the base constructor has received the entity,
    /// so these steps see the wrapped values.
    /// </summary>
    private void OnInitialised() {
     
     
      SetStatusFlags();
      SetEnability();
      InitialiseAttachments();
    }
    private void OnCreated() {
    }
    #endregion

    #region Entity Properites
    #region StatusName

    /// <summary>
    /// Sets and gets the StatusName property value.
    /// </summary>
    public string StatusName {
      get { return Entity == null ? null : Entity.StatusName; }
      set {
        // With no entity the assignment is dropped and no PropertyChanged is raised.
        if (Entity == null) return;
        // The changing hook may replace the value through ref before the comparison; this hook is
        // empty.
        OnStatusNameChanging(ref value);
        // Equals compares strings by value, so assigning the current text, or null over null,
        // skips the write, the dirty marking and the changed hook.
        if (!Equals(Entity.StatusName, value)) {
          Entity.StatusName = value;
          AddConditionalIsDirty();
          OnStatusNameChanged();
        }
        // Raised even when nothing changed; setting StatusName to its current value still notifies
        // bindings.
        RaisePropertyChanged(() => StatusName);
      }
    }

    private void OnStatusNameChanging(ref string value) { }
    private void OnStatusNameChanged() { }
    #endregion

    #region Comments

    /// <summary>
    /// Sets and gets the Comments property value.
    /// </summary>
    public string Comments {
      get { return Entity == null ? null : Entity.Comments; }
      set {
        if (Entity == null) return;
        OnCommentsChanging(ref value);
        if (!Equals(Entity.Comments, value)) {
          Entity.Comments = value;
          AddConditionalIsDirty();
          OnCommentsChanged();
        }
        RaisePropertyChanged(() => Comments);
      }
    }

    private void OnCommentsChanging(ref string value) { }
    /// <summary>
    /// Unlike most hooks here, a Comments change also calls RaiseExternalChanges, after the entity
    /// is written and AddConditionalIsDirty has run.
    /// </summary>
    private void OnCommentsChanged() {
      RaiseExternalChanges();
    }
    #endregion

    #region MoaStatusId

    /// <summary>
    /// Sets and gets the MoaStatusId property value.
    /// </summary>
    public string MoaStatusId {
      get { return Entity == null ? null : Entity.MoaStatusId; }
      set {
        if (Entity == null) return;
        OnMoaStatusIdChanging(ref value);
        if (!Equals(Entity.MoaStatusId, value)) {
          Entity.MoaStatusId = value;
          AddConditionalIsDirty();
          OnMoaStatusIdChanged();
        }
        RaisePropertyChanged(() => MoaStatusId);
      }
    }

    private void OnMoaStatusIdChanging(ref string value) { }
    /// <summary>
    /// As with Comments, a MoaStatusId change calls RaiseExternalChanges; the separate MoaStatus
    /// property below is not assigned here.
    /// </summary>
    private void OnMoaStatusIdChanged() {
      RaiseExternalChanges();
    }
    #endregion

    #region AttributeDescription

    /// <summary>
    /// Sets and gets the AttributeDescription property value.
    /// </summary>
    public string AttributeDescription {
      get { return Entity == null ? null : Entity.AttributeDescription; }
      set {
        if (Entity == null) return;
        OnAttributeDescriptionChanging(ref value);
        if (!Equals(Entity.AttributeDescription, value)) {
          Entity.AttributeDescription = value;
          AddConditionalIsDirty();
          OnAttributeDescriptionChanged();
        }
        RaisePropertyChanged(() => AttributeDescription);
      }
    }

    private void OnAttributeDescriptionChanging(ref string value) { }
    private void OnAttributeDescriptionChanged() { }
    #endregion

    #region IsDeleted

    /// <summary>
    /// Sets and gets the IsDeleted property value.
    /// </summary>
    public bool IsDeleted {
      // Returns false when no entity is wrapped, so such a view model reads as not deleted; Equals
      // compares the boxed booleans by value.
      get { return Entity == null ? default(bool) : Entity.IsDeleted; }
      set {
        if (Entity == null) return;
        OnIsDeletedChanging(ref value);
        if (!Equals(Entity.IsDeleted, value)) {
          Entity.IsDeleted = value;
          AddConditionalIsDirty();
          OnIsDeletedChanged();
        }
        RaisePropertyChanged(() => IsDeleted);
      }
    }

    private void OnIsDeletedChanging(ref bool value) { }
    private void OnIsDeletedChanged() { }
    #endregion


    #region TextValue

    /// <summary>
    /// Sets and gets the TextValue property value.
    /// </summary>
    public string TextValue {
      get { return Entity == null ? null : Entity.TextValue; }
      set {
        if (Entity == null) return;
        OnTextValueChanging(ref value);
        if (!Equals(Entity.TextValue, value)) {
          Entity.TextValue = value;
          AddConditionalIsDirty();
          OnTextValueChanged();
        }
        RaisePropertyChanged(() => TextValue);
      }
    }

    private void OnTextValueChanging(ref string value) { }
    private void OnTextValueChanged() { }
    #endregion

    #region ReferenceId

    /// <summary>
    /// Sets and gets the ReferenceId property value.
    /// </summary>
    public string ReferenceId {
      get { return Entity == null ? null : Entity.ReferenceId; }
      set {
        if (Entity == null) return;
        OnReferenceIdChanging(ref value);
        if (!Equals(Entity.ReferenceId, value)) {
          Entity.ReferenceId = value;
          AddConditionalIsDirty();
          OnReferenceIdChanged();
        }
        RaisePropertyChanged(() => ReferenceId);
      }
    }

    private void OnReferenceIdChanging(ref string value) { }
    private void OnReferenceIdChanged() { }
    #endregion

    #region SsmId

    /// <summary>
    /// Sets and gets the SsmId property value.
    /// </summary>
    public string SsmId {
      get { return Entity == null ? null : Entity.SsmId; }
      set {
        if (Entity == null) return;
        OnSsmIdChanging(ref value);
        if (!Equals(Entity.SsmId, value)) {
          Entity.SsmId = value;
          AddConditionalIsDirty();
          OnSsmIdChanged();
        }
        RaisePropertyChanged(() => SsmId);
      }
    }

    private void OnSsmIdChanging(ref string value) { }
    private void OnSsmIdChanged() { }
    #endregion

    #region MoaId

    /// <summary>
    /// Sets and gets the MoaId property value.
    /// </summary>
    public string MoaId {
      get { return Entity == null ? null : Entity.MoaId; }
      set {
        if (Entity == null) return;
        OnMoaIdChanging(ref value);
        if (!Equals(Entity.MoaId, value)) {
          Entity.MoaId = value;
          AddConditionalIsDirty();
          OnMoaIdChanged();
        }
        RaisePropertyChanged(() => MoaId);
      }
    }

    private void OnMoaIdChanging(ref string value) { }
    private void OnMoaIdChanged() { }
    #endregion

    #region VesselId

    /// <summary>
    /// Sets and gets the VesselId property value.
    /// </summary>
    public string VesselId {
      get { return Entity == null ? null : Entity.VesselId; }
      set {
        if (Entity == null) return;
        OnVesselIdChanging(ref value);
        if (!Equals(Entity.VesselId, value)) {
          Entity.VesselId = value;
          AddConditionalIsDirty();
          OnVesselIdChanged();
        }
        RaisePropertyChanged(() => VesselId);
      }
    }

    private void OnVesselIdChanging(ref string value) { }
    private void OnVesselIdChanged() { }
    #endregion

    #region MsaId

    /// <summary>
    /// Sets and gets the MsaId property value.
    /// </summary>
    public string MsaId {
      get { return Entity == null ? null : Entity.MsaId; }
      set {
        if (Entity == null) return;
        OnMsaIdChanging(ref value);
        if (!Equals(Entity.MsaId, value)) {
          Entity.MsaId = value;
          AddConditionalIsDirty();
          OnMsaIdChanged();
        }
        RaisePropertyChanged(() => MsaId);
      }
    }

    private void OnMsaIdChanging(ref string value) { }
    private void OnMsaIdChanged() { }
    #endregion

    #region AttachmentCount

    /// <summary>
    /// Sets and gets the AttachmentCount property value.
    /// </summary>
    public int AttachmentCount {
      // Returns 0 without an entity; the setter only writes the entity's count and never assigns
      // the Attachments property.
      get { return Entity == null ? default(int) : Entity.AttachmentCount; }
      set {
        if (Entity == null) return;
        OnAttachmentCountChanging(ref value);
        if (!Equals(Entity.AttachmentCount, value)) {
          Entity.AttachmentCount = value;
          AddConditionalIsDirty();
          OnAttachmentCountChanged();
        }
        RaisePropertyChanged(() => AttachmentCount);
      }
    }

    private void OnAttachmentCountChanging(ref int value) { }
    private void OnAttachmentCountChanged() { }

    #endregion
    #endregion
    #region Data Properties
    public MOCApprovalRequiredStatus? MoaStatus {
      get { return _moaStatus; }
      // OnMoaStatusChanged runs only when Set reports a change; null is allowed for this nullable
      // value.
      set { if (Set(() => MoaStatus, ref _moaStatus, value)) { OnMoaStatusChanged(); } }
    }

    /// <summary>
    /// Kept on the view model, so changing it calls no AddConditionalIsDirty.
    /// </summary>
    public bool IsEditable {
      get { return _isEditable; }
      set { Set(() => IsEditable, ref _isEditable, value); }
    }
    /// <summary>
    /// Replacing the collection raises PropertyChanged through Set but never assigns
    /// AttachmentCount.
    /// </summary>
    public DocumentDetailCollectionViewModel Attachments {
      get { return _attachments; }
      set { Set(() => Attachments, ref _attachments, value); }
    }

    #endregion
    #region Functions
    #endregion
    #region Commands
    #endregion
    #region Cleanup
    #endregion
  }
}

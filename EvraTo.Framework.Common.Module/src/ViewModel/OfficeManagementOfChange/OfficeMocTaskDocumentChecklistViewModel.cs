/*
 * Wraps one document checklist entry of a management-of-change task so it can be bound to a view,
 * exposing each entity field as a read-through property. Each setter lets a partial Changing hook
 * adjust the incoming value. The setter then writes the value and marks the wrapper dirty only
 * when it differs from the stored one, and it raises change notification in either case. The
 * constructor wraps a fresh entity flagged as new, with validation on property change, and then
 * calls OnCreated followed by OnInitialised.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Command;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using System;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Admin;
using EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeMocTaskDocumentChecklistViewModel : BaseEntityWrapper<OfficeMocTaskDocumentChecklist>
    {
        public string MtcId
        {
            // Returns null instead of throwing when no entity is wrapped; the setter then does
            // nothing, not even raising notification.
            get { return Entity != null ? Entity.MtcId : null; }
            set
            {
                if (Entity != null)
                {
                    // Because the hook receives value by reference, whatever it leaves there is
                    // what gets compared and stored.
                    OnMtcIdChanging(ref value);
                    // object.Equals treats null and empty as different, so setting "" over a null
                    // MtcId counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.MtcId, value))
                    {
                        Entity.MtcId = value;
                        AddConditionalIsDirty();
                        OnMtcIdChanged();
                    }
                    // Raised even when the value was unchanged, which refreshes bound controls
                    // after a no-op assignment.
                    RaisePropertyChanged(() => MtcId);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string MtdId
        {
            get { return Entity != null ? Entity.MtdId : null; }
            set
            {
                if (Entity != null)
                {
                    OnMtdIdChanging(ref value);
                    if (!object.Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        AddConditionalIsDirty();
                        OnMtdIdChanged();
                    }
                    RaisePropertyChanged(() => MtdId);
                }
            }
        }
        public string MoaIdChecklist
        {
            get { return Entity != null ? Entity.MoaIdChecklist : null; }
            // Like every string property here, the comparison is ordinal and case-sensitive, so
            // changing only the letter case counts as a change.
            set
            {
                if (Entity != null)
                {
                    OnMoaIdChecklistChanging(ref value);
                    if (!object.Equals(Entity.MoaIdChecklist, value))
                    {
                        Entity.MoaIdChecklist = value;
                        AddConditionalIsDirty();
                        OnMoaIdChecklistChanged();
                    }
                    RaisePropertyChanged(() => MoaIdChecklist);
                }
            }
        }
        public string ChecklistDescription
        {
            get { return Entity != null ? Entity.ChecklistDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnChecklistDescriptionChanging(ref value);
                    if (!object.Equals(Entity.ChecklistDescription, value))
                    {
                        Entity.ChecklistDescription = value;
                        AddConditionalIsDirty();
                        OnChecklistDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ChecklistDescription);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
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
        public bool IsRequired
        {
            // Reads false without an entity, which cannot be told apart from an entity whose flag
            // is false.
            get { return Entity != null ? Entity.IsRequired : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsRequiredChanging(ref value);
                    // Both bools are boxed and compared by value, so setting true over true skips
                    // dirty marking and OnIsRequiredChanged.
                    if (!object.Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                        OnIsRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsRequired);
                }
            }
        }
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Setting this flag only changes the entity field; nothing in this class
                    // filters or removes the entry.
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
        public string ChecklistStatusId
        {
            get { return Entity != null ? Entity.ChecklistStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnChecklistStatusIdChanging(ref value);
                    // The status id and ChecklistStatusDescription are stored independently;
                    // setting one here does not update the other.
                    if (!object.Equals(Entity.ChecklistStatusId, value))
                    {
                        Entity.ChecklistStatusId = value;
                        AddConditionalIsDirty();
                        OnChecklistStatusIdChanged();
                    }
                    RaisePropertyChanged(() => ChecklistStatusId);
                }
            }
        }
        public string ChecklistStatusDescription
        {
            get { return Entity != null ? Entity.ChecklistStatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnChecklistStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.ChecklistStatusDescription, value))
                    {
                        Entity.ChecklistStatusDescription = value;
                        AddConditionalIsDirty();
                        OnChecklistStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ChecklistStatusDescription);
                }
            }
        }
        /// <summary>
        /// Always starts from a new, empty entity flagged as new. Whether dirty tracking starts
        /// immediately is left to the caller's isStartMarkingDirty.
        /// </summary>
        public OfficeMocTaskDocumentChecklistViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new OfficeMocTaskDocumentChecklist(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised, so initialisation sees whatever OnCreated has
            // set up.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// The Changing hooks can coerce values before comparison, and the Changed hooks fire only
        /// after a real change. When a hook has no implementation, calls to it do nothing.
        /// </summary>
        partial void OnMtcIdChanging(ref string value);
        partial void OnMtcIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnMtdIdChanging(ref string value);
        partial void OnMtdIdChanged();
        partial void OnMoaIdChecklistChanging(ref string value);
        partial void OnMoaIdChecklistChanged();
        partial void OnChecklistDescriptionChanging(ref string value);
        partial void OnChecklistDescriptionChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnIsRequiredChanging(ref bool value);
        partial void OnIsRequiredChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnChecklistStatusIdChanging(ref string value);
        partial void OnChecklistStatusIdChanged();
        partial void OnChecklistStatusDescriptionChanging(ref string value);
        partial void OnChecklistStatusDescriptionChanged();
    }
}

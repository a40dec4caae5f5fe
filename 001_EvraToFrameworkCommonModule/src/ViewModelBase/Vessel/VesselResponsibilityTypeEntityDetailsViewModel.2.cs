using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Screen wrapper around a vessel responsibility type. It adds a selection flag that is kept
    /// outside the entity. All other properties forward to Entity and are ignored when there is no
    /// entity.
    /// </summary>
    public class VesselResponsibilityTypeEntityDetailsViewModel : BaseEntityWrapper<VesselResponsibilityTypeEntityDetails>
    {
        #region Fields

        /// <summary>
        /// This is a public field, not an event. Assigning it with = replaces any existing handler,
        /// so combine handlers with += if more than one listener is needed.
        /// </summary>
        public Action RaiseSelectionChange;
        private bool _isSelected;

        #endregion

        #region Properties
        /// <summary>
        /// Selection is screen state only. It is not written to the entity and never marks the
        /// record dirty.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value changed. The callback therefore fires once
                // per real change, after the IsSelected notification, and never when the same
                // value is set again.
                if (Set(() => this.IsSelected, ref _isSelected, value))
                {
                    // The callback is optional; selection changes with no handler attached just
                    // skip it.
                    if (RaiseSelectionChange != null)
                    {
                        RaiseSelectionChange();
                    }
                }
            }
        }
        public string DepId
        {
            get { return Entity == null ? null : Entity.DepId; }
            set
            {
                if (Entity != null)
                {
                    // The record is marked dirty only on a real change. The notification is raised
                    // regardless.
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepId);
                }
            }
        }
        public bool? VrtDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.VrtDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtDeleted, value))
                    {
                        Entity.VrtDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtDeleted);
                }
            }
        }
        public string VrtDesc
        {
            get { return Entity == null ? null : Entity.VrtDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtDesc, value))
                    {
                        Entity.VrtDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtDesc);
                }
            }
        }
        public string VrtId
        {
            get { return Entity == null ? null : Entity.VrtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtId);
                }
            }
        }
        public bool? VrtIncludeInPlanningApproval
        {
            get { return Entity == null ? default(bool?) : Entity.VrtIncludeInPlanningApproval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtIncludeInPlanningApproval, value))
                    {
                        Entity.VrtIncludeInPlanningApproval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtIncludeInPlanningApproval);
                }
            }
        }
        public bool? VrtIncludeInVlink
        {
            get { return Entity == null ? default(bool?) : Entity.VrtIncludeInVlink; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtIncludeInVlink, value))
                    {
                        Entity.VrtIncludeInVlink = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtIncludeInVlink);
                }
            }
        }
        public bool? VrtIncludeinVlinkvcg
        {
            get { return Entity == null ? default(bool?) : Entity.VrtIncludeinVlinkvcg; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtIncludeinVlinkvcg, value))
                    {
                        Entity.VrtIncludeinVlinkvcg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtIncludeinVlinkvcg);
                }
            }
        }
        public bool? VrtKeyContact
        {
            get { return Entity == null ? default(bool?) : Entity.VrtKeyContact; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtKeyContact, value))
                    {
                        Entity.VrtKeyContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtKeyContact);
                }
            }
        }
        public int? VrtSequence
        {
            get { return Entity == null ? default(int?) : Entity.VrtSequence; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtSequence, value))
                    {
                        Entity.VrtSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtSequence);
                }
            }
        }
        public string VrtUpdateBy
        {
            get { return Entity == null ? null : Entity.VrtUpdateBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtUpdateBy, value))
                    {
                        Entity.VrtUpdateBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtUpdateBy);
                }
            }
        }
        /// <summary>
        /// This property is not nullable. With no entity it reads as default(DateTime), which is
        /// DateTime.MinValue, not null.
        /// </summary>
        public System.DateTime VrtUpdatedOn
        {
            get { return Entity == null ? default(System.DateTime) : Entity.VrtUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    // The DateTime values are boxed and compared by value, so assigning an equal
                    // timestamp leaves the record clean.
                    if (!Equals(Entity.VrtUpdatedOn, value))
                    {
                        Entity.VrtUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtUpdatedOn);
                }
            }
        }
        #endregion

        #region Constructors
        public VesselResponsibilityTypeEntityDetailsViewModel(VesselResponsibilityTypeEntityDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        public VesselResponsibilityTypeEntityDetailsViewModel(VesselResponsibilityTypeEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VesselResponsibilityTypeEntityDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        public VesselResponsibilityTypeEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselResponsibilityTypeEntityDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        public VesselResponsibilityTypeEntityDetailsViewModel()
            : base()
        {
        }
        #endregion
    }
}

/*
 * Wraps a ChangeEnvNotificationStatusRequest for binding, with RecordId, Status, ReopenRemark and
 * NotificationType as pass-through properties on Entity. Each setter is ignored when Entity is
 * null. Otherwise it writes and calls AddConditionalIsDirty only when the new value differs, then
 * raises a change notice for any accepted assignment. The constructors with arguments either wrap
 * a caller's entity or create a new one, and both paths then call OnInitialised.
 */
using System;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ChangeEnvNotificationStatusRequestViewModel : BaseEntityWrapper<ChangeEnvNotificationStatusRequest>
    {
        #region Custom Region
        /// <summary>
        /// Strings compare by value through object.Equals, so setting the same text again skips
        /// AddConditionalIsDirty while still raising the change notice. With no Entity, the getter
        /// returns null.
        /// </summary>
        public String RecordId
        {
            get
            {
                return Entity != null ? Entity.RecordId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordId);
                }
            }
        }
        /// <summary>
        /// With no Entity, the getter returns the zero value of EnvironmentalStatus, which cannot
        /// be told apart from a stored zero status.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus Status
        {
            get
            {
                return Entity != null ? Entity.Status : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// object.Equals treats null and empty text as different, so switching between them counts
        /// as a change and calls AddConditionalIsDirty.
        /// </summary>
        public String ReopenRemark
        {
            get
            {
                return Entity != null ? Entity.ReopenRemark : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReopenRemark, value))
                    {
                        Entity.ReopenRemark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenRemark);
                }
            }
        }
        /// <summary>
        /// Enumeration values are boxed and compared by value, so assigning the current
        /// NotificationType again only raises the notice.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster NotificationType
        {
            get
            {
                return Entity != null ? Entity.NotificationType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NotificationType, value))
                    {
                        Entity.NotificationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotificationType);
                }
            }
        }
        #endregion
        #region Constructor Region
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty true and passes false as
        /// the base's third argument. This is the opposite of the context-only overloads.
        /// </summary>
        public ChangeEnvNotificationStatusRequestViewModel(ChangeEnvNotificationStatusRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public ChangeEnvNotificationStatusRequestViewModel(ChangeEnvNotificationStatusRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public ChangeEnvNotificationStatusRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Creates a new ChangeEnvNotificationStatusRequest instead of taking one and passes true
        /// as the base's third argument. OnInitialised then runs against that new instance.
        /// </summary>
        public ChangeEnvNotificationStatusRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ChangeEnvNotificationStatusRequest(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Parameterless constructor is used to create the VideModel instance dynamically. 
        /// A separate constructor with parameter should call more parameterless constructor which acts as bridge and initializes the VMService
        /// </summary>
        /// <remarks>
        /// this will not initialize VMService hence Don't perform any DB operation with this.
        /// </remarks> 
        public ChangeEnvNotificationStatusRequestViewModel() { }

        #endregion
        #region OnIntialised
        #endregion   
    }
}

/*
 * Wraps a ChangeWasteDischargeStatusRequest for binding, with WasteId, Remark, Status and
 * DischargeType as pass-through properties on Entity. Each setter is ignored while Entity is null.
 * Otherwise it calls AddConditionalIsDirty only when object.Equals finds the value changed, and it
 * raises the change notice for any accepted assignment. Constructors with arguments pick between a
 * caller's entity and a fresh one, then call OnInitialised.
 */
using System;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ChangeWasteDischargeStatusRequestViewModel : BaseEntityWrapper<ChangeWasteDischargeStatusRequest>
    {
        #region Custom Region
        /// <summary>
        /// With no Entity, the getter returns null and assignments are lost without notice. Text
        /// compares by value, so repeating the same id does not call AddConditionalIsDirty.
        /// </summary>
        public String WasteId
        {
            get
            {
                return Entity != null ? Entity.WasteId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteId, value))
                    {
                        Entity.WasteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteId);
                }
            }
        }
        /// <summary>
        /// Null and empty strings are unequal to object.Equals, so clearing a null remark to empty
        /// counts as a change.
        /// </summary>
        public String Remark
        {
            get
            {
                return Entity != null ? Entity.Remark : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }
        /// <summary>
        /// Unlike the notification request, this uses the imported Vessel namespace directly. With
        /// no Entity, it reports the enumeration's zero value.
        /// </summary>
        public EnvironmentalStatus Status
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
        /// Boxed enumeration values compare by value, so reassigning the current DischargeType only
        /// raises the notice.
        /// </summary>
        public DischargeType DischargeType
        {
            get
            {
                return Entity != null ? Entity.DischargeType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }
        #endregion

        #region Constructor Region
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty true. The base then
        /// receives false as its third argument.
        /// </summary>
        public ChangeWasteDischargeStatusRequestViewModel(ChangeWasteDischargeStatusRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public ChangeWasteDischargeStatusRequestViewModel(ChangeWasteDischargeStatusRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public ChangeWasteDischargeStatusRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Builds a new ChangeWasteDischargeStatusRequest for the base, with true as its third
        /// argument, so a caller needs only a navigation context.
        /// </summary>
        public ChangeWasteDischargeStatusRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ChangeWasteDischargeStatusRequest(), context, true, isStartMarkingDirty)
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
        public ChangeWasteDischargeStatusRequestViewModel() { }

        #endregion
        #region OnIntialised
        #endregion  
    }
}

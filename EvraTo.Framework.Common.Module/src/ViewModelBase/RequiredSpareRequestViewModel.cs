/*
 * Wraps a RequiredSpareRequest so that its four string identifiers, VesselId, PstId, PtrId and
 * DwoId, can be bound and edited. Every setter follows one pattern. With no Entity it has no
 * effect. A value unequal by Object.Equals is written to the entity and AddConditionalIsDirty is
 * called, and PropertyChanged is raised in either case. Two constructors take an existing request
 * and two create a new one, and the two-argument forms fix isStartMarkingDirty to true.
 */
using System;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    public class RequiredSpareRequestViewModel : BaseEntityWrapper<RequiredSpareRequest>
    {
        #region properties

        public string VesselId
        {
            // Null when no Entity is wrapped, so callers cannot tell a missing Entity from a null
            // VesselId.
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // Writing the current value again neither touches the entity nor marks it
                    // dirty.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string PstId
        {
            get { return (Entity != null) ? Entity.PstId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    // Fired whenever an Entity exists, even when nothing changed.
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        public string PtrId
        {
            get { return (Entity != null) ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string DwoId
        {
            get { return (Entity != null) ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        #endregion
        #region Constructors
        public RequiredSpareRequestViewModel(RequiredSpareRequest entity, INavigationContext context)
                                         : this(entity, context, true)
        {
        }
        /// <summary>
        /// Existing-entity path: the third base argument is false, while the constructor that
        /// creates a new RequiredSpareRequest passes true.
        /// </summary>
        public RequiredSpareRequestViewModel(RequiredSpareRequest entity, INavigationContext context, bool isStartMarkingDirty)
                                         : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public RequiredSpareRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        public RequiredSpareRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
                                         : base(new RequiredSpareRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Passes nothing to the base, so no entity or context is supplied here.
        /// </summary>
        public RequiredSpareRequestViewModel()
        {
        }
        #endregion
    }
}

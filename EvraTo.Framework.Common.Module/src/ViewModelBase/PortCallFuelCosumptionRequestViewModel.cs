/*
 * Wraps a PortCallFuelCosumptionRequest entity so its VesselId, PosId, PsfId, SpaId and
 * IsSeaPassage values can be bound and edited. Every property reads from the wrapped Entity and
 * writes through to it only when the value changes, marking the wrapper dirty on such a change. It
 * then notifies bindings after any assignment made while an Entity exists. Construction hands
 * either a supplied entity or a newly created one to BaseEntityWrapper together with the
 * dirty-marking flag.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortCallFuelCosumptionRequestViewModel : BaseEntityWrapper<PortCallFuelCosumptionRequest>
    {
        #region Properties
        /// <summary>
        /// With no Entity the getter returns null and an assignment is dropped without
        /// notification, so values set before an entity exists are lost.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string PosId
        {
            get { return Entity == null ? default(string) : Entity.PosId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string PsfId
        {
            get { return Entity == null ? default(string) : Entity.PsfId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsfId);
                }
            }
        }
        /// <summary>
        /// IsSeaPassage is the one bool here; without an Entity it reads as false, which a binding
        /// cannot tell apart from a stored false.
        /// </summary>
        public bool IsSeaPassage
        {
            get { return Entity == null ? default(bool) : Entity.IsSeaPassage; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares them by value,
                    // so setting true over true skips dirty-marking.
                    if (!object.Equals(Entity.IsSeaPassage, value))
                    {
                        Entity.IsSeaPassage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSeaPassage);
                }
            }
        }
        public string SpaId
        {
            get { return Entity == null ? default(string) : Entity.SpaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaId);
                }
            }
        }
        #endregion Properties
        #region Constructors
        /// <summary>
        /// Wraps an existing request and chains with isStartMarkingDirty set to true.
        /// </summary>
        public PortCallFuelCosumptionRequestViewModel(PortCallFuelCosumptionRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        public PortCallFuelCosumptionRequestViewModel(PortCallFuelCosumptionRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public PortCallFuelCosumptionRequestViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Supplies a new PortCallFuelCosumptionRequest and passes true as the third base argument,
        /// unlike the constructor that takes a caller's entity.
        /// </summary>
        public PortCallFuelCosumptionRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortCallFuelCosumptionRequest(), context, true, isStartMarkingDirty, true)
        {

        }
        public PortCallFuelCosumptionRequestViewModel() { }
        #endregion Constructors
    }
}

/*
 * Exposes the fields of a wrapped VesselNonTradingPeriodDetail as bindable properties that read
 * straight from Entity and write back only while an entity is present. A write that really changes
 * a value marks the wrapper dirty through AddConditionalIsDirty, and any write on a present entity
 * raises a change notification, changed or not. Constructors either wrap a supplied entity or
 * create a new one, tell the base class which case applies, and then run OnInitialised. Status and
 * IsDeactivateAndClose are kept apart from the entity, and the two message overrides give the
 * texts shown after a create or a save.
 */
using System;
using System.Dynamic;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselNonTradingPeriodDetailViewModel : BaseEntityWrapper<VesselNonTradingPeriodDetail>
    {

        #region Properties
        /// <summary>
        /// Each entity-backed property below follows this same pattern, so a change to the dirty or
        /// notification rules has to be repeated in every one of them.
        /// </summary>
        public string VdiId
        {
            get
            {
                // The null-conditional read gives null rather than throwing when no entity is
                // wrapped.
                return Entity?.VdiId;
            }
            set
            {
                // With no entity the write is dropped silently, with no dirty mark and no
                // notification.
                if (Entity != null)
                {
                    // The static Equals treats two nulls as equal, so null to null marks nothing
                    // dirty, while an empty string to null counts as a change.
                    if (!Equals(Entity.VdiId, value))
                    {
                        Entity.VdiId = value;
                        // Dirty marking happens only inside the equality check, so writing back
                        // the same value leaves the wrapper clean.
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so bindings are told to
                    // re-read even when the value did not change.
                    RaisePropertyChanged(() => this.VdiId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VlkId
        {
            get
            {
                return Entity?.VlkId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkId);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // A missing entity reads as false, which looks the same as an entity whose
                // IsActive is false.
                return Entity != null ? Entity.IsActive : false;
            }
            set
            {
                if (Entity != null)
                {
                    // The bools are compared by value, so setting true over true neither marks
                    // dirty nor skips the notification.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        public string PortId
        {
            get
            {
                return Entity?.PortId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity?.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string CountryCode
        {
            get
            {
                return Entity?.CountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // As with IsActive, false is returned when there is no entity, indistinguishable
                // from a record that is not deleted.
                return Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        // Flipping IsDeleted goes through the same dirty path as any field edit,
                        // so it counts as an unsaved change.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        #endregion

        #region contructor 
        /// <summary>Initializes a new instance of the VesselNonTradingPeriodDetailViewModel class.  Wraps the specified VesselNonTradingPeriodDetail entity
        /// within this view model base.</summary>
        /// <param name="entity">The VesselNonTradingPeriodDetail entity to wrap within this view model base.</param>
        /// <param name="context">The navigation context that sits between the code behind of a view and view model base.</param>
        public VesselNonTradingPeriodDetailViewModel(VesselNonTradingPeriodDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>Initializes a new instance of the VesselNonTradingPeriodDetailViewModel class.  Wraps the specified VesselNonTradingPeriodDetail entity
        /// within this view model base.</summary>
        /// <param name="entity">The VesselNonTradingPeriodDetail entity to wrap within this view model base.</param>
        /// <param name="context">The navigation context that sits between the code behind of a view and view model base.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity will start being monitored as dirty after initialized.</param>
        public VesselNonTradingPeriodDetailViewModel(VesselNonTradingPeriodDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has finished, so Entity is
            // already set when it executes.
            OnInitialised();
        }

        /// <summary>Initializes a new instance of the VesselNonTradingPeriodDetailViewModel class.  Wraps a new VesselNonTradingPeriodDetail entity
        /// within this view model base.</summary>
        /// <param name="context">The navigation context that sits between the code behind of a view and view model base.</param>
        public VesselNonTradingPeriodDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// A freshly constructed entity is passed with true as the third base argument, where the
        /// entity-wrapping constructor passes false; isStartMarkingDirty is forwarded unchanged in
        /// both cases.
        /// </summary>
        public VesselNonTradingPeriodDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselNonTradingPeriodDetail(), context, true, isStartMarkingDirty, true)
        {
            // Both the new-entity and the wrapping paths end with the same OnInitialised call, so
            // it must cope with either an empty or a loaded entity.
            OnInitialised();
        }

        /// <summary>
        /// Unlike the other constructors this one never calls OnInitialised, and for as long as
        /// Entity is null the entity-backed properties read null or false and ignore writes.
        /// </summary>
        public VesselNonTradingPeriodDetailViewModel()
        {}

        #endregion
        #region mutator
        #endregion

        #region Public Members

        /// <summary>
        /// Status is held in its own field rather than on the entity, and its setter never calls
        /// AddConditionalIsDirty, so changing it does not mark the record as edited.
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        /// <summary>
        /// IsDeactivateAndClose is likewise view state outside the entity and is not saved with it.
        /// </summary>
        public bool IsDeactivateAndClose
        {
            get
            {
                return _isDeactivateAndClose;
            }
            set
            {
                Set(() => IsDeactivateAndClose, ref _isDeactivateAndClose, value);
            }
        }

        protected override string GetSuccessCreateMessage(VesselNonTradingPeriodDetail entity)
        {
            // Used when the entity is first created, giving the module's
            // NonTradingPeriodSaveMessage text whatever the entity holds.
            return EvraTo.Framework.Common.Module.Messages.NonTradingPeriodSaveMessage;
        }

        protected override string GetSuccessSaveMessage(VesselNonTradingPeriodDetail entity)
        {
            // An update to an existing entity yields NonTradingPeriodUpdateMessage instead, so the
            // wording depends on which of the two overrides the base class invokes.
            return EvraTo.Framework.Common.Module.Messages.NonTradingPeriodUpdateMessage;
        }
        #endregion
    }
}

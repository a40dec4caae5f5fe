/*
 * Presents a fund request header for binding: its string properties pass through to the wrapped
 * FRHeaderDetailsResponse, while the vessel rows live in a list held on the view model itself.
 * Changes to header fields feed the wrapper's dirty tracking through AddConditionalIsDirty,
 * whereas replacing the vessel list only raises a notification through Set. The constructors here
 * do no setup after the base constructor. Cleanup drops the command and list references before
 * handing teardown to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Binds a fund request header. Each property mirrors a field of the wrapped
    /// FRHeaderDetailsResponse. VesselDetailList holds the vessel rows fetched on demand through
    /// GetAllVesselCommand.
    /// </summary>
    public partial class FRHeaderDetailsResponseViewModel : BaseEntityWrapper<FRHeaderDetailsResponse>
    {

        #region Properties
        /// <summary>
        /// All wrapped properties follow one pattern. With no entity, reads return null and writes
        /// are ignored without notification. A changed value, compared with object.Equals so null
        /// equals null, is stored and AddConditionalIsDirty is called. PropertyChanged is raised
        /// even when the value is unchanged.
        /// </summary>
        public String FrdId
        {
            // Reading before an entity is attached, as after the parameterless constructor, yields
            // null.
            get { return Entity == null ? null : this.Entity.FrdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrdId, value))
                    {
                        Entity.FrdId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the value is stored, so listeners that read FrdId see the new
                    // value.
                    RaisePropertyChanged(() => FrdId);
                }
            }
        }
        public String Status
        {
            get { return Entity == null ? null : this.Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    // Example: Status holds "Open" and the view writes "Open" again. object.Equals
                    // returns true, so nothing is stored and the record stays clean, yet the
                    // notification below still fires.
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    // Fires for every write while an entity is attached, so a control bound to
                    // Status re-reads it even when the dirty state did not change.
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public String FleetId
        {
            get { return Entity == null ? null : this.Entity.FleetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        // Only FleetId is written. FleetName is a separate entity field that is
                        // not updated to match, so callers that need the two to agree must set
                        // both.
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public String FleetName
        {
            get { return Entity == null ? null : this.Entity.FleetName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetName);
                }
            }
        }
        /// <summary>
        /// ReferenceNo and FRReference further down map to two distinct entity fields and are
        /// tracked independently.
        /// </summary>
        public String ReferenceNo
        {
            get { return Entity == null ? null : this.Entity.ReferenceNo; }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts: writing "FR-1 " over "FR-1" is a change, stored
                    // untrimmed, and marks the record dirty.
                    if (!object.Equals(Entity.ReferenceNo, value))
                    {
                        Entity.ReferenceNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceNo);
                }
            }
        }
   
        public String CurId
        {
            get { return Entity == null ? null : this.Entity.CurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        public String CrAccDesc
        {
            get { return Entity == null ? null : this.Entity.CrAccDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrAccDesc, value))
                    {
                        Entity.CrAccDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrAccDesc);
                }
            }
        }
        public String CrAccId
        {
            get { return Entity == null ? null : this.Entity.CrAccId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrAccId, value))
                    {
                        // CrAccId and CrAccDesc, like BudgetTypeID and BudgetType, are set
                        // separately; writing one leaves its partner untouched.
                        Entity.CrAccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrAccId);
                }
            }
        }
        public String BudgetType
        {
            get { return Entity == null ? null : this.Entity.BudgetType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetType, value))
                    {
                        Entity.BudgetType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetType);
                }
            }
        }
        public String BudgetTypeID
        {
            get { return Entity == null ? null : this.Entity.BudgetTypeID; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings compares ordinally, so writing "ABC" over "abc"
                    // counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.BudgetTypeID, value))
                    {
                        Entity.BudgetTypeID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetTypeID);
                }
            }
        }

        /// <summary>
        /// Held on the view model rather than the entity, so setting it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public List<FRVesselsByFrdIdResponseViewModel> VesselDetailList
        {
            // Returns the field directly, so it reads null until a list is assigned and again
            // after Cleanup.
            get { return _vesselDetailList; }
            // Only replacing the whole list notifies. List<T> raises no change events, so adding
            // or removing rows in place leaves bindings on VesselDetailList unaware.
            set { Set(() => VesselDetailList, ref _vesselDetailList, value); }
        }

        public String FRReference
        {
            get { return Entity == null ? null : this.Entity.FRReference; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FRReference, value))
                    {
                        Entity.FRReference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FRReference);
                }
            }
        }

        #endregion
        #region Relay Commands
        #endregion
        #region Constructors
        /// <summary>
        /// The entity-wrapping constructors default isStartMarkingDirty to true and pass false as
        /// the third base argument. The context-only ones create an empty FRHeaderDetailsResponse
        /// and pass true there instead.
        /// </summary>
        public FRHeaderDetailsResponseViewModel(FRHeaderDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// The body is empty: no validation or hook runs after the base constructor for a wrapped
        /// response.
        /// </summary>
        public FRHeaderDetailsResponseViewModel(FRHeaderDetailsResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a new response.
        /// </summary>
        public FRHeaderDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Each call builds a fresh FRHeaderDetailsResponse, so two view models created this way
        /// never share an entity.
        /// </summary>
        public FRHeaderDetailsResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new FRHeaderDetailsResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Sets nothing itself. The wrapped properties still cope with a null entity.
        /// </summary>
        public FRHeaderDetailsResponseViewModel()
        {
        }
        #endregion


        #region CommandMethods


        #endregion
        /// <summary>
        /// Both cleared references are held by this view model rather than by the entity, so this
        /// method's own steps leave the header field values unchanged.
        /// </summary>
        public override void Cleanup()
        {
            // The fields are cleared directly rather than through the properties, so no change
            // notification is raised during teardown. base.Cleanup runs last.
            _getAllVesselCommand = null;
            _vesselDetailList = null;
            base.Cleanup();
        }
    }
}

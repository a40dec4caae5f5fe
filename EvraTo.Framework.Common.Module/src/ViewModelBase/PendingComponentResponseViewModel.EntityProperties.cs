/*
 * Holds the entity-backed properties, constructors and action label of
 * PendingComponentResponseViewModel. Each setter writes through to Entity only when an entity is
 * present, marks the record dirty only when the stored value actually differs, and raises a change
 * whenever an entity exists. The constructors either wrap a supplied entity or create a fresh one.
 * They then fix ActionName once from VprId. View and GetSelectedVessel in the other half of the
 * class read ComponentId, VesselId and VesselName from here. Cleanup clears the cached ViewCommand
 * before handing off to the base.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PendingComponentResponse and adds a command that opens the add-or-edit screen for
    /// the referenced component on its vessel.
    /// </summary>
    public partial class PendingComponentResponseViewModel : BaseEntityWrapper<PendingComponentResponse>
    {

        #region Private Fields
        #endregion

        #region Public Properties
/// <summary>
/// Read by GetSelectedVessel. A blank value means View passes no vessel to the navigation.
/// </summary>
public string VesselId
        {
            get
            {
                // Without an entity this returns null, so GetSelectedVessel treats the vessel as
                // blank and returns no menu item.
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The static Equals compares strings ordinally and case-sensitively, so
                    // changing "abc" to "ABC" counts as a change and marks the record dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls refresh. Nothing
                    // is raised when there is no entity.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }public string VesselName
        {
            get
            {
                // Used by GetSelectedVessel as the display text, and only when VesselId is not
                // blank.
                return Entity != null ? Entity.VesselName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }public string ComponentId
        {
            get
            {
                // View checks this with IsNullOrEmpty, so a null or "" id makes the command do
                // nothing. An all-space id such as " " still triggers navigation.
                return Entity != null ? Entity.ComponentId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }public string Maker
        {
            get
            {
                return Entity != null ? Entity.Maker : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }public string RequstedBy
        {
            get
            {
                // The property name mirrors the entity member exactly and must stay in step with
                // it.
                return Entity != null ? Entity.RequstedBy : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequstedBy, value))
                    {
                        Entity.RequstedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequstedBy);
                }
            }
        }public string Status
        {
            get
            {
                return Entity != null ? Entity.Status : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }public string Comment
        {
            get
            {
                return Entity != null ? Entity.Comment : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }public string ClosedBy
        {
            get
            {
                return Entity != null ? Entity.ClosedBy : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedBy, value))
                    {
                        Entity.ClosedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedBy);
                }
            }
        }public string RequestNumber
        {
            get
            {
                return Entity != null ? Entity.RequestNumber : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestNumber, value))
                    {
                        Entity.RequestNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestNumber);
                }
            }
        }public bool IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for the comparison, so true against true is equal and
                    // does not mark the record dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }public string VprId
        {
            get
            {
                // Read once by OnInitialised during construction. Setting VprId later does not
                // recompute ActionName, so the label keeps its constructed value.
                return Entity != null ? Entity.VprId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VprId, value))
                    {
                        Entity.VprId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VprId);
                }
            }
        }
        #endregion

        #region Constructors
/// <summary>
/// Chains with isStartMarkingDirty set to true, so callers get the default dirty-tracking start.
/// </summary>
public PendingComponentResponseViewModel(PendingComponentResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because the entity comes from the caller rather
        /// than being created here.
        /// </summary>
        public PendingComponentResponseViewModel(PendingComponentResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Must run after the base has stored the entity, because ActionName comes from VprId,
            // which reads Entity.
            OnInitialised();
        }

        public PendingComponentResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new PendingComponentResponse and passes true to the base. The label set by
        /// OnInitialised then depends on whatever VprId a fresh entity holds.
        /// </summary>
        public PendingComponentResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PendingComponentResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so ActionName stays null for instances built this way.
        /// </summary>
        public PendingComponentResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            // A null, empty or all-space VprId gives "Add Component"; any other text gives "Update
            // Component".
            ActionName = (string.IsNullOrWhiteSpace(VprId)) ? "Add Component" : "Update Component";
        }

        #endregion

        #region Public Properties
/// <summary>
/// Backed by the _actionName field rather than the entity, so changing it never marks the record
/// dirty.
/// </summary>
public string ActionName
        {
            get { return _actionName; }
            // Set takes a lambda, so the property name used for the change notification is derived
            // from the expression rather than typed as a string.
            set { Set(() => ActionName, ref _actionName, value); }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Determines whether this instance can view.
        /// </summary>
        private bool CanView()
        {
            // Always enabled. A missing component is handled inside View, which then does nothing.
            return true;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the cached command, so a later ViewCommand access builds a new one rather than
            // reusing the old instance.
            _viewCommand = null;
            // Runs after the command field is cleared, so the base cleanup sees no cached command
            // on this instance.
            base.Cleanup();
        }

        #endregion
    }
}

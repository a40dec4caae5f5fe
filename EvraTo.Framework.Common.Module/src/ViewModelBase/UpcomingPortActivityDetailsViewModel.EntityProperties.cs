using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModelBase class for UpcomingPortActivityDetailsViewModel.
    /// </summary>
    public partial class UpcomingPortActivityDetailsViewModel : BaseEntityWrapper<UpcomingPortActivityDetails>
    {

        #region Constructors

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortActivityDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        public UpcomingPortActivityDetailsViewModel(UpcomingPortActivityDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Starts enabled so a fresh activity can be selected. Only DisableActivity clears it and
        /// only EnableActivity sets it back.
        /// </summary>
        private bool _isEnabled = true;


        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortActivityDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public UpcomingPortActivityDetailsViewModel(UpcomingPortActivityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortActivityDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        public UpcomingPortActivityDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortActivityDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public UpcomingPortActivityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UpcomingPortActivityDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortActivityDetailsViewModel"/> class.
        /// </summary>
        public UpcomingPortActivityDetailsViewModel()
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// Bindings can only read this. Change it through EnableActivity or DisableActivity so that
        /// IsSelected is cleared together with it.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Runs before Set so a disabled activity can never become selected, because a
                // request for true is turned into false here.
                OnIsSelectedChanging(ref value);
                // Set returns true only when the stored value differs. Selecting a disabled
                // activity that is already unselected therefore raises nothing and does not call
                // OnSelectionChanged.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.PosId"/> property.
        /// </summary>
        public string PosId
        {
            get
            {
                // With no entity, every wrapped property reads as its default (null here) instead
                // of throwing.
                return Entity != null ? Entity.PosId : null;
            }
            set
            {
                // Without an entity the assignment is dropped silently and no change notification
                // is raised.
                if (Entity != null)
                {
                    // Re-assigning the current value must not mark the wrapper dirty. String
                    // comparison is ordinal and case-sensitive, and null and empty count as
                    // different values.
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, as long as an entity exists.
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CountryId"/> property.
        /// </summary>
        public string CountryId
        {
            get
            {
                return Entity != null ? Entity.CountryId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.PortId"/> property.
        /// </summary>
        public string PortId
        {
            get
            {
                return Entity != null ? Entity.PortId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.PortName"/> property.
        /// </summary>
        public string PortName
        {
            get
            {
                return Entity != null ? Entity.PortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.VesselId"/> property.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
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
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.ActivityId"/> property.
        /// </summary>
        public string ActivityId
        {
            get
            {
                return Entity != null ? Entity.ActivityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.ActivityName"/> property.
        /// </summary>
        public string ActivityName
        {
            get
            {
                return Entity != null ? Entity.ActivityName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CoyId"/> property.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CharterId"/> property.
        /// </summary>
        public string CharterId
        {
            get
            {
                return Entity != null ? Entity.CharterId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterId, value))
                    {
                        Entity.CharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CharterVessel"/> property.
        /// </summary>
        public string CharterVessel
        {
            get
            {
                return Entity != null ? Entity.CharterVessel : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVessel, value))
                    {
                        Entity.CharterVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVessel);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CharterCompanyCode"/> property.
        /// </summary>
        public string CharterCompanyCode
        {
            get
            {
                return Entity != null ? Entity.CharterCompanyCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterCompanyCode, value))
                    {
                        Entity.CharterCompanyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterCompanyCode);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.IsEditable"/> property.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                // Reads false when there is no entity. This is the entity's own flag and is
                // separate from IsEnabled.
                return Entity != null ? Entity.IsEditable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEditable, value))
                    {
                        Entity.IsEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEditable);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CharterNo"/> property.
        /// </summary>
        public string CharterNo
        {
            get
            {
                return Entity != null ? Entity.CharterNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNo, value))
                    {
                        Entity.CharterNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterNo);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CharterName"/> property.
        /// </summary>
        public string CharterName
        {
            get
            {
                return Entity != null ? Entity.CharterName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterName, value))
                    {
                        Entity.CharterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.CharterType"/> property.
        /// </summary>
        public string CharterType
        {
            get
            {
                return Entity != null ? Entity.CharterType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterType);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.VoyId"/> property.
        /// </summary>
        public string VoyId
        {
            get
            {
                return Entity != null ? Entity.VoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortActivityDetails.VoyCode"/> property.
        /// </summary>
        public string VoyCode
        {
            get
            {
                return Entity != null ? Entity.VoyCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyCode, value))
                    {
                        Entity.VoyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyCode);
                }
            }
        }
        /// <summary>
        /// Computed on every read from CountryId and PortName, so "SG" and "Singapore" give "SG -
        /// Singapore". A null part becomes empty, so a missing country gives " - Singapore".
        /// </summary>
        public string PortFullName
        {
            get
            {
                return CountryId + " - " + PortName;
            }
        }
        
        public string CharterFullName
        {
            get
            {
                return GetCharterName();
            }
        }

        #endregion

        private void OnIsSelectedChanged()
        {
            RaiseOnSelectionChanged();
        }

        private void OnIsSelectedChanging(ref bool value)
        {
            // Only a request to select is coerced, so deselecting stays allowed while the activity
            // is disabled.
            if (!_isEnabled && value)
            {
                value = false;
            }
        }

        public override void Cleanup()
        {
            // Dropped before base cleanup so later selection changes call nobody and this instance
            // no longer keeps the subscriber reachable.
            OnSelectionChanged = null;
            base.Cleanup();
        }
    }
}

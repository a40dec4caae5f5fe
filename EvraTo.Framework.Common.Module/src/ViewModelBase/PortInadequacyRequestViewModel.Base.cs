using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModelBase for the <see cref="PortInadequacyRequest"/> class.
    /// </summary>
    public partial class PortInadequacyRequestViewModel : BaseEntityWrapper<PortInadequacyRequest>
    {
        #region Properties

        #region Wrapper Properties

        #region PortId

        /// <summary>
        /// The <see cref="PortId" /> property's name.
        /// </summary>
        public const string PortIdPropertyName = "PortId";

        /// <summary>
        /// This is written from the port lookup's selection in PortLookupOnSelectedItemChanged.
        /// </summary>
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
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        #endregion

        #region Location

        /// <summary>
        /// The <see cref="Location" /> property's name.
        /// </summary>
        public const string LocationPropertyName = "Location";

        public string Location
        {
            get
            {
                return Entity?.Location;
            }

            set
            {
                if (Entity != null)
                {
                    // The value is normalised before the comparison, so blank input is stored as
                    // null and " X " is stored as "X". Re-entering blanks over a null is therefore
                    // not treated as a change.
                    OnLocationChanging(ref value);

                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Location);
                }
            }
        }
        #endregion

        #region ShowDeleted

        /// <summary>
        /// The <see cref="ShowDeleted" /> property's name.
        /// </summary>
        public const string ShowDeletedPropertyName = "ShowDeleted";

        /// <summary>
        /// This is a search filter flag on the request entity.
        /// </summary>
        public bool ShowDeleted
        {
            get
            {
                return Entity?.ShowDeleted ?? default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowDeleted, value))
                    {
                        Entity.ShowDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShowDeleted);
                }
            }
        }
        #endregion

        #region StartDate

        /// <summary>
        /// The <see cref="StartDate" /> property's name.
        /// </summary>
        public const string StartDatePropertyName = "StartDate";

        #endregion

        #region EndDate

        /// <summary>
        /// The <see cref="EndDate" /> property's name.
        /// </summary>
        public const string EndDatePropertyName = "EndDate";

        #endregion

        #region VesselId

        /// <summary>
        /// The <see cref="VesselId" /> property's name.
        /// </summary>
        public const string VesselIdPropertyName = "VesselId";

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
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion

        #region ShowPendingInadequacy

        /// <summary>
        /// The <see cref="ShowPendingInadequacy" /> property's name.
        /// </summary>
        public const string ShowPendingInadequacyPropertyName = "ShowPendingInadequacy";

        /// <summary>
        /// This is a search filter flag on the request entity.
        /// </summary>
        public bool ShowPendingInadequacy
        {
            get
            {
                return Entity?.ShowPendingInadequacy ?? default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowPendingInadequacy, value))
                    {
                        Entity.ShowPendingInadequacy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShowPendingInadequacy);
                }
            }
        }
        #endregion

        #region PortLookup

        /// <summary>
        /// The <see cref="PortLookup" /> property's name.
        /// </summary>
        public const string PortLookupPropertyName = "PortLookup";


        public PortLookupControlViewModel PortLookup
        {
            get
            {
                return _portLookup;
            }

            set
            {
                Set(() => PortLookup, ref _portLookup, value);
            }
        }
        #endregion

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRequestViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity that has to be wrapped.</param>
        /// <param name="context">The data context.</param>
        public PortInadequacyRequestViewModel(PortInadequacyRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRequestViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity that has to be wrapped.</param>
        /// <param name="context">The data context.</param>
        /// <param name="isStartMarkingDirty">True, if the entity has to mark it's state as dirty in case of a property has changed, else false.</param>
        public PortInadequacyRequestViewModel(PortInadequacyRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRequestViewModel" /> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        public PortInadequacyRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRequestViewModel" /> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        /// <param name="isStartMarkingDirty">True, if the entity has to mark it's state as dirty in case of a property has changed, else false.</param>
        public PortInadequacyRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortInadequacyRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRequestViewModel" /> class.
        /// </summary>
        public PortInadequacyRequestViewModel()
        {
        }
        #endregion
    }
}

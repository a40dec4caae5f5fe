/*
 * Wraps a PortAlertHeaderDetails entity for data binding. Five alert counts and three dates are
 * read from and written to the entity through the view model, while two KPI colours are held only
 * in the view model. SetCountColors derives those colours from the acknowledged office and vessel
 * counts. Each constructor passes its entity to the base class and then calls OnInitialised.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortAlertHeaderDetailsViewModel : BaseEntityWrapper<PortAlertHeaderDetails>
    {
        #region Public properties

        /// <summary>
        /// Every setter here marks the record dirty only on a real change, but always raises the
        /// change notice. With no Entity, the value is dropped.
        /// </summary>
        public int TotalAlertCount
        {
            get
            {
                // With no Entity the getter returns 0, so a bound zero can mean either that no
                // record is wrapped or that the stored count really is zero.
                return Entity != null ? Entity.TotalAlertCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so writing 4 over a
                    // stored 4 leaves the dirty state alone.
                    if (!object.Equals(Entity.TotalAlertCount, value))
                    {
                        Entity.TotalAlertCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalAlertCount);
                }
            }
        }

        public int PendingAcknowledgedOfficeCount
        {
            get
            {
                return Entity != null ? Entity.PendingAcknowledgedOfficeCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingAcknowledgedOfficeCount, value))
                    {
                        Entity.PendingAcknowledgedOfficeCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PendingAcknowledgedOfficeCount);
                }
            }
        }

        public int PendingAcknowledgedVesselCount
        {
            get
            {
                return Entity != null ? Entity.PendingAcknowledgedVesselCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingAcknowledgedVesselCount, value))
                    {
                        Entity.PendingAcknowledgedVesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PendingAcknowledgedVesselCount);
                }
            }
        }

        /// <summary>
        /// SetCountColors reads this count to decide AcknowledgedOfficeColor.
        /// </summary>
        public int AcknowledgedOfficeCount
        {
            get
            {
                return Entity != null ? Entity.AcknowledgedOfficeCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AcknowledgedOfficeCount, value))
                    {
                        Entity.AcknowledgedOfficeCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AcknowledgedOfficeCount);
                }
            }
        }

        /// <summary>
        /// SetCountColors reads this count to decide AcknowledgedVesselColor, separately from the
        /// office side.
        /// </summary>
        public int AcknowledgedVesselCount
        {
            get
            {
                return Entity != null ? Entity.AcknowledgedVesselCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AcknowledgedVesselCount, value))
                    {
                        Entity.AcknowledgedVesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AcknowledgedVesselCount);
                }
            }
        }

        /// <summary>
        /// Null means no acknowledgement date is known for the vessel side.
        /// </summary>
        public DateTime? LastAcknowledgedDateVessel
        {
            get
            {
                // Null here can mean either that no Entity is wrapped or that the entity holds no
                // date, and the getter does not tell these apart.
                return Entity == null ? default(DateTime?) : Entity.LastAcknowledgedDateVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAcknowledgedDateVessel, value))
                    {
                        Entity.LastAcknowledgedDateVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastAcknowledgedDateVessel);
                }
            }
        }

        public DateTime? LastAcknowledgedDateOffice
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.LastAcknowledgedDateOffice;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores DateTimeKind. A new value that
                    // differs from the stored one only in Kind, such as Utc against Local with the
                    // same ticks, is treated as unchanged and does not mark the record dirty.
                    if (!object.Equals(Entity.LastAcknowledgedDateOffice, value))
                    {
                        Entity.LastAcknowledgedDateOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastAcknowledgedDateOffice);
                }
            }
        }

        public DateTime? LastETA
        {
            get
            {
                // This follows the same nullable pattern as the two acknowledgement dates, so a
                // null ETA is stored as null and not as a default date.
                return Entity == null ? default(DateTime?) : Entity.LastETA;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastETA, value))
                    {
                        Entity.LastETA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastETA);
                }
            }
        }

        #endregion
        #region private varibles
        /// <summary>
        /// Both colours start as NotSet. SetCountColors only ever raises them to Good and never
        /// resets them, so once a count has been above zero the colour stays Good.
        /// </summary>
        private KPI _acknowledgedVesselColor = KPI.NotSet;

        /// <summary>
        /// The office colour is kept apart from the vessel colour, and SetCountColors decides each
        /// one from its own count.
        /// </summary>
        private KPI _acknowledgedOfficeColor = KPI.NotSet;
        #endregion
        #region Constructors
        /// <summary>
        /// A new empty PortAlertHeaderDetails is wrapped, so all counts start at zero and all dates
        /// at null until they are filled in.
        /// </summary>
        public PortAlertHeaderDetailsViewModel(PortAlertHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty = true) :
          base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has finished, so Entity is already assigned
            // when OnInitialised is called.
            OnInitialised();
        }

        /// <summary>
        /// Unlike the other constructor, this one builds its own entity and passes true rather than
        /// false as the third base argument.
        /// </summary>
        public PortAlertHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty = true) :
          base(new PortAlertHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Methds
        /// <summary>
        /// Only counts above zero change a colour. A count of zero, or a negative count, leaves the
        /// previous colour as it was.
        /// </summary>
        private void SetCountColors()
        {
            // Each count is checked on its own. For example, an office count of 3 and a vessel
            // count of 0 turn AcknowledgedOfficeColor to Good and leave AcknowledgedVesselColor at
            // its earlier value.
            if(AcknowledgedOfficeCount>0)
            {
                AcknowledgedOfficeColor = KPI.Good;
            }
            if (AcknowledgedVesselCount > 0)
            {
                AcknowledgedVesselColor = KPI.Good;
            }
        }
        #endregion

        /// <summary>
        /// The colour lives only in the view model field and is never written to Entity, so
        /// changing it does not mark the record dirty and is not part of a save.
        /// </summary>
        public KPI AcknowledgedVesselColor
        {
            get { return _acknowledgedVesselColor; }
            set
            {
                // This setter does not check whether the value changed. It raises the change
                // notice even when the same colour is assigned again, and it works whether or not
                // an Entity is wrapped.
                _acknowledgedVesselColor = value;
                RaisePropertyChanged(() => AcknowledgedVesselColor);
            }
        }

        public KPI AcknowledgedOfficeColor
        {
            get { return _acknowledgedOfficeColor; }
            // This behaves like the vessel colour setter. It always stores the value and raises
            // the notice, with no Entity check and no dirty marking.
            set
            {
                _acknowledgedOfficeColor = value;
                RaisePropertyChanged(() => AcknowledgedOfficeColor);
            }
        }
    }
}

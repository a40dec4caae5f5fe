/*
 * Presents the sea-passage weather limits of a BreaksAndBadWeatherDetail record as bindable
 * properties. They write straight through to the wrapped Entity and mark the model dirty on
 * change. The constructors that take a navigation context pass it to the base wrapper and then run
 * OnInitialised, which reads these properties to build the break rows and the two bad-weather
 * summary rows. Those rows copy the current string values once, so setting a limit afterwards
 * changes the record but not the rows already built. The collection properties and VesId live only
 * on this model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a BreaksAndBadWeatherDetail record: maximum and charter sea-passage limits for wind
    /// force and swell length, plus its breaks as delay view models.
    /// </summary>
    public partial class BreaksAndBadWeatherDetailViewModel : BaseEntityWrapper<Contracts.Custom.VoyageReporting.BreaksAndBadWeatherDetail>
    {

        #region Entity Properties
        /// <summary>
        /// Like every entity setter here, this is ignored while Entity is null. The record is
        /// marked dirty only on a real change, and PropertyChanged fires on every assignment.
        /// </summary>
        public string SpaId
        {
            get => Entity?.SpaId;
            set
            {
                if (Entity != null)
                {
                    // Equals here is the static object.Equals, so a null stored value and a null
                    // incoming value count as equal and nothing is marked dirty.
                    if (!Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public string MaxSeaPassageWindForce
        {
            get => Entity?.MaxSeaPassageWindForce;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxSeaPassageWindForce, value))
                    {
                        Entity.MaxSeaPassageWindForce = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxSeaPassageWindForce);
                }
            }
        }

        public string MaxSeaPassageSwellLength
        {
            get => Entity?.MaxSeaPassageSwellLength;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxSeaPassageSwellLength, value))
                    {
                        Entity.MaxSeaPassageSwellLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxSeaPassageSwellLength);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this description, not MaxSeaPassageSwellLength itself, into the
        /// Swell Length row as its maximum value.
        /// </summary>
        public string MaxSeaPassageSwellLengthDescription
        {
            get => Entity?.MaxSeaPassageSwellLengthDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxSeaPassageSwellLengthDescription, value))
                    {
                        Entity.MaxSeaPassageSwellLengthDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxSeaPassageSwellLengthDescription);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this raw string into the Wind Force row as its charter value.
        /// CharterSeaPassageWindForceScale is not used for that row.
        /// </summary>
        public string CharterSeaPassageWindForce
        {
            get => Entity?.CharterSeaPassageWindForce;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterSeaPassageWindForce, value))
                    {
                        Entity.CharterSeaPassageWindForce = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CharterSeaPassageWindForce);
                }
            }
        }

        public string CharterSeaPassageSwellLength
        {
            get => Entity?.CharterSeaPassageSwellLength;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterSeaPassageSwellLength, value))
                    {
                        Entity.CharterSeaPassageSwellLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CharterSeaPassageSwellLength);
                }
            }
        }

        public string CharterSeaPassageSwellLengthDescription
        {
            get => Entity?.CharterSeaPassageSwellLengthDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterSeaPassageSwellLengthDescription, value))
                    {
                        Entity.CharterSeaPassageSwellLengthDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CharterSeaPassageSwellLengthDescription);
                }
            }
        }

        #endregion Entity Properties

        #region Constructors

        /// <summary>
        /// Shorthand overload that turns dirty marking on from the start.
        /// </summary>
        public BreaksAndBadWeatherDetailViewModel(BreaksAndBadWeatherDetail entity, INavigationContext context) : this(entity, context, true)
        {

        }
        /// <summary>
        /// The overload taking an existing entity passes false as the third base flag, while the
        /// one creating a new BreaksAndBadWeatherDetail passes true. OnInitialised runs only after
        /// the base constructor has received the entity and context, because it reads both.
        /// </summary>
        public BreaksAndBadWeatherDetailViewModel(BreaksAndBadWeatherDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public BreaksAndBadWeatherDetailViewModel(INavigationContext context) : this(context, true)
        {

        }
        /// <summary>
        /// If the new entity has no stored list of breaks, OnInitialised leaves ListOfBreaks null
        /// but still builds the two summary rows from whatever limits the new record holds.
        /// </summary>
        public BreaksAndBadWeatherDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BreaksAndBadWeatherDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so ListOfBreaks and BadWeatherDetails stay null.
        /// </summary>
        public BreaksAndBadWeatherDetailViewModel()
        {

        }

        #endregion Constructors
        #region Initialise

        #endregion

        #region CustomProperties

        /// <summary>
        /// Assigning a different collection raises PropertyChanged, but its rows do not receive
        /// CloseCalloutAction until SetCalloutClose is called again.
        /// </summary>
        public SpecialisedObservableCollection<VoyageActivityDelayViewModel> ListOfBreaks
        {
            get => _listOfBreaks;
            set => Set(() => ListOfBreaks, ref _listOfBreaks, value);
        }

        /// <summary>
        /// Because this is a plain List, adding or removing rows raises no collection notification.
        /// Only assigning a new list notifies bound views.
        /// </summary>
        public List<BadWeatherDetailViewModel> BadWeatherDetails 
        {
            get => _badWeatherDetails;
            set => Set(() => BadWeatherDetails, ref _badWeatherDetails, value);
        }

        /// <summary>
        /// Held only on this screen model. It is not written to the record and not dirty-tracked.
        /// </summary>
        public string VesId
        {
            get => _vesId;
            set => Set(() => VesId, ref _vesId, value);
        }

        #endregion
    }
}

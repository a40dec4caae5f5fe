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
    public class BreaksAndBadWeatherDetailViewModel : BaseEntityWrapper<Contracts.Custom.VoyageReporting.BreaksAndBadWeatherDetail>
    {
        #region Entity Properties

        /// <summary>
        /// SetCalloutClose hands this action to every break, so assign it before that call.
        /// </summary>
        public Action CloseCalloutAction;
        private SpecialisedObservableCollection<VoyageActivityDelayViewModel> _listOfBreaks;
        private List<BadWeatherDetailViewModel> _badWeatherDetails;
        private string _vesId;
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
                    if (!Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public int? MaxSeaPassageWindForceScale
        {
            get => Entity?.MaxSeaPassageWindForceScale;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxSeaPassageWindForceScale, value))
                    {
                        Entity.MaxSeaPassageWindForceScale = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxSeaPassageWindForceScale);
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

        public int? CharterSeaPassageWindForceScale
        {
            get => Entity?.CharterSeaPassageWindForceScale;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterSeaPassageWindForceScale, value))
                    {
                        Entity.CharterSeaPassageWindForceScale = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CharterSeaPassageWindForceScale);
                }
            }
        }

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

        public DateTime? SpaDate
        {
            get => Entity?.SpaDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaDate, value))
                    {
                        Entity.SpaDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaDate);
                }
            }
        }

        #endregion Entity Properties

        #region Constructors

        public BreaksAndBadWeatherDetailViewModel(BreaksAndBadWeatherDetail entity, INavigationContext context) : this(entity, context, true)
        {

        }
        public BreaksAndBadWeatherDetailViewModel(BreaksAndBadWeatherDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public BreaksAndBadWeatherDetailViewModel(INavigationContext context) : this(context, true)
        {

        }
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

        private void OnInitialised()
        {
            // When the record has no list, ListOfBreaks stays null rather than empty, so consumers
            // must check for null.
            if (Entity != null && Entity.ListOfBreaks != null)
            {
                ListOfBreaks = new SpecialisedObservableCollection<VoyageActivityDelayViewModel>(NavigationContext, 
                    Entity.ListOfBreaks.Select(x => new VoyageActivityDelayViewModel(x, NavigationContext, false)));

                // ToList copies the collection, but the items are the same view models, so
                // durations set here land on the breaks themselves.
                ListOfBreaks.ToList().ForEach(obj =>
                {
                    // Duration is DateTo minus DateFrom, e.g. 08:00 to 14:30 gives 6:30. It is
                    // null if either end is missing and negative if DateTo is earlier. It is
                    // computed once here, and this class does not recompute it when the dates are
                    // edited later.
                    obj.DelayDuration =
                        (obj.DateTo != null && obj.DateFrom != null)
                            ? (obj.DateTo.Value - obj.DateFrom.Value)
                            : (TimeSpan?)null;
                });
            }

            // Rows copy the current values once, so later changes to the charter or maximum
            // properties do not update them. Swell uses the description fields and wind uses the
            // force text; the numeric scales are not shown.
            BadWeatherDetails = new List<BadWeatherDetailViewModel>() {
                new BadWeatherDetailViewModel() { BadWeatherDetailDescription = "Swell Length", CharterValue = CharterSeaPassageSwellLengthDescription, MaxValue = MaxSeaPassageSwellLengthDescription },
                new BadWeatherDetailViewModel() { BadWeatherDetailDescription = "Wind Force", CharterValue = CharterSeaPassageWindForce, MaxValue = MaxSeaPassageWindForce }
            };
        }

        #endregion

        #region CustomProperties

        public SpecialisedObservableCollection<VoyageActivityDelayViewModel> ListOfBreaks
        {
            get => _listOfBreaks;
            set => Set(() => ListOfBreaks, ref _listOfBreaks, value);
        }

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


        /// <summary>
        /// Only breaks present at call time get the action, so call this again after rebuilding
        /// ListOfBreaks. Nothing happens if the list is empty or no action is set.
        /// </summary>
        public void SetCalloutClose()
        {
            if (ListOfBreaks != null && ListOfBreaks.Any() && CloseCalloutAction != null)
            {
                // This ForEach is the ObjectBuilder2 extension over IEnumerable, not List.ForEach.
                this.ListOfBreaks.ForEach(x => x.CloseCalloutAction = CloseCalloutAction);
            }
        }
    }
}

/*
 * Wraps a BreaksAndBadWeatherDetail entity for display and editing. Two wind force scale figures
 * and a date write straight to the entity. The entity's breaks are wrapped in delay view models,
 * and the bad weather figures are laid out as comparison rows. On initialisation each break gets
 * its delay duration worked out from its dates, and two rows, swell length and wind force, pair
 * the charter value with the maximum value. SetCalloutClose must run after the breaks exist and
 * CloseCalloutAction is set, since it hands that action to every break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BreaksAndBadWeatherDetailViewModel : BaseEntityWrapper<BreaksAndBadWeatherDetail>
    {
        /// <summary>
        /// Reaches the breaks only through SetCalloutClose; assigning it alone does not pass it on.
        /// </summary>
        public Action CloseCalloutAction;

        private SpecialisedObservableCollection<VoyageActivityDelayViewModel> _listOfBreaks;
        private List<BadWeatherDetailViewModel> _badWeatherDetails;
        private string _vesId;

        #region Properties
        /// <summary>
        /// Like the other properties here, a missing entity makes the setter a no-op; only an
        /// actual change marks the wrapper dirty, but notification is raised on each assignment.
        /// </summary>
        public int? MaxSeaPassageWindForceScale
        {
            get { return this.Entity?.MaxSeaPassageWindForceScale; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MaxSeaPassageWindForceScale, value))
                    {
                        this.Entity.MaxSeaPassageWindForceScale = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MaxSeaPassageWindForceScale);
                }
            }
        }

        public int? CharterSeaPassageWindForceScale
        {
            get { return this.Entity?.CharterSeaPassageWindForceScale; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CharterSeaPassageWindForceScale, value))
                    {
                        this.Entity.CharterSeaPassageWindForceScale = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterSeaPassageWindForceScale);
                }
            }
        }

        public DateTime? SpaDate
        {
            get { return this.Entity?.SpaDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SpaDate, value))
                    {
                        this.Entity.SpaDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SpaDate);
                }
            }
        }

        #endregion

        private void OnInitialised()
        {
            // With no entity or no breaks, ListOfBreaks keeps its current value and only the
            // weather rows are built.
            if (this.Entity != null && this.Entity.ListOfBreaks != null)
            {
                this.ListOfBreaks = new SpecialisedObservableCollection<VoyageActivityDelayViewModel>(this.NavigationContext, this.Entity.ListOfBreaks.Select(x => new VoyageActivityDelayViewModel(x, this.NavigationContext, false)));
                // DelayDuration is the difference of each break's dates, so a break from 08:00 to
                // 11:30 gets three and a half hours; ToList gives a List whose ForEach walks a
                // snapshot of the collection.
                this.ListOfBreaks.ToList().ForEach(obj => obj.DelayDuration = obj.DateTo - obj.DateFrom);
            }
            // Rows are in fixed order, swell length then wind force, each taking the charter and
            // maximum values read at this point.
            this.BadWeatherDetails = new List<BadWeatherDetailViewModel>
            {
                new BadWeatherDetailViewModel
                {
                    BadWeatherDetailDescription = "Swell Length",
                    CharterValue = this.CharterSeaPassageSwellLengthDescription,
                    MaxValue = this.MaxSeaPassageSwellLengthDescription
                },
                new BadWeatherDetailViewModel
                {
                    BadWeatherDetailDescription = "Wind Force",
                    CharterValue = this.CharterSeaPassageWindForce,
                    MaxValue = this.MaxSeaPassageWindForce
                }
            };
        }

        public void SetCalloutClose()
        {
            // Does nothing when there are no breaks or no action, so calling it before
            // initialisation or before CloseCalloutAction is assigned leaves the breaks without
            // it.
            if (this.ListOfBreaks != null && this.ListOfBreaks.Any() && this.CloseCalloutAction != null)
            {
                this.ListOfBreaks.ForEach(x => x.CloseCalloutAction = this.CloseCalloutAction);
            }
        }
    }
}

/*
 * Wraps a voyage event's bad-weather record and exposes its charter wind force scale. Like the
 * other properties of the wrapper, it writes through to Entity and marks the wrapper dirty only on
 * a real change. On initialisation, each bad-weather detail entity is wrapped in its own view
 * model that shares this NavigationContext. The resulting list is never left null, even when
 * Entity or its detail list is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageEventBadWeatherDetailsWrapperViewModel : BaseEntityWrapper<VoyageEventBadWeatherDetailsWrapper>
    {
        #region properties

        private List<VoyageEventBadWeatherDetailsViewModel> _badWeatherDetails;

        public int? CharterWindForceScale
        {
            get { return Entity?.CharterWindForceScale; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.CharterWindForceScale.Equals(value))
                    {
                        Entity.CharterWindForceScale = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CharterWindForceScale);
                }
            }
        }

        #endregion

        #region Events
        private void OnInitialised()
        {
            if (this.Entity != null && this.Entity.BadWeatherDetails != null)
            {
                // Each child view model wraps the original detail entity, so edits made through a
                // child land in Entity.BadWeatherDetails itself.
                BadWeatherDetails = new List<VoyageEventBadWeatherDetailsViewModel>(Entity.BadWeatherDetails.Select(x => new VoyageEventBadWeatherDetailsViewModel(x, NavigationContext, false)));
            }
            else
            {
                // An empty list instead of null lets bindings and callers enumerate
                // BadWeatherDetails without a null check.
                BadWeatherDetails = new List<VoyageEventBadWeatherDetailsViewModel>();
            }

        }
        #endregion
    }
}

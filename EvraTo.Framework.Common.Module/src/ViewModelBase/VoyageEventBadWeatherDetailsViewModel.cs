/*
 * Exposes the date and maximum wind force of one bad-weather event for binding, writing changes
 * back to the wrapped entity and marking it dirty only when a value really changes.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageEventBadWeatherDetailsViewModel : BaseEntityWrapper<VoyageEventBadWeatherDetails>
    {
        #region Private Fileds...
        private string _posId;
        private string _vesselId;
        #endregion

        #region Public Properties...

        public DateTime EventDate
        {
            // With no Entity this reads DateTime's default value. Setting it then does nothing and
            // raises no notification.
            get { return Entity?.EventDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDate);
                }
            }
        }

        /// <summary>
        /// Nullable because an event may have no recorded wind force. Equals compares null and a
        /// value as different, so clearing it marks the row dirty.
        /// </summary>
        public int? MaxWindForceScale
        {
            get { return Entity?.MaxWindForceScale; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxWindForceScale, value))
                    {
                        Entity.MaxWindForceScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxWindForceScale);
                }
            }
        }

        #endregion
    }
}

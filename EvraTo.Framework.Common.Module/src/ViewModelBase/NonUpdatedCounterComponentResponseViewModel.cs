/*
 * Wraps a component whose counter has not been updated and works out how many whole days have
 * passed since its LastUpdatedOn.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class NonUpdatedCounterComponentResponseViewModel : BaseEntityWrapper<NonUpdatedCounterComponentResponse>
    {
        /// <summary>
        /// Day count shown through RemainingDays. It keeps its previous value, 0 at first, when no
        /// last-update date is set.
        /// </summary>
        private int _remainingDays;    

        private void CalculateRemainingDays()
        {
            // Subtracting a nullable date from DateTime.Now gives a null TimeSpan when
            // LastUpdatedOn is null, so nothing is updated or raised then.
            TimeSpan? diff = (DateTime.Now - LastUpdatedOn);
            if (diff.HasValue && diff != null)
            {
                // Days truncates: a last update 3 days and 20 hours ago gives 3, and a future date
                // gives a negative count.
                _remainingDays = diff.Value.Days;
                RaisePropertyChanged(() => RemainingDays); 
            }
        }

        #region Properties
        [DependsOn(nameof(Entity) + "." + nameof(NonUpdatedCounterComponentResponse.LastUpdatedOn))]
        public DateTime? LastUpdatedOn
        {
            get { return Entity?.LastUpdatedOn;}
            set
            {
                if (Entity != null)
                {
                    // Only a real change writes to the entity and marks the wrapper dirty. The
                    // notification is raised either way, but this setter does not call
                    // CalculateRemainingDays.
                    if (!Equals(Entity.LastUpdatedOn, value))
                    {
                        Entity.LastUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedOn);
                }
            }
        }
        #endregion
    }
}

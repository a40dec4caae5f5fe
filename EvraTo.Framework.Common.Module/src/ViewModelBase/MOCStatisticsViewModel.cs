/*
 * Wraps a statistics entity that pairs a status value with a count, exposing both for binding and
 * marking the wrapper dirty only when a value actually changes.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MOCStatisticsViewModel : BaseEntityWrapper<MOCStatistics>
    {
        #region Props


        /// <summary>
        /// Reads the enum's default value when there is no entity, and a set made without an entity
        /// is dropped without notification.
        /// </summary>
        public MOCStatStatus StatStatus
        {
            get => Entity?.StatStatus ?? default(MOCStatStatus);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatStatus, value))
                    {
                        Entity.StatStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatStatus);
                }
            }
        }
        /// <summary>
        /// Reads 0 with no entity, which cannot be told apart from a real zero count; assigning the
        /// same count again raises notification without adding dirtiness.
        /// </summary>
        public int Count
        {
            get => Entity?.Count ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Count);
                }
            }
        }
        #endregion
    }
}

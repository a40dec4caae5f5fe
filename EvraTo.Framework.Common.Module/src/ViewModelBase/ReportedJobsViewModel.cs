/*
 * Exposes the report's Date as a bindable property that writes through to the wrapped entity. It
 * also derives Day from that date as the first two letters of its culture-specific short day name.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportedJobsViewModel : BaseEntityWrapper<ReportedJobs>
    {
        #region Entity Properties 
        private string _day;

        #endregion

        #region Extended Properties


        public DateTime? Date
        {
            get => Entity?.Date;
            set
            {
                // A null Entity makes the setter a no-op that raises no notification. The changing
                // hook may alter the value before the comparison, and PropertyChanged is raised
                // even when the value was unchanged.
                if (Entity != null)
                {
                    OnDateChanging(ref value);

                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();

                        OnDateChanged();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        #endregion

        private void OnInitialised()
        {
            // A null Date converts to DateTime.MinValue, a Monday. In an English culture a Tuesday
            // gives "Tue" from "ddd", which is cut to "Tu".
            Day = Convert.ToDateTime(Date).ToString("ddd").Substring(0, 2);
        }
    }
}

/*
 * Wraps a main generator performance record, exposing its performance date and its start and end
 * times as nullable properties that write through to the entity and mark it dirty only on an
 * actual change. OnInitialised derives a short month-and-year label from the performance date.
 * GetDuration builds an hour:minute range text from the two times. Deleting goes through the
 * vessel service API using the entity's VmpId, and the response is rebuilt around the same entity.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Main generator performance
    /// </summary>
    public partial class MainGeneratorPerformanceViewModel : BaseEntityWrapper<MainGeneratorPerformance>
    {

        private string _monthAndYear;
        private VesselPreviewViewModel _vesselPreviewEntity;
        private string _duration;

        #region Properties

        #region Performance date [08/03/2016 dd/MM/yyyy]

        /// <summary>
        /// Sets and gets the PerformanceDate last modified property.
        /// Setting this property automatically marks it dirty.
        /// </summary>
        public DateTime? PerformanceDate
        {
            get { return Entity == null ? null : Entity.PerformanceDate; }
            // With no wrapped entity the assignment is dropped and no notification is raised.
            // Otherwise notification follows every assignment, whether or not the value changed.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PerformanceDate, value))
                    {
                        Entity.PerformanceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }
        #endregion
        #region StartTime [15/03/2016 23:01:23]

        /// <summary>
        /// Sets and gets the StartTime last modified property.
        /// Setting this property automatically marks it dirty.
        /// </summary>
        public DateTime? StartTime
        {
            get { return Entity == null ? null : Entity.StartTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartTime, value))
                    {
                        Entity.StartTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartTime);
                }
            }
        }
        #endregion
       
        #region EndTime [15/03/2016 23:01:23]

        /// <summary>
        /// Sets and gets the EndTime last modified property.
        /// Setting this property automatically marks it dirty.
        /// </summary>
        public DateTime? EndTime
        {
            get { return Entity == null ? null : Entity.EndTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndTime, value))
                    {
                        Entity.EndTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndTime);
                }
            }
        }
        #endregion
       
        void OnInitialised()
        {
            // Without a performance date, MonthAndYear keeps whatever value it already had.
            if (PerformanceDate.HasValue)
            {
                // Uses the current culture's abbreviated month name, so month 3 under an English
                // culture gives "Mar", followed by a space and the year.
                MonthAndYear = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(PerformanceDate.Value.Month)  + " " + PerformanceDate.Value.Year;
            }
        }


        /// <summary>
        /// Hour and Minute are concatenated as plain integers. A start of 8:30 and an end of 16:45
        /// give "8:30 - 16:45", and with neither time set the result is an empty string.
        /// </summary>
        string GetDuration()
        {
            string result = "";
            if (StartTime.HasValue)
            {
                result = StartTime.Value.Hour + ":" + StartTime.Value.Minute;
            }
            if (EndTime.HasValue)
            {
                result = result + " - " + EndTime.Value.Hour + ":" + EndTime.Value.Minute;
            }
            return result;
        }
        #endregion

        protected override async Task<UpdateResponse<MainGeneratorPerformance>> ExecuteDelete(MainGeneratorPerformance entity, CancellationToken token)
        {
            // Only the entity's VmpId is sent, and the returned VesselPerformance payload itself
            // is not read.
            UpdateResponse<Contracts.DtoClasses.VesselPerformance> result =  await VMService.DataService.VesselServiceCoreAPI.DeleteVesselPerformance(entity.VmpId, token);
            // A non-null service response counts as success and yields a response wrapping the
            // original entity. A null response is passed on as null.
            return  result != null ? new UpdateResponse<MainGeneratorPerformance> { Result = entity } : null;
        }
    }
}

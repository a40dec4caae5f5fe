using System;
using System.Globalization;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.Module.Common;
using EvraTo.Framework.Common.Module.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.Services;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Regions;
using EvraTo.Framework.Resources.Translations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one monthly performance entry for a generator. Besides the entity fields it carries
    /// screen-only state (month label, vessel preview, duration text) and deletes through the
    /// vessel performance service.
    /// </summary>
    public class MainGeneratorPerformanceViewModel : BaseEntityWrapper<MainGeneratorPerformance>
    {
        string _monthAndYear;
        VesselPreviewViewModel _vesselPreviewEntity;
        string _duration;

        public string VmpId
        {
            get { return Entity != null ? Entity.VmpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmpId, value))
                    {
                        Entity.VmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VmpId);
                }
            }
        }
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string GeneratorName
        {
            get { return Entity != null ? Entity.GeneratorName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GeneratorName, value))
                    {
                        Entity.GeneratorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneratorName);
                }
            }
        }
        public string Position
        {
            get { return Entity != null ? Entity.Position : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public string Maker
        {
            get { return Entity != null ? Entity.Maker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public string SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        public DateTime? PerformanceDate
        {
            get { return Entity?.PerformanceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PerformanceDate, value))
                    {
                        Entity.PerformanceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }
        public DateTime? StartTime
        {
            get { return Entity?.StartTime; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartTime, value))
                    {
                        Entity.StartTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartTime);
                }
            }
        }
        public DateTime? EndTime
        {
            get { return Entity?.EndTime; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndTime, value))
                    {
                        Entity.EndTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndTime);
                }
            }
        }

        #region Constructors

        public MainGeneratorPerformanceViewModel(MainGeneratorPerformance entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public MainGeneratorPerformanceViewModel(MainGeneratorPerformance entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has stored the entity, since the month label is read from it.
            OnInitialised();
        }

        public MainGeneratorPerformanceViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public MainGeneratorPerformanceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MainGeneratorPerformance(), context, true, isStartMarkingDirty, true)
        {
            // Same for a new record; the label stays unset unless the fresh entity already carries
            // a PerformanceDate.
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not called here, so MonthAndYear stays null.
        /// </summary>
        public MainGeneratorPerformanceViewModel()
        {

        }

        #endregion

        /// <summary>
        /// Computed once at construction. Later edits to PerformanceDate do not refresh
        /// MonthAndYear.
        /// </summary>
        void OnInitialised()
        {
            if (PerformanceDate.HasValue)
            {
                // The month abbreviation follows the current culture; a March date under English
                // culture gives "Mar " followed by the year.
                MonthAndYear = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(PerformanceDate.Value.Month) + " " + PerformanceDate.Value.Year.ToString();
            }
        }

        /// <summary>
        /// Screen-only label; setting it notifies but does not touch Entity or the dirty state.
        /// </summary>
        public string MonthAndYear
        {
            get
            {
                return _monthAndYear;
            }
            set
            {
                Set(() => MonthAndYear, ref _monthAndYear, value);
            }
        }

        /// <summary>
        /// Held alongside the entry for display; it is not part of the entity and is not
        /// dirty-tracked.
        /// </summary>
        public VesselPreviewViewModel VesselPreviewEntity
        {
            get
            {
                return _vesselPreviewEntity;
            }
            set
            {
                Set(() => VesselPreviewEntity, ref _vesselPreviewEntity, value);
            }
        }

        /// <summary>
        /// Rebuilt on every read. Nothing here raises a change for Duration when StartTime or
        /// EndTime change, so a bound view updates only when it reads again.
        /// </summary>
        public string Duration
        {
            get
            {
                return _duration = GetDuration();
            }
        }

        /// <summary>
        /// Formats the time range as hour:minute text. Start 14:30 and end 16:45 give "14:30 -
        /// 16:45"; with neither set the result is an empty string.
        /// </summary>
        string GetDuration()
        {
            string _duration = "";
            if (StartTime.HasValue)
            {
                _duration = StartTime.Value.Hour.ToString() + ":" + StartTime.Value.Minute.ToString();
            }
            // With only EndTime set the result starts with the separator, e.g. " - 16:45".
            if (EndTime.HasValue)
            {
                _duration = _duration + " - " + EndTime.Value.Hour.ToString() + ":" + EndTime.Value.Minute.ToString();
            }
            return _duration;
        }

        /// <summary>
        /// Deletes by VmpId through the vessel performance API. A null reply maps to null; any
        /// other reply maps to a response carrying the entity passed in, not data from the reply.
        /// </summary>
        protected override async System.Threading.Tasks.Task<UpdateResponse<MainGeneratorPerformance>> ExecuteDelete(MainGeneratorPerformance entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<VesselPerformance> result = await this.VMService.DataService.VesselServiceCoreAPI.DeleteVesselPerformance(entity.VmpId, token);
            return result == null ? null : new UpdateResponse<MainGeneratorPerformance>
            {
                Result = entity
            };
        }

        protected override string GetConfirmDeleteMessage(MainGeneratorPerformance entity)
        {
            // Fixed text that names no particular entry.
            return "Delete selected monthly performance detail.";
        }

        protected override string GetSuccessDeleteMessage(MainGeneratorPerformance entity)
        {
            return "Monthly performance detail deleted successfully.";
        }
    }
}

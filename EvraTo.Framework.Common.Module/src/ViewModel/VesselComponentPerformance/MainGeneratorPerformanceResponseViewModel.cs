/*
 * Wraps a main generator performance record for display and editing. Each entity-backed property
 * reads from the wrapped Entity. On set, it runs a ref hook that may adjust the value, writes the
 * value back and calls AddConditionalIsDirty only when it differs, then raises change
 * notification. MonthAndYear is derived once at construction from PerformanceDate, and Duration is
 * rebuilt from StartTime and EndTime on every read. Deleting goes through the vessel performance
 * API keyed by VmpId, and the response echoes the entity that was passed in.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.LogProvider;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class MainGeneratorPerformanceResponseViewModel : BaseEntityWrapper<MainGeneratorPerformanceResponse>
    {
        #region property

        /// <summary>
        /// Every entity-backed property below follows this shape. With no Entity the getter returns
        /// null and the setter does nothing, not even a notification. The Changing hook runs before
        /// the comparison, so a value it rewrites is what gets compared and stored. PropertyChanged
        /// is raised even when the value turns out unchanged.
        /// </summary>
        public string VmpId
        {
            get { return Entity != null ? Entity.VmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVmpIdChanging(ref value);
                    // This is the static object.Equals, so two nulls count as equal and leave the
                    // wrapper clean; null against a non-null string counts as a change.
                    if (!Equals(Entity.VmpId, value))
                    {
                        Entity.VmpId = value;
                        AddConditionalIsDirty();
                        OnVmpIdChanged();
                    }
                    RaisePropertyChanged(() => VmpId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string GeneratorName
        {
            get { return Entity != null ? Entity.GeneratorName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnGeneratorNameChanging(ref value);
                    if (!Equals(Entity.GeneratorName, value))
                    {
                        Entity.GeneratorName = value;
                        AddConditionalIsDirty();
                        OnGeneratorNameChanged();
                    }
                    RaisePropertyChanged(() => GeneratorName);
                }
            }
        }
        public string Position
        {
            get { return Entity != null ? Entity.Position : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public string Maker
        {
            get { return Entity != null ? Entity.Maker : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMakerChanging(ref value);
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                        OnMakerChanged();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public string SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnSerialNumberChanging(ref value);
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                        OnSerialNumberChanged();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        
        /// <summary>
        /// Boxed nullable DateTime comparison: null against a value is a change, while two values
        /// with the same ticks but a different Kind compare equal and are not stored.
        /// </summary>
        public DateTime? PerformanceDate
        {
            get { return Entity != null ? Entity.PerformanceDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnPerformanceDateChanging(ref value);
                    if (!Equals(Entity.PerformanceDate, value))
                    {
                        Entity.PerformanceDate = value;
                        AddConditionalIsDirty();
                        OnPerformanceDateChanged();
                    }
                    RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }
        
        public DateTime? StartTime
        {
            get { return Entity != null ? Entity.StartTime : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnStartTimeChanging(ref value);
                    if (!Equals(Entity.StartTime, value))
                    {
                        Entity.StartTime = value;
                        AddConditionalIsDirty();
                        OnStartTimeChanged();
                    }
                    RaisePropertyChanged(() => StartTime);
                }
            }
        }
        
        public DateTime? EndTime
        {
            get { return Entity != null ? Entity.EndTime : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnEndTimeChanging(ref value);
                    if (!Equals(Entity.EndTime, value))
                    {
                        Entity.EndTime = value;
                        AddConditionalIsDirty();
                        OnEndTimeChanged();
                    }
                    RaisePropertyChanged(() => EndTime);
                }
            }
        }

        /// <summary>
        /// Display label held on this wrapper, not on the Entity; it is filled in OnInitialised
        /// from PerformanceDate.
        /// </summary>
        private string _monthAndYear;
        public string MonthAndYear
        {
            get { return _monthAndYear; }
            set { Set(() => MonthAndYear, ref _monthAndYear, value); }
        }

        /// <summary>
        /// Held only on this wrapper; setting it never touches the Entity or calls
        /// AddConditionalIsDirty.
        /// </summary>
        private VesselPreviewViewModel _vesselPreviewEntity;
        public VesselPreviewViewModel VesselPreviewEntity
        {
            get { return _vesselPreviewEntity; }
            set { Set(() => VesselPreviewEntity, ref _vesselPreviewEntity, value); }
        }

        /// <summary>
        /// Read-only; every read recomputes the text through GetDuration and overwrites _duration,
        /// so the result follows the current StartTime and EndTime.
        /// </summary>
        private string _duration;
        public string Duration
        {
            get { return _duration = GetDuration(); }
        }
        #endregion

        #region cons

        private string _parentId;
        private bool _isViewMode;

        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public MainGeneratorPerformanceResponseViewModel(MainGeneratorPerformanceResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing-entity path: the base receives false where the new-entity constructor passes
        /// true. OnInitialised then derives MonthAndYear from the loaded PerformanceDate.
        /// </summary>
        public MainGeneratorPerformanceResponseViewModel(MainGeneratorPerformanceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so MonthAndYear stays null after this constructor.
        /// </summary>
        public MainGeneratorPerformanceResponseViewModel()
        {
        }

        /// <summary>
        /// Creates a fresh entity. OnCreated runs before OnInitialised, so anything OnCreated
        /// assigns is already visible when MonthAndYear is derived.
        /// </summary>
        public MainGeneratorPerformanceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MainGeneratorPerformanceResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion
        #region methods

        /// <summary>
        /// Builds an "H:M - H:M" text from the time parts only, ignoring the date. A start of 14:30
        /// and an end of 16:45 give "14:30 - 16:45"; an end alone gives " - 16:45"; a start alone
        /// gives "14:30"; neither gives an empty string.
        /// </summary>
        private string GetDuration()
        {
            string duration = "";
            if (StartTime.HasValue)
            {
                duration = StartTime.Value.Hour.ToString() + ":" + StartTime.Value.Minute.ToString();
            }
            if (EndTime.HasValue)
            {
                duration = duration + " - "+ EndTime.Value.Hour.ToString() + ":" + EndTime.Value.Minute.ToString();
            }
                return duration;
        }

        /// <summary>
        /// Uses the current culture's abbreviated month name, so the label depends on the UI
        /// culture. A date in March under an English culture gives "Mar", a space, then the year.
        /// With no PerformanceDate, MonthAndYear is left as it was.
        /// </summary>
        private void OnInitialised()
        {
            if (PerformanceDate.HasValue)
	        {
                MonthAndYear = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(PerformanceDate.Value.Month)+" "+PerformanceDate.Value.Year.ToString();
	        }
        }

        /// <summary>
        /// Deletes by VmpId only; no other field of the entity is sent. A null API result becomes a
        /// null response. Otherwise the response wraps the same entity object that was passed in,
        /// not anything the service returned.
        /// </summary>
        protected override async Task<UpdateResponse<MainGeneratorPerformanceResponse>> ExecuteDelete(MainGeneratorPerformanceResponse entity, System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.SSMarineVesselPerformanceAPI.DeleteVesselPerformance(entity.VmpId, token);
            return result == null ? null : new UpdateResponse<MainGeneratorPerformanceResponse> { Result = entity };
        }
        #endregion
        /// <summary>
        /// Hooks called by the setters above. A partial method with no implementing declaration is
        /// removed by the compiler together with its calls. The Changing hooks take the value by
        /// ref, so they can replace it before the comparison.
        /// </summary>
        partial void OnVmpIdChanging(ref string value);
        partial void OnVmpIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnGeneratorNameChanging(ref string value);
        partial void OnGeneratorNameChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnMakerChanging(ref string value);
        partial void OnMakerChanged();
        partial void OnSerialNumberChanging(ref string value);
        partial void OnSerialNumberChanged();
        partial void OnPerformanceDateChanging(ref DateTime? value);
        partial void OnPerformanceDateChanged();
        partial void OnStartTimeChanging(ref DateTime? value);
        partial void OnStartTimeChanged();
        partial void OnEndTimeChanging(ref DateTime? value);
        partial void OnEndTimeChanged();
    }
}

/*
 * Wraps a SentinelDashboardOfficeViewColorVesselCount so an office-level dashboard row can bind to
 * OfficeId, Color and VesselCount, all of which are stored on the wrapped entity. On construction,
 * OnInitialised derives three read-only values from the entity: a KPI and a sort priority from the
 * color key, and a flag for a missing or zero vessel count. These derived values are set once, and
 * the entity-backed setters do not refresh them.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelDashboardOfficeViewColorVesselCountViewModel : BaseEntityWrapper<SentinelDashboardOfficeViewColorVesselCount>
    {
        /// <summary>
        /// This field and the two below it are assigned only in OnInitialised, and their properties
        /// expose no setters.
        /// </summary>
        private KPI _colorKPI;
        private int _priority;
        private bool _isValuePerColorNullOrZero;

        public string OfficeId
        {
            get { return Entity == null ? null : Entity.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    OnOfficeIdChanging(ref value);
                    if (!object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                        OnOfficeIdChanged();
                    }

                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }


        public string Color
        {
            get { return Entity == null ? null : Entity.Color; }
            // The Changing hook can rewrite value through ref before the comparison. The entity
            // write, dirty marking and Changed hook happen only on a real change, yet
            // PropertyChanged is raised on every set. With no Entity, nothing happens.
            set
            {
                if (Entity != null)
                {
                    OnColorChanging(ref value);
                    if (!object.Equals(Entity.Color, value))
                    {
                        Entity.Color = value;
                        AddConditionalIsDirty();
                        OnColorChanged();
                    }

                    RaisePropertyChanged(() => Color);
                }
            }
        }


        public int? VesselCount
        {
            get { return Entity == null ? null : Entity.VesselCount; }
            set
            {
                if (Entity != null)
                {
                    OnVesselCountChanging(ref value);
                    if (!object.Equals(Entity.VesselCount, value))
                    {
                        Entity.VesselCount = value;
                        AddConditionalIsDirty();
                        OnVesselCountChanged();
                    }

                    RaisePropertyChanged(() => VesselCount);
                }
            }
        }

        public KPI ColorKPI
        {
            get { return _colorKPI; }
        }

        public int Priority
        {
            get { return _priority; }
        }
        public bool IsValuePerColorNullOrZero
        {
            get { return _isValuePerColorNullOrZero; }
        }

        /// <summary>
        /// OnInitialised runs after OnCreated, so the derived values reflect the entity as
        /// OnCreated leaves it.
        /// </summary>
        public SentinelDashboardOfficeViewColorVesselCountViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelDashboardOfficeViewColorVesselCount(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Green, Amber and Red map to priorities 1, 2 and 3 and to KPIs Good, Warning and Bad. The
        /// match is an ordinal, case-sensitive comparison with the key strings from
        /// EnumsHelper.GetKeyValue. Null, whitespace or any other key gets priority 4 and Nomal.
        /// Sorting ascending by Priority would therefore put Green rows first and uncolored rows
        /// last.
        /// </summary>
        private void OnInitialised()
        {
            if (string.IsNullOrWhiteSpace(Color))
            {
                _colorKPI = KPI.Nomal;
                _priority = 4;
            }
            else
            {
                if (Color == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Green))
                {
                    _priority = 1;
                    _colorKPI = KPI.Good;
                }
                else if (Color == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Amber))
                {
                    _priority = 2;
                    _colorKPI = KPI.Warning;
                }
                else if (Color == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Red))
                {
                    _priority = 3;
                    _colorKPI = KPI.Bad;
                }
                else
                {
                    _priority = 4;//In office view level only three colors are there, apart from them 4 will come for blank or null color
                    _colorKPI = KPI.Nomal;
                }
            }
            // The fields were assigned directly, so each change is announced by hand.
            RaisePropertyChanged(() => ColorKPI);
            RaisePropertyChanged(() => Priority);
            // True when VesselCount is null or 0; for example, 0 gives true and 5 gives false. The
            // count is read once here, so a later VesselCount change leaves the flag as it was.
            _isValuePerColorNullOrZero = VesselCount == null || VesselCount == 0;
            RaisePropertyChanged(() => IsValuePerColorNullOrZero);
        }
        partial void OnOfficeIdChanging(ref string value);
        partial void OnOfficeIdChanged();
        partial void OnColorChanging(ref string value);
        partial void OnColorChanged();
        partial void OnVesselCountChanging(ref int? value);
        partial void OnVesselCountChanged();
    }
}

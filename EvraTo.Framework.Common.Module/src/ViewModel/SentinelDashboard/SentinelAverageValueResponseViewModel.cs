/*
 * Wraps a SentinelAverageValueResponse for binding. AverageValue, AverageValueColor and StatDate
 * read from and write to the wrapped entity, while AverageValueColorKPI and DateTextFormat are
 * held only on this object. The constructor creates a new entity, runs OnCreated and then
 * OnInitialised, which maps the color key to a KPI a single time. The partial Changing and Changed
 * hooks let other parts of the class adjust an incoming value or react after the entity changes.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelAverageValueResponseViewModel : BaseEntityWrapper<SentinelAverageValueResponse>
    {
        /// <summary>
        /// Written only by OnInitialised, because AverageValueColorKPI has no setter.
        /// </summary>
        private KPI _averageValueColorKPI;
        /// <summary>
        /// Held on the view model only and never written to the entity; Set handles notification.
        /// </summary>
        private string _dateTextFormat;

        public decimal? AverageValue
        {
            get { return Entity == null ? null : Entity.AverageValue; }
            // The Changing hook can rewrite value through ref before the comparison. The entity
            // write, dirty marking and Changed hook happen only when the value differs, but
            // PropertyChanged is raised on every set. When Entity is null the assignment is
            // ignored.
            set
            {
                if (Entity != null)
                {
                    OnAverageValueChanging(ref value);
                    if (!object.Equals(Entity.AverageValue, value))
                    {
                        Entity.AverageValue = value;
                        AddConditionalIsDirty();
                        OnAverageValueChanged();
                    }

                    RaisePropertyChanged(() => AverageValue);
                }
            }
        }


        public string AverageValueColor
        {
            get { return Entity == null ? null : Entity.AverageValueColor; }
            // Setting a new color key does not recompute AverageValueColorKPI, because this setter
            // does not call OnInitialised.
            set
            {
                if (Entity != null)
                {
                    OnAverageValueColorChanging(ref value);
                    if (!object.Equals(Entity.AverageValueColor, value))
                    {
                        Entity.AverageValueColor = value;
                        AddConditionalIsDirty();
                        OnAverageValueColorChanged();
                    }

                    RaisePropertyChanged(() => AverageValueColor);
                }
            }
        }


        public DateTime? StatDate
        {
            get { return Entity == null ? null : Entity.StatDate; }
            set
            {
                if (Entity != null)
                {
                    OnStatDateChanging(ref value);
                    if (!object.Equals(Entity.StatDate, value))
                    {
                        Entity.StatDate = value;
                        AddConditionalIsDirty();
                        OnStatDateChanged();
                    }

                    RaisePropertyChanged(() => StatDate);
                }
            }
        }

        public KPI AverageValueColorKPI
        {
            get { return _averageValueColorKPI; }
        }
        public string DateTextFormat
        {
            get { return _dateTextFormat; }
            set
            {
                Set(() => DateTextFormat, ref _dateTextFormat, value);
            }
        }

        /// <summary>
        /// OnInitialised runs after OnCreated, so the KPI reflects the color as OnCreated leaves
        /// it.
        /// </summary>
        public SentinelAverageValueResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelAverageValueResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Compares the color against the key string that EnumsHelper.GetKeyValue returns for each
        /// SentinelDashboardColor: Green gives Good, Amber gives Warning and Red gives Bad. Null,
        /// whitespace or any other string falls back to Nomal. String equality here is ordinal and
        /// case-sensitive, so a key that differs only in case also falls back to Nomal.
        /// </summary>
        private void OnInitialised()
        {
            if (string.IsNullOrWhiteSpace(AverageValueColor))
            {
                _averageValueColorKPI = KPI.Nomal;
            }
            else
            {
                if (AverageValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Green))
                {
                    _averageValueColorKPI = KPI.Good;
                }
                else if (AverageValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Amber))
                {
                    _averageValueColorKPI = KPI.Warning;
                }
                else if (AverageValueColor == EnumsHelper.GetKeyValue<SentinelDashboardColor>(SentinelDashboardColor.Red))
                {
                    _averageValueColorKPI = KPI.Bad;
                }
                else
                {
                    _averageValueColorKPI = KPI.Nomal;
                }
            }
            // The backing field was assigned directly, so bindings learn of the change only
            // through this explicit raise.
            RaisePropertyChanged(() => AverageValueColorKPI);            
        }
        /// <summary>
        /// These partial hooks have no body here. If no implementation exists, the compiler removes
        /// the calls to them.
        /// </summary>
        partial void OnAverageValueChanging(ref decimal? value);
        partial void OnAverageValueChanged();
        partial void OnAverageValueColorChanging(ref string value);
        partial void OnAverageValueColorChanged();
        partial void OnStatDateChanging(ref DateTime? value);
        partial void OnStatDateChanged();
    }
}

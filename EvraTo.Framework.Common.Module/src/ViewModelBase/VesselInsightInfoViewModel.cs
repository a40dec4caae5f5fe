/*
 * Wraps an InsightInfo record for binding, exposing its cog and sog values as Cog and Sog with
 * change checks, dirty marking and partial hooks that run before and after each change. SogKnots
 * is a separate value kept in the view model, and GetPointKPI grades it against a charter speed.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselRoutingInfo;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInsightInfoViewModel : BaseEntityWrapper<InsightInfo>
    {
        #region Fields
        private CategoricalAxisData<DateTime> _speedData;
        private decimal? _charterSpeed;
        private KPI _pointColor;
        private double _sogKnots;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Cog.
        /// </summary>
        /// <value>
        /// The Cog.
        /// cog
        /// </value>
        public float Cog
        {
            // With no Entity the getter returns 0 rather than null, since float is not nullable,
            // and the setter ignores assignments.
            get { return Entity == null ? 0 : Entity.cog; }
            set
            {
                if (Entity != null)
                {
                    // OnCogChanging receives the incoming value by reference, so an implementation
                    // may alter it before the comparison and the altered value is what gets
                    // stored; Sog follows the same steps.
                    OnCogChanging(ref value);
                    if (!object.Equals(Entity.cog, value))
                    {
                        Entity.cog = value;
                        AddConditionalIsDirty();
                        OnCogChanged();
                    }

                    RaisePropertyChanged(() => this.Cog);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Sog.
        /// </summary>
        /// <value>
        /// The Sog.
        /// sog
        /// </value>
        public float Sog
        {
            get { return Entity == null ? 0 : Entity.sog; }
            set
            {
                if (Entity != null)
                {
                    OnSogChanging(ref value);
                    if (!object.Equals(Entity.sog, value))
                    {
                        Entity.sog = value;
                        AddConditionalIsDirty();
                        OnSogChanged();
                    }

                    RaisePropertyChanged(() => this.Sog);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Compares SogKnots, not Sog, and treats a speed equal to or above the charter speed as
        /// GoodPoints: SogKnots 11.5 against 12 gives LessPoints, 12.0 gives GoodPoints; a null
        /// charterSpeed converts to 0, so only a negative SogKnots would give LessPoints.
        /// </summary>
        private KPI GetPointKPI(decimal? charterSpeed)
        {
            if (this.SogKnots < Convert.ToDouble(charterSpeed))
                return KPI.LessPoints;

            return KPI.GoodPoints;
        }
        #endregion
        partial void OnCogChanging(ref float value);
        partial void OnCogChanged();
        partial void OnSogChanging(ref float value);
        partial void OnSogChanged();

        public double SogKnots
        {
            get { return _sogKnots; }
            set
            {
                _sogKnots = value;
                RaisePropertyChanged(() => SogKnots);
            }
        }
    }
}

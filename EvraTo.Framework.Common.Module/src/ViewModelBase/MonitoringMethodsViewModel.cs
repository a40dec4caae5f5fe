/*
 * Wraps a MonitoringMethods entity for binding and exposes its nullable uncertainty level, storing
 * a new value only when it differs, then marking the wrapper dirty and signalling the change.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MonitoringMethodsViewModel : BaseEntityWrapper<MonitoringMethods>
    {
        public Action UncertaintyLevelChanged;

        private string _description;
        private string _methodName;

        public decimal? UncertaintyLevel
        {
            get { return base.Entity == null ? null : Entity.UncertaintyLevel; }
            set
            {
                if (base.Entity != null)
                {
                    // The hook receives the value by reference and may alter it before it is
                    // compared and stored.
                    OnUncertaintyLevelChanging(ref value);
                    if (!object.Equals(Entity.UncertaintyLevel, value))
                    {
                        Entity.UncertaintyLevel = value;
                        AddConditionalIsDirty();
                        OnUncertaintyLevelChanged();
                    }
                    // Raised even when the value was unchanged; with no entity the setter does
                    // nothing at all.
                    RaisePropertyChanged(() => UncertaintyLevel);
                }
            }
        }

        private void RaiseUncertaintyLevelChanged()
        {
            if (UncertaintyLevelChanged != null)
            {
                UncertaintyLevelChanged();
            }
        }
    }
}

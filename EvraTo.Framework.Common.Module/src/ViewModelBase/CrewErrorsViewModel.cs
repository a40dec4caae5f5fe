/*
 * Wraps a crew errors entity and exposes its TimeSpan for binding, writing changes through to the
 * entity, marking the wrapper dirty only when the value differs, and raising a change notification
 * for every write while an entity is present.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.WorkAndRest;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewErrorsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.WorkAndRest.CrewErrors>
    {
        public TimeSpan TimeSpan
        {
            get
            {
                return Entity?.TimeSpan ?? default(TimeSpan);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimeSpan, value))
                    {
                        Entity.TimeSpan = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeSpan);
                }
            }
        }
    }
}

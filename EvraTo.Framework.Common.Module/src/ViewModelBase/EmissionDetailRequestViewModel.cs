/*
 * Presents the start and end of an emission detail request as non-nullable DateTime values over
 * the wrapped Entity, writing changes back and flagging them through AddConditionalIsDirty.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EmissionDetailRequestViewModel : BaseEntityWrapper<EmissionDetailRequest>
    {
        public DateTime StartDate
        {
            // A missing entity reads as default(DateTime), which is DateTime.MinValue, so bindings
            // never see null.
            get { return Entity?.StartDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // is treated as unchanged and is not stored.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime EndDate
        {
            get { return Entity?.EndDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
    }
}

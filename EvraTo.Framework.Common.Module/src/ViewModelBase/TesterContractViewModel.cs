/*
 * Exposes the wrapped TesterContract's UpdatedDate as a bindable property. Reads go through a
 * possibly null Entity, and writes are applied only when an Entity is present.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    public partial class TesterContractViewModel : BaseEntityWrapper<TesterContract>
    {
        public Nullable<DateTime> UpdatedDate
        {

            get
            {
                return Entity?.UpdatedDate;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value did not change, so bindings still
                    // refresh. With no Entity the whole setter is skipped and no notification
                    // fires.
                    RaisePropertyChanged(() => this.UpdatedDate);
                }
            }
        }

    }
}

/*
 * Wraps a CompletedWorkOrderDetail entity and exposes its completion date as a non-nullable
 * property that writes through to the entity, marks it dirty on change and notifies bindings.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompletedWorkOrderDetailViewModel:BaseEntityWrapper<CompletedWorkOrderDetail>
    {
        public DateTime CompletedDate {
            // Falls back to DateTime.MinValue, the default, when no entity is wrapped, so callers
            // get that value rather than null.
            get => Entity?.CompletedDate ?? default(DateTime);
            set {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }
    }
}

/*
 * Wraps a CommentHistoryResponse entity so its transaction date and status can be bound. Each
 * setter updates the entity, marks it dirty only on a real change and raises notification, and it
 * ignores writes when no entity is wrapped.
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
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CommentHistoryResponseViewModel:BaseEntityWrapper<CommentHistoryResponse>
    {
        public DateTime? TransactionDate
        {
            get => Entity?.TransactionDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }

                    // Notification fires even when the value was unchanged.
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        public WorkAndRestStatus? Status { 
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares enum values by value, so setting the same status
                    // again leaves dirtiness alone. Setting null over any status, or a status over
                    // null, counts as a change.
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
    }
}

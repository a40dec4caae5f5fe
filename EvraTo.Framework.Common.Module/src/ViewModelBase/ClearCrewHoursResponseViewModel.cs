/*
 * Wraps a ClearCrewHoursResponse entity so a view can bind to its start and end dates, and defines
 * rules that require both dates and keep them in order. Each setter writes through to the wrapped
 * entity, calls AddConditionalIsDirty only on a real change, and then raises change notification.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Contracts.Custom.WorkAndRest;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ClearCrewHoursResponseViewModel:BaseEntityWrapper<ClearCrewHoursResponse>
    {
        public DateTime? StartDate {
            get => Entity?.StartDate;
            set {
                // With no wrapped entity the write is dropped and no notification is raised.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate { 
            get => Entity?.EndDate;
            set {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        private void AddValidation()
        {
            AddPropertyValidation(() => StartDate, () =>
            {
                // A missing start date is reported first. The order check runs only when both
                // dates exist, and equal dates pass, so a start one day after the end gets the
                // second message.
                return StartDate == null ? "From date cannot be blank." 
                    : (EndDate != null && StartDate>EndDate) ? "From date cannot be greater than to date."
                    : string.Empty;
            });

            AddPropertyValidation(() => EndDate, () =>
            {
                // Mirrors the start rule from the other side, so one out-of-order pair produces a
                // message on both properties.
                return EndDate == null ? "To date cannot be blank."
                    : (StartDate != null && EndDate < StartDate) ? "To date cannot be less than from date."
                    : string.Empty;
            });
        }
    }
}

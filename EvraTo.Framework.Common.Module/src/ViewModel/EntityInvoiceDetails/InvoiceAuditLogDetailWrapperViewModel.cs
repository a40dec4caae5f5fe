/*
 * Adds date-only copies of an invoice audit log entry's UTC and local timestamps to the base audit
 * log view model. They are filled once in the constructor, so later changes to LogDateUTC or
 * LogDate are not reflected in them.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Interfaces;
using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class InvoiceAuditLogDetailWrapperViewModel : InvoiceAuditLogDetailViewModel
    {
        private DateTime? _utcDate;

        private DateTime? _localDate;

        public DateTime? UTCDate
        {
            get
            {
                return _utcDate;
            }
            set
            {
                Set(() => UTCDate, ref _utcDate, value);
            }
        }

        public DateTime? LocalDate
        {
            get
            {
                return _localDate;
            }
            set
            {
                Set(() => LocalDate, ref _localDate, value);
            }
        }

        /// <summary>
        /// Wraps a new, empty log entry; used for design-time sample rows.
        /// </summary>
        public InvoiceAuditLogDetailWrapperViewModel()
            : base(new InvoiceAuditLogDetail())
        {
        }

        public InvoiceAuditLogDetailWrapperViewModel(InvoiceAuditLogDetail entity, INavigationContext context)
            : base(entity, context)
        {
            // .Date keeps the day and sets the time to midnight, and it keeps the original Kind. A
            // missing timestamp leaves the matching property null.
            if (LogDateUTC.HasValue)
            {
                UTCDate = LogDateUTC.Value.Date;
            }

            if (LogDate.HasValue)
            {
                LocalDate = LogDate.Value.Date;
            }
        }
    }

}

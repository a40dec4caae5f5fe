/*
 * Wraps an invoice rate schedule with a status derived from its attribute flags and end date. The
 * entity constructor stores the table attribute list and then calls OnInitialisedWrapper, which
 * needs that list to build the attribute manager. A schedule flagged as a schedule of rate gets
 * Expired ("E") if its end date is before today and Active ("A") otherwise. An unflagged schedule
 * gets Inactive ("I"). The stored status is fixed when the object is built, while
 * OverEndDateStatus is worked out again on every read.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class InvoiceRateScheduleMainWrapperViewModel: InvoiceRateScheduleMainViewModel
    {
        #region variables
        public AttributeManager<InvScheduleOfRateAttribute> attributeManager;
        private KPI _rateScheduleManagement;
        private string _rateScheduleManagementId;
        private string _rateScheduleManagementDescription;
        List<TableAttribute> _listOfAttribute;
        #endregion
        #region properties
        public KPI RateScheduleManagement
        {
            get { return _rateScheduleManagement; }
            // Only OnInitialisedWrapper assigns this status.
            private set
            {
                Set(ref _rateScheduleManagement, value);
            }
        }
        public KPI OverEndDateStatus
        {
            get
            {
                // Only calendar dates are compared, so time of day is ignored. With an end date of
                // yesterday, Days is -1 and the schedule counts as over its end date. With an end
                // date of today, Days is 0 and it does not.
                if (EndDate.Date.Subtract(DateTime.Now.Date).Days < 0 && attributeManager.AttributeExists(InvScheduleOfRateAttribute.IsScheduleOfRate))
                {
                    return KPI.EventCheckFailed;
                }
                return KPI.None;
            }
        }
        public string RateScheduleManagementId
        {
            get { return _rateScheduleManagementId; }
            set
            {
                Set(() => RateScheduleManagementId, ref _rateScheduleManagementId, value);
            }

        }
        public string RateScheduleManagementDescription
        {
            get { return _rateScheduleManagementDescription; }
            set
            {
                Set(() => RateScheduleManagementDescription, ref _rateScheduleManagementDescription, value);
            }

        }
        #endregion
        #region BaseClass
        /// <summary>
        /// This constructor does not call OnInitialisedWrapper, so it builds no attribute manager
        /// and sets no status.
        /// </summary>
        public InvoiceRateScheduleMainWrapperViewModel() { }
        public InvoiceRateScheduleMainWrapperViewModel(InvoiceRateScheduleMain entity, INavigationContext navigationContext, List<TableAttribute> listOfAttribute) : base(entity, navigationContext)
        {
            _listOfAttribute = listOfAttribute;
            OnInitialisedWrapper();
        }
        #endregion
        protected void OnInitialisedWrapper()
        {
            // The manager checks the given table attribute list against this schedule's Attribute
            // value. It must be built first, because the check below depends on it.
            attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute, Attribute);
            if (attributeManager.AttributeExists(InvScheduleOfRateAttribute.IsScheduleOfRate))
            {
                // This uses the same past-end-date test as OverEndDateStatus. Here it is applied
                // once, so a schedule that was Active when built stays Active after its end date
                // passes.
                if (EndDate.Date.Subtract(DateTime.Now.Date).Days < 0)
                {
                    RateScheduleManagement = KPI.EventCheckFailed;
                    RateScheduleManagementId = "E";
                    RateScheduleManagementDescription = "Expired";
                }
                else
                {
                    RateScheduleManagement = KPI.Success;
                    RateScheduleManagementId = "A";
                    RateScheduleManagementDescription = "Active";
                }
            }
            else
            {
                RateScheduleManagement = KPI.None;
                RateScheduleManagementId = "I";
                RateScheduleManagementDescription = "Inactive";
            }
        }

    }
}

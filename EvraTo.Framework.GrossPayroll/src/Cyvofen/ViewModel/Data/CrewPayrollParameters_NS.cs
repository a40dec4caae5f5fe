/*
 * Holds crew payroll filter values: a client, vessels, a date range, pay id, status and currency,
 * each raising change notification through the base `Set` helper.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;

public class CrewPayrollParameters_NS : BaseViewModel
{

    private string _clientId;
    /// <summary>
    /// The setter only sees a new list being assigned, so adding or removing vessel ids in place
    /// goes through no setter.
    /// </summary>
    private List<string> _vesselIds;
    private DateTime _fromDate;
    /// <summary>
    /// Nothing here requires `FromDate` to be on or before `ToDate`, so callers must supply a
    /// consistent range.
    /// </summary>
    private DateTime _toDate;
    private string _payId;
    private string _payrollStatus;
    private string _currencyId;



    public string ClientId
    {
        get { return _clientId; }
        set
        {
            Set(() => ClientId, ref _clientId, value);
        }
    }

    public List<string> VesselIds
    {
        get { return _vesselIds; }
        set
        {
            Set(() => VesselIds, ref _vesselIds, value);
        }
    }

    public DateTime FromDate
    {
        get { return _fromDate; }
        set
        {
            Set(() => FromDate, ref _fromDate, value);
        }
    }

    public DateTime ToDate
    {
        get { return _toDate; }
        set
        {
            Set(() => ToDate, ref _toDate, value);
        }
    }

    public string PayId
    {
        get { return _payId; }
        set
        {
            Set(() => PayId, ref _payId, value);
        }
    }
    public string PayrollStatus
    {
        get { return _payrollStatus; }
        set
        {
            Set(() => PayrollStatus, ref _payrollStatus, value);
        }
    }

    public string CurrencyId
    {
        get { return _currencyId; }
        set
        {
            Set(() => CurrencyId, ref _currencyId, value);
        }
    }


    /// <summary>
    /// Passes the navigation context to the base view model and sets none of the filter values, so
    /// they start as null or `DateTime.MinValue`.
    /// </summary>
    public CrewPayrollParameters_NS(INavigationContext navigationContext)
     : base(navigationContext)
    {
    }



}

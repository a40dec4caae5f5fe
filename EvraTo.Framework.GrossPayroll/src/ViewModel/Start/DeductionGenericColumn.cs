/*
 * View model for one deduction column in a payroll grid. It carries display settings for the grid
 * (styles, header and footer text, read-only and fixed flags, grouping) together with an editable
 * Amount. When IsDirtyRequired is set, a changed Amount marks the column dirty and reports the new
 * IsDirty value through OnDirtyChanged to whoever owns the column. ViewTranscationDetailCommand
 * uses PpcId, PayPeriodId and HeaderId to load the crew transaction details for the column into
 * PayrollTransactionDetailList. Cleanup drops the OnDirtyChanged callback before the base cleanup
 * runs.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class DeductionGenericColumn : GenericColumn
    {
        /// <summary>
        /// Called with the current IsDirty value after Amount changes, but only while
        /// IsDirtyRequired is true. It is a public field, so each assignment replaces the previous
        /// subscriber.
        /// </summary>
        public Action<bool> OnDirtyChanged;
        public DeductionGenericColumn(INavigationContext navigationContext) : base(navigationContext)
        {
        }
        private bool _isVisible;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }

private string _comments;
        public string Comments
        {
            get { return _comments; }
            set
            {
                Set(() => Comments, ref _comments, value);
            }
        }
        private string _groupHeaderTemplate;
        public string GroupHeaderTemplate
        {
            get { return _groupHeaderTemplate; }
            set
            {
                Set(() => GroupHeaderTemplate, ref _groupHeaderTemplate, value);
            }
        }
        private bool _isInitialised;
        public bool IsInitialised
        {
            get { return _isInitialised; }
            set
            {
                Set(() => IsInitialised, ref _isInitialised, value);
            }
        }

        private string _headerId;
        
        public string HeaderId
        {
            get { return _headerId; }
            set
            {
                Set(() => HeaderId, ref _headerId, value);
            }
        }
        private string _isCellMergingEnabled;
        public string IsCellMergingEnabled
        {
            get { return _isCellMergingEnabled; }
            set
            {
                Set(() => IsCellMergingEnabled, ref _isCellMergingEnabled, value);
            }
        }
        private bool _readOnlyFlag;
        public bool ReadOnlyFlag
        {
            get { return _readOnlyFlag; }
            set
            {
                Set(() => ReadOnlyFlag, ref _readOnlyFlag, value);
            }
        }
        private string _cellStyle;
        public string CellStyle
        {
            get { return _cellStyle; }
            set
            {
                Set(() => CellStyle, ref _cellStyle, value);
            }
        }

        /// <summary>
        /// A plain auto-property that raises no change notification. It decides whether changes to
        /// Amount take part in dirty tracking.
        /// </summary>
        public bool IsDirtyRequired { get; set; }
        private decimal? _amount;
        public decimal? Amount
        {
            get { return _amount; }
            set
            {
                // Dirty tracking only runs when Set reports an actual change. Assigning 12.50 and
                // then 12.50 again marks the column dirty once, not twice.
                if (Set(() => Amount, ref _amount, value))
                {
                    if(IsDirtyRequired)
                    {
                        // AddIsDirty runs before the callback so that the IsDirty value passed on
                        // already includes this change.
                        AddIsDirty();
                        OnDirtyChanged?.Invoke(IsDirty);
                    }
                }
            }
        }
        string _columnGroupName;
        public string ColumnGroupName
        {
            get { return _columnGroupName; }
            set
            {
                Set(() => ColumnGroupName, ref _columnGroupName, value);
            }
        }

        string _isReadOnlyBinding;
        public string IsReadOnlyBinding
        {
            get { return _isReadOnlyBinding; }
            set
            {
                Set(() => IsReadOnlyBinding, ref _isReadOnlyBinding, value);
            }
        }
        bool? _isFixed;
        public bool? IsFixed
        {
            get { return _isFixed; }
            set
            {
                Set(() => IsFixed, ref _isFixed, value);
            }
        }

        string _style;
        public string Style
        {
            get { return _style; }
            set
            {
                Set(() => Style, ref _style, value);
            }
        }
        string _obaId;
        public string ObaId
        {
            get { return _obaId; }
            set
            {
                Set(() => ObaId, ref _obaId, value);
            }

        }

        private string _footerStyle;
        public string FooterStyle
        {
            get { return _footerStyle; }
            set
            {
                Set(() => FooterStyle, ref _footerStyle, value);
            }
        }
        private string _footerValue;
        public string FooterValue
        {
            get { return _footerValue; }
            set
            {
                Set(() => FooterValue, ref _footerValue, value);
            }
        }
        private string _groupHeaderStyle;
        public string GroupHeaderStyle
        {
            get { return _groupHeaderStyle; }
            set
            {
                Set(() => GroupHeaderStyle, ref _groupHeaderStyle, value);
            }
        }
        private string _ppcId;
        public string PpcId
        {
            get { return _ppcId; }
            set
            {
                Set(() => PpcId, ref _ppcId, value);
            }
        }
        private string _payPeriodId;
        public string PayPeriodId
        {
            get { return _payPeriodId; }
            set
            {
                Set(() => PayPeriodId, ref _payPeriodId, value);
            }
        }

        /// <summary>
        /// Stays null until ViewTranscationDetail has completed a request.
        /// </summary>
        private List<PayrollCrewTransactionDetail> _payrollTransactionDetailList;

        public List<PayrollCrewTransactionDetail> PayrollTransactionDetailList
        {
            get { return _payrollTransactionDetailList; }
            set
            {
                Set(() => PayrollTransactionDetailList, ref _payrollTransactionDetailList, value);
            }
        }

        private RelayCommand _viewTranscationDetailCommand;
        public RelayCommand ViewTranscationDetailCommand
        {
            get
            {
                // The command is created the first time it is read and then reused, so every
                // binding shares one instance.
                return _viewTranscationDetailCommand ?? (_viewTranscationDetailCommand = new RelayCommand(ViewTranscationDetail));
            }
        }

        private async void ViewTranscationDetail()
        {
            // HeaderId is sent as the PsnId of the request, so the column header identifies the
            // person whose transactions are fetched.
            PayrollCrewDetailRequest request = new PayrollCrewDetailRequest
            {
                PpcId = PpcId,
                PayPeriodId = PayPeriodId,
                PsnId = HeaderId
            };

            // The busy marker is raised before any awaited work and lowered in the finally block,
            // so it is removed whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            // Any earlier token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled request leaves the list unchanged, because the assignment only
                // happens when the call returns a result.
                PayrollTransactionDetailList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewTransactionByPayScaleId(request, token);

            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup() 
        { 
            if (OnDirtyChanged != null)
            {
                // Clearing the callback here means the column no longer holds a reference to its
                // owner once it is cleaned up.
                OnDirtyChanged = null;
            }
            base.Cleanup();
        }


    }
}

/*
 * Drives the details tab for reporting work done on a hotel defect. Construction sets the end date
 * to today's date and the next due start date to the day after. It then registers a rule that a
 * fix type must be chosen and starts loading the list of defect fix types in the background. When
 * the list arrives, the entry that matches the shared work order's FixTypeId is preselected. A
 * user's choice writes the fix type back to the shared work order, and the next due date is
 * enabled only for the "Temporary" type. Validate combines the shared work order's result with the
 * base result and stores it in IsTabValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    public class ReportWorkDoneDetailsTabViewModel : TabItemViewModel
    {
        #region --Variables declaration--
        public Action ExternalChanges;

        HotelDefectReportWorkOrderViewModel _sharedObject = null;
        List<HotelDefectAttributeDetail> _defectFixedList = null;
        HotelDefectAttributeDetail _selectedFixedType = null;
        DateTime _workOrderEndDate;
        DateTime _nextDueStartDate;
        #endregion

        #region --Properties--

        public bool HasApprovalRequiredRights
        {
            get
            {
                // The permission is looked up through the module service on every read and is not
                // cached.
                var securityToken = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "8F82884C-AEF8-47BE-A56F-C286EFB64E64");
                return securityToken.Permission;
            }
        }
        public HotelDefectReportWorkOrderViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public List<HotelDefectAttributeDetail> DefectFixedList
        {
            get
            {
                return _defectFixedList;
            }
            set
            {
                Set(() => DefectFixedList, ref _defectFixedList, value);
            }
        }

        public HotelDefectAttributeDetail SelectedFixedType
        {
            get
            {
                return _selectedFixedType;
            }
            set
            {
                // OnSelectedFixedTypeChanged runs only when Set reports that the value actually
                // changed.
                if (Set(() => SelectedFixedType, ref _selectedFixedType, value))
                {
                    OnSelectedFixedTypeChanged();
                }
            }
        }

        public DateTime WorkOrderEndDate
        {
            get
            {
                return _workOrderEndDate;
            }
            set
            {
                Set(() => WorkOrderEndDate, ref _workOrderEndDate, value);
            }
        }

        public DateTime NextDueStartDate
        {
            get { return _nextDueStartDate; }
            set { Set(() => NextDueStartDate, ref _nextDueStartDate, value); }
        }
        #endregion

        #region Public methods

        #region --Constructor--
        public ReportWorkDoneDetailsTabViewModel()
        {
            if (IsInDesignMode)
            {
            }
        }

        public ReportWorkDoneDetailsTabViewModel(Common.Services.INavigationContext navigationContext, HotelDefectReportWorkOrderViewModel sharedObject) : base(navigationContext, "RWD DETAILS", true, true)
        {
            _sharedObject = sharedObject;
            // Keeps only the date part, so 14:35 today becomes midnight today.
            WorkOrderEndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            // Starts one day after the end date, for example an end date of 10 June gives 11 June.
            NextDueStartDate = WorkOrderEndDate.AddDays(1);
            OnInitialised();
        }
        #endregion

        #region ---Overrides---
        public override bool Validate()
        {
            bool isValid = true;
            if (SharedObject != null)
                isValid = SharedObject.Validate() & isValid;
            isValid = base.Validate() & isValid;
            IsTabValid = isValid;
            return IsTabValid;
        }
        #endregion
        #endregion

        #region ---Private methods---
        private void OnInitialised()
        {
            CreateValidations();
            // This call is not awaited, so the constructor returns before the list has loaded. The
            // preselection happens once loading finishes.
            StartAsyncTask();
        }

        private void CreateValidations()
        {
            // Returns the message while nothing is selected and an empty string once a type is
            // chosen.
            AddPropertyValidation(() => SelectedFixedType, () => (SelectedFixedType == null ? "Defect fixed cannot be blank." : string.Empty));
        }

        private async Task StartAsyncTask()
        {
            // Releases the current cancellation token and creates a fresh one that this load
            // passes to the service.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(new[] {
               GetDefectFixedList(token)
            });
            // Runs only after the load task completes. If the load was cancelled, it works on
            // whatever list is already held.
            SetDefectFixedDropdown();
        }

        private void SetDefectFixedDropdown()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.FixTypeId)) SetSelectedDefect();
        }

        private async Task GetDefectFixedList(System.Threading.CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count is
            // balanced on success, cancellation or any other exception.
            AddIsBusy();
            var lookupCodes = new List<HotelDefectAttribute>();
            lookupCodes.Add(HotelDefectAttribute.HLD);
            try
            {
                // Only the HLD attribute code is requested.
                DefectFixedList = await VMService.DataService.VesselHDMService.GetHotelDefectAttribute(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void SetSelectedDefect()
        {
            if (DefectFixedList != null && DefectFixedList.Any())
            {
                // Assigns the field directly instead of using the setter, so
                // OnSelectedFixedTypeChanged does not run and the shared work order is not
                // rewritten. If no entry matches, the selection becomes null and the
                // required-field rule fails.
                _selectedFixedType = DefectFixedList.FirstOrDefault(type => type.HdaId == SharedObject.FixTypeId);
                RaisePropertyChanged(() => SelectedFixedType);
            }
        }

        private void OnSelectedFixedTypeChanged()
        {
            // Clearing the selection to null leaves the shared work order unchanged.
            if (_selectedFixedType != null)
            {
                // Only an exact, case-sensitive AttributeName of "Temporary" enables the next due
                // date.
                SharedObject.IsNextDueDateEnabled = _selectedFixedType.AttributeName == "Temporary";
                SharedObject.FixTypeId = _selectedFixedType.HdaId;

                // For any non-temporary fix, NewDueDate is cleared so no stale date remains on the
                // work order.
                if (!SharedObject.IsNextDueDateEnabled)
                    SharedObject.NewDueDate = null;
            }
        }
        #endregion

        #region Private methods
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }
        #endregion
        #region --Cleanup---
        public override void Cleanup()
        {
            // Unlike the attachments tab, this cleanup does not touch the shared work order.
            if (DefectFixedList != null)
            {
                DefectFixedList.Clear();
                DefectFixedList = null;
            }

            if (_selectedFixedType != null)
            {
                // The field is cleared directly, so no change notification is raised.
                _selectedFixedType = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}

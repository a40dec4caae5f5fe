/*
 * Backs the details tab for editing or viewing reported work done on a hotel defect work order.
 * The constructor stores the shared work order view model and starts a background load that
 * fetches the fixed-type lookup and the spare usage rows in parallel. Once both finish, it
 * preselects the fixed type that matches the shared object's FixTypeId. Spare edits and reorder
 * toggles flow back through MarkTabDirty, which flags the tab dirty and fires ExternalChanges for
 * the owner. Validation combines the shared object, every spare row and the base tab. Cleanup
 * tears down the shared object, the spare collection and the lookup list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using Services = EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone
{
    public class EditReportWorkDoneDetailsTabViewModel : TabItemViewModel
    {
        #region Constructors  

        public EditReportWorkDoneDetailsTabViewModel() : base(Services.Default.NavigationContext.DesignContext(), "DETAILS", true, true)
        {
        }
        /// <summary>
        /// In view mode the tab title changes from DETAILS to SUMMARY. OnInitialised runs last
        /// because the loaders read SharedObject and _vesselName.
        /// </summary>
        public EditReportWorkDoneDetailsTabViewModel(INavigationContext navigationContext, HotelDefectReportWorkOrderViewModel sharedObject, bool isInViewMode, string vesselName) : base(navigationContext, "DETAILS", true, true)
        {
            IsInViewMode = isInViewMode;
            if (IsInViewMode)
            {
                Title = "SUMMARY";
            }
            SharedObject = sharedObject;
            _vesselName = vesselName;
            OnInitialised();
        }

        #endregion

        #region Variables

        private string _vesselName;
        private bool _isInViewMode;
        private HotelDefectReportWorkOrderViewModel _sharedObject = null;
        private List<HotelDefectAttributeDetail> _defectFixedList = null;
        private HotelDefectAttributeDetail _selectedFixedType = null;
        private HotelDefectSparePartsUsageCollectionViewModel _spareUsage = null;
        private string _damageFormLabel = null;
        #endregion

        #region Properties
        /// <summary>
        /// This is not cached, so each read asks the module service again for this module's fixed
        /// security key.
        /// </summary>
        public bool HasApprovalRequiredRights => base.VMService.ModuleService.GetSecurityKey(
                  "HotelDefectManager", "8F82884C-AEF8-47BE-A56F-C286EFB64E64").Permission;
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }
        public HotelDefectReportWorkOrderViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }
        public List<HotelDefectAttributeDetail> DefectFixedList
        {
            get => _defectFixedList;
            set => Set(() => DefectFixedList, ref _defectFixedList, value);
        }
        public HotelDefectAttributeDetail SelectedFixedType
        {
            get => _selectedFixedType;
            set => Set(() => SelectedFixedType, ref _selectedFixedType, value);
        }

        public HotelDefectSparePartsUsageCollectionViewModel SpareUsage
        {
            get => _spareUsage;
            set => Set(() => SpareUsage, ref _spareUsage, value);
        }
        public string DamageFormLabel
        {
            get => _damageFormLabel;
            set => Set(() => DamageFormLabel, ref _damageFormLabel, value);
        }

        #endregion

        #region Actions/Events
        public Action ExternalChanges;

        #endregion

        #region Validations
        /// <summary>
        /// The &amp;= operator always evaluates its right side, so every Validate call runs even
        /// after an earlier one fails. A null SharedObject or an empty SpareUsage counts as valid.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            if (SharedObject != null)
                isValid &= SharedObject.Validate();
            if (SpareUsage != null && SpareUsage.Any())
            {
                SpareUsage.ToList().ForEach(spare => { isValid &= spare.Validate(); });
            }
            isValid &= base.Validate();
            IsTabValid = isValid;
            return IsTabValid;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The task is discarded, so the constructor returns before any data arrives, and the
        /// lookup and spares fill in later through property change notifications.
        /// </summary>
        private void OnInitialised()
        {
            _ = StartAsyncTask();
        }
        /// <summary>
        /// Both loaders share one token. The dropdown is set only after WhenAll, because
        /// SetSelectedDefect needs DefectFixedList to be populated.
        /// </summary>
        private async System.Threading.Tasks.Task StartAsyncTask()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await System.Threading.Tasks.Task.WhenAll(GetDefectFixedList(token), GetSparesUsageList(token));
            SetDefectFixedDropdown();
        }
        #endregion

        #region Commands

        private RelayCommand _viewTechnicalDefectDetailsCommand;
        public RelayCommand ViewTechnicalDefectDetailsCommand => _viewTechnicalDefectDetailsCommand ?? (_viewTechnicalDefectDetailsCommand = new RelayCommand(ViewTechnicalDefectDetails, CanViewTechnicalDefectDetails));
        private bool CanViewTechnicalDefectDetails()
        {
            return true;
        }

        private void ViewTechnicalDefectDetails()
        {
            _ = ViewTechnicalDefectDetailsAsync();
        }
        private async System.Threading.Tasks.Task ViewTechnicalDefectDetailsAsync()
        {
            await GetDamageFormLabel();
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefects(NavigationContext, this.ID, null,
                SharedObject.LinkedPmsPtrId,
                SharedObject.VesselId, _vesselName,
                SharedObject.TechnicalDefectDwoId, DamageFormLabel, null, false, true, SharedObject.HdwId);
        }

        /// <summary>
        /// If the call is cancelled, globalSetting stays null. A null result or a blank
        /// DefectFormName falls back to Constant.Tec01, so DamageFormLabel always ends up set
        /// before navigation uses it.
        /// </summary>
        private async System.Threading.Tasks.Task GetDamageFormLabel()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            DataServices.Shared.Contracts.Common.GlobalSettings globalSetting = null;

            AddIsBusy();
            try
            {
                globalSetting = await VMService.DataService.SSSharedAPI.GetGlobalSettings(token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (globalSetting != null && !string.IsNullOrWhiteSpace(globalSetting.DefectFormName))
            {
                DamageFormLabel = globalSetting.DefectFormName;
            }
            else
            {
                DamageFormLabel = Constant.Tec01;
            }
        }

        /// <summary>
        /// Nothing is preselected when there is no shared object or FixTypeId is blank, and
        /// SelectedFixedType then stays null.
        /// </summary>
        private void SetDefectFixedDropdown()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.FixTypeId))
            {
                SetSelectedDefect();
            }
        }

        /// <summary>
        /// With no shared object or a blank HdwId, SpareUsage is never created and stays null.
        /// Validate and CheckMarkForReorderColumn both allow for that.
        /// </summary>
        private async System.Threading.Tasks.Task GetSparesUsageList(System.Threading.CancellationToken token)
        {
            if (_sharedObject == null || (_sharedObject != null && string.IsNullOrWhiteSpace(_sharedObject.HdwId)))
            {
                return;
            }

            // The collection is created only once. Its ExternalChanges callback is MarkTabDirty,
            // so edits inside it dirty this tab.
            if (SpareUsage == null)
            {
                SpareUsage = new HotelDefectSparePartsUsageCollectionViewModel(NavigationContext, SharedObject, _vesselName) { ExternalChanges = MarkTabDirty };
            }

            AddIsBusy();
            try
            {
                // View mode fetches the recorded spare usage by the work order's HdwId, PtrId,
                // VesselId and HrwId. It wraps each row so that reorder and quantity changes call
                // back into this tab.
                if (IsInViewMode)
                {
                    var request = new HotelDefectComponentSparesRequest()
                    {
                        HdwId = _sharedObject.HdwId,
                        PtrId = _sharedObject.PtrId,
                        VesselId = _sharedObject.VesselId,
                        HrwId = _sharedObject.HrwId
                    };
                    var sparesList = await VMService.DataService.VesselHDMService.GetRWDSpareUsedDetail(request, token);
                    if (sparesList != null && sparesList.Any())
                    {
                        SpareUsage.AddRange(sparesList.Select(spare => new HotelDefectComponentSparesViewModel(spare, NavigationContext)
                        {
                            OnReorder = OnReorderChanged,
                            RequestedQuantityChanged = MarkTabDirty
                        }));
                    }
                }
                else
                {
                    // Edit mode lets the collection load its own spares, passing null for both
                    // arguments.
                    await SpareUsage.GetSparesForReportWorkDone(null, null);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // This runs after the finally block, so the reorder column state is refreshed even
            // when loading was cancelled.
            CheckMarkForReorderColumn();
        }
        /// <summary>
        /// The column check runs before dirtying, so the reorder column reflects the new flag by
        /// the time owners are notified.
        /// </summary>
        private void OnReorderChanged()
        {
            CheckMarkForReorderColumn();
            MarkTabDirty();
        }
        private void CheckMarkForReorderColumn()
        {
            SpareUsage?.CheckAnySpareMarkedForReorder();
        }

        /// <summary>
        /// Only the DefectFixedType attribute is requested. On cancellation, DefectFixedList keeps
        /// its previous value, null on first load.
        /// </summary>
        private async System.Threading.Tasks.Task GetDefectFixedList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            var lookupCodes = new List<HotelDefectAttribute>
            {
                HotelDefectAttribute.DefectFixedType
            };
            try
            {
                DefectFixedList = await VMService.DataService.VesselHDMService.GetHotelDefectAttribute(lookupCodes, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void SetSelectedDefect()
        {
            if (DefectFixedList != null && DefectFixedList.Any())
            {
                // The backing field is written directly and the notification is raised explicitly,
                // so the view is told even when the match equals the current value. If no item has
                // the same HdaId, the selection becomes null.
                _selectedFixedType = DefectFixedList.FirstOrDefault(type => type.HdaId == SharedObject.FixTypeId);
                this.RaisePropertyChanged(() => SelectedFixedType);
            }
        }
        /// <summary>
        /// This is the common sink for every change callback, passed to the spare collection and to
        /// each spare row.
        /// </summary>
        private void MarkTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }
        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }
        #endregion

        #region ICleanup
        /// <summary>
        /// ExternalChanges is cleared first, so owner callbacks stop before child view models are
        /// cleaned up. Nulling the command field means a later access of
        /// ViewTechnicalDefectDetailsCommand builds a new RelayCommand.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            if (DefectFixedList != null)
            {
                DefectFixedList.Clear();
                DefectFixedList = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_selectedFixedType != null)
            {
                _selectedFixedType = null;
            }
            if (_spareUsage != null)
            {
                _spareUsage.Cleanup();
                _spareUsage = null;
            }
            _viewTechnicalDefectDetailsCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}

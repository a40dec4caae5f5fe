/*
 * Loads the lube oil supply rows for one vessel and LOS ID into an editable list and drives a
 * link-order-lines wizard for the selected row. RefreshItems fetches supply details through the
 * vessel PMS data service and wraps each one in a detail view model. Each view model calls back
 * into RaiseCommandChanges, so edits to a row re-check whether the link and unlink commands can
 * run. Both commands open the same wizard, which reports results back through callbacks that
 * update the currently selected row. The request, ReadingDate and OnSupplySaveAction are set by
 * the owner before the wizard is opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Translation;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilGradeSupplyEditableCollection : BaseEditableCollection<LubeOilGradeSupplyDetailViewModel>
    {
        /// <summary>
        /// Supplies the VesselId and LosId used for loading and for the wizard; once Cleanup clears
        /// it, RefreshItems loads nothing and neither command action opens the wizard.
        /// </summary>
        private LubeOilGradeConsumptionRequest _request;

        public LubeOilGradeSupplyEditableCollection(INavigationContext navigationContext, LubeOilGradeConsumptionRequest request) : base(navigationContext)
        {
            _request = request;
        }

        /// <summary>
        /// The design-time constructor leaves the request null, so RefreshItems fetches nothing
        /// here.
        /// </summary>
        public LubeOilGradeSupplyEditableCollection() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        /// <summary>
        /// Adds the fetched rows to the existing items; a cancelled fetch is swallowed and leaves
        /// the list null, so nothing is added.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            List<LubeOilGradeSupplyDetail> lubeOilGrades = null;
            try
            {
                // Fetches only when the request exists and both VesselId and LosId are non-blank;
                // otherwise the list stays null.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.LosId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilGradeSupplyData(_request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            if (lubeOilGrades is not null && lubeOilGrades.Any())
            {
                // RaiseExternalChangesAction lets a row's own edits re-evaluate CanExecute for the
                // link and unlink commands.
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeSupplyDetailViewModel(x, NavigationContext) { RaiseExternalChangesAction = RaiseCommandChanges, VesselId = _request.VesselId }));
            }
        }

        protected override void UpdateItem(LubeOilGradeSupplyDetailViewModel item)
        {
        }

        /// <summary>
        /// A null item fails validation; otherwise the result is the item's own Validate().
        /// </summary>
        protected override bool ValidateItem(LubeOilGradeSupplyDetailViewModel item, IDictionary<string, object> oldValues)
        {
            bool isValid = true;
            isValid = isValid && item != null && item.Validate();
            return isValid;
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// The commands are created lazily on first read of their properties, so either field may
        /// still be null here.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_navigateToLinkOrderLinesWizardDialogCommand is not null)
            {
                _navigateToLinkOrderLinesWizardDialogCommand.RaiseCanExecuteChanged();
            }
            if (_unlinkOrderLinesCommand is not null)
            {
                _unlinkOrderLinesCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Copied onto the supply entity when the link wizard opens, so it must be set before the
        /// command runs, or null is sent.
        /// </summary>
        public DateTime? ReadingDate
        {
            get { return _readingDate; }
            set { Set(() => ReadingDate, ref _readingDate, value); }
        }

        /// <summary>
        /// Passed to the wizard as its OnSave callback.
        /// </summary>
        public Action<bool> OnSupplySaveAction;

        #region Bind LinkOrderLinesWizardDialog

        private RelayCommand _navigateToLinkOrderLinesWizardDialogCommand;
        private DateTime? _readingDate;
        public RelayCommand NavigateToLinkOrderLinesWizardDialogCommand
        {
            get
            {
                return _navigateToLinkOrderLinesWizardDialogCommand
                    ?? (_navigateToLinkOrderLinesWizardDialogCommand = new RelayCommand(NavigateToLinkOrderLinesWizardDialog, CanNavigateToLinkOrderLinesWizardDialog));
            }
        }

        private bool CanNavigateToLinkOrderLinesWizardDialog()
        {
            // A Supply of null or 0 disables linking; for example, a Supply of 5 enables it when a
            // row is selected.
            return SelectedItem != null && SelectedItem.Supply != null && SelectedItem.Supply > 0;
        }

        private void NavigateToLinkOrderLinesWizardDialog()
        {
            // Needs at least one supply detail on the selected row; only the first one is sent to
            // the wizard.
            if (SelectedItem != null && _request != null && SelectedItem.LubeOilGradeSupplyDetails != null && SelectedItem.LubeOilGradeSupplyDetails.Any())
            {
                var supplyEntity = new LubeOilGradeConsumptionRobDetail();
                // The first detail's Entity is changed in place, so the LosId, ReadingDate and
                // source type stamped below stay on that row's entity after the wizard closes.
                supplyEntity = SelectedItem.LubeOilGradeSupplyDetails.FirstOrDefault().Entity;
                supplyEntity.LosId = _request.LosId;
                supplyEntity.ReadingDate = ReadingDate;
                supplyEntity.MlaIdSourceType = LubeOilConsumptionSourceType.Supply.GetKeyValue();
                
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLinkOrderLinesWizardDialogView(NavigationContext, new LubeOilNavigationParameter()
                {
                    LorId = supplyEntity.LorId,
                    OnSave = OnSupplySaveAction,
                    VesselId = _request.VesselId,
                    SupplyEntity = supplyEntity,
                    UpdateValueOnSave = OnLinkOrderLineSave,
                    UpdateLordIdOnSave = UpdateLordIdOnSave
                });
            }
        }

        /// <summary>
        /// The wizard calls this after saving; a blank lorId is ignored, and otherwise the ID is
        /// written to both the first supply detail and the row of whatever is selected at that
        /// moment.
        /// </summary>
        private void UpdateLordIdOnSave(string lorId)
        {
            if (!string.IsNullOrWhiteSpace(lorId))
            {
                SelectedItem.LubeOilGradeSupplyDetails.FirstOrDefault().LorId = lorId;
                SelectedItem.LorId = lorId;
            }
        }

        /// <summary>
        /// A null count becomes 0. For example, a null result sets OrderLinesCount to 0, which then
        /// disables the unlink command.
        /// </summary>
        private void OnLinkOrderLineSave(int? orderLineCount)
        {
            SelectedItem.OrderLinesCount = orderLineCount ?? 0;
            RaiseCommandChanges();
        }
        #endregion

        #region Bind UnlinkOrderLines

        private RelayCommand _unlinkOrderLinesCommand;
        public RelayCommand UnlinkOrderLinesCommand
        {
            get
            {
                return _unlinkOrderLinesCommand
                    ?? (_unlinkOrderLinesCommand = new RelayCommand(UnlinkOrderLines, CanUnlinkOrderLines));
            }
        }

        private bool CanUnlinkOrderLines()
        {
            // Unlinking is offered only when the selected row has at least one linked order line.
            return SelectedItem != null && SelectedItem.OrderLinesCount > 0;
        }

        private void UnlinkOrderLines()
        {
            if (SelectedItem != null && _request != null)
            {
                // Reuses the link wizard with UnlinkOrderLines set, passing the row's LorId and
                // GrdId instead of a supply entity; only the order-line count callback is wired.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLinkOrderLinesWizardDialogView(NavigationContext, new LubeOilNavigationParameter()
                {
                    LorId = SelectedItem.LorId,
                    GrdId = SelectedItem.GrdId,
                    VesselId = _request.VesselId,
                    UnlinkOrderLines = true,
                    UpdateValueOnSave = OnLinkOrderLineSave
                });
            }
        }
        #endregion

        /// <summary>
        /// Clearing the command fields means a later read of either command property builds a new
        /// RelayCommand.
        /// </summary>
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            
            _navigateToLinkOrderLinesWizardDialogCommand = null;
            _unlinkOrderLinesCommand = null;
            OnSupplySaveAction = null;
            base.Cleanup();
        }
    }
}

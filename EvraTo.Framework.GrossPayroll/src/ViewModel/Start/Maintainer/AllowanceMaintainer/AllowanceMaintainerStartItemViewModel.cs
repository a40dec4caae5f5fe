/*
 * Detail pane for the allowance template selected in the maintainer's side list. Refresh runs the
 * base refresh and then loads two things concurrently: the template's detail rows into a
 * PayAllowanceTemplateDetailCollection, and the vessels mapped to the template. Two commands
 * switch between those grids. Add and Edit navigate to a separate add/edit view, and Edit needs a
 * selected header id. Save and Cancel are enabled only while the navigation context is dirty. The
 * detail collection receives RaiseCommandChanges as a callback so those two commands are
 * re-queried as rows change, and a successful save or a cancel both reload through Refresh.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer
{
    public class AllowanceMaintainerStartItemViewModel : DetailViewModel<PayAllowanceTemplateHeaderViewModel>
    {
        #region Variables
        /// <summary>
        /// Built on first access by the AllowanceMaintainerConfigMenuActions getter; it holds the
        /// Add and Edit entries.
        /// </summary>
        private MenuItem _allowanceMaintainerConfigMenuActions = null;
        private PayAllowanceTemplateHeaderViewModel _payAllowanceHeader = null;
        private PayAllowanceTemplateDetailCollection _allowanceTemplateDetails = null;
        private bool _isAllowanceDetailsViewVisible;
        private List<Lookup> _mappedVesselsList = null;
        private RelayCommand _addCommand = null;
        private RelayCommand _editCommand = null;
        private RelayCommand _saveCommand = null;
        private RelayCommand _cancelCommand = null;
        private RelayCommand _showAllowanceDetailsCommand = null;
        private RelayCommand _showVesselViewCommand = null;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the command to show the show menus at the start of this view.
        /// </summary>
        public MenuItem AllowanceMaintainerConfigMenuActions
        {
            get
            {
                // Cleanup also reads this getter, so a menu that was never shown is created at
                // that point and then cleaned.
                return _allowanceMaintainerConfigMenuActions ?? (_allowanceMaintainerConfigMenuActions = CreateAllowanceMaitainerGroupMenu());
            }
        }

        /// <summary>
        /// Gets or sets the allowance template header
        /// </summary>
        public PayAllowanceTemplateHeaderViewModel PayAllowanceHeader
        {
            get { return _payAllowanceHeader; }
            set { Set(() => PayAllowanceHeader, ref _payAllowanceHeader, value); }
        }

        /// <summary>
        /// Gets or sets the allowance payroll details
        /// </summary>
        public PayAllowanceTemplateDetailCollection AllowanceTemplateDetails
        {
            get { return _allowanceTemplateDetails; }
            set
            {
                Set(() => AllowanceTemplateDetails, ref _allowanceTemplateDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the allowance details view is visible
        /// </summary>
        public bool IsAllowanceDetailsViewVisible
        {
            get { return _isAllowanceDetailsViewVisible; }
            set
            {
                Set(() => IsAllowanceDetailsViewVisible, ref _isAllowanceDetailsViewVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel names
        /// </summary>
        public List<Lookup> MappedVesselsList
        {
            get { return _mappedVesselsList; }
            set
            {
                Set(() => MappedVesselsList, ref _mappedVesselsList, value);
            }
        }

        /// <summary>
        /// Gets the command to add an allowance template.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                // Each command is created on first request. RaiseCommandChanges checks the backing
                // fields, so a command that has not been requested yet is simply skipped.
                return _addCommand ?? (_addCommand = new RelayCommand(this.AddAllowanceTemplate, this.CanAddAllowanceTemplate));
            }
        }

        /// <summary>
        /// Gets the command to edit the selected allowance template.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(this.EditAllowanceTemplate, this.CanEditAllowanceTemplate));
            }
        }

        /// <summary>
        /// Gets the command to Save allowance template details to database.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.SaveAllowanceDetail, this.CanSaveAllowanceDetail));
            }
        }

        /// <summary>
        /// Gets the command to Cancel all edits and revert back to the last entries saved in the database.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(this.CancelSave, this.CanCancelSave));
            }
        }

        /// <summary>
        /// Gets the command to show allowance Details Grid DataView in the allowance template window.
        /// </summary>
        public RelayCommand ShowAllowanceDetailsCommand
        {
            get
            {
                return _showAllowanceDetailsCommand ?? (_showAllowanceDetailsCommand = new RelayCommand(this.ShowAllowanceDetailsGridView));
            }
        }

        /// <summary>
        /// Gets the command to show vessel names Grid DataView in the allowance template window.
        /// </summary>
        public RelayCommand ShowVesselViewCommand
        {
            get
            {
                return _showVesselViewCommand ?? (_showVesselViewCommand = new RelayCommand(this.ShowVesselsGridView));
            }
        }

        #endregion

        #region Constructor
        public AllowanceMaintainerStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
          
        }

        /// <summary>
        /// Used with a design-time context. It initialises only in design mode, which gives the
        /// designer an empty vessel list.
        /// </summary>
        public AllowanceMaintainerStartItemViewModel() : base(NavigationContext.DesignContext())
        {
          

            if (IsInDesignMode)
            {
                Initialise();
            }
        }
        #endregion

        /// <summary>
        /// Creates the add and edit menu of this view.
        /// </summary>
        private MenuItem CreateAllowanceMaitainerGroupMenu()
        {
            MenuItem result = new MenuItem();

            MenuItem addMenu = new MenuItem(EnumsHelper.GetDescription(AllowanceMaintainerFuntions.Add), EnumsHelper.GetDescription(AllowanceMaintainerFuntions.Add), "PlusGeometry", this.AddCommand)
            {
                DisplaySize = DisplaySize.Large
            };
            result.Items.Add(addMenu);

            MenuItem editMenu = new MenuItem(EnumsHelper.GetDescription(AllowanceMaintainerFuntions.Edit), EnumsHelper.GetDescription(AllowanceMaintainerFuntions.Edit), "EditGeometry", this.EditCommand)
            {
                DisplaySize = DisplaySize.Large
            };
            result.Items.Add(editMenu);

            return result;
        }

        private bool CanAddAllowanceTemplate()
        {
            return true;
        }

        private void AddAllowanceTemplate()
        {
            // A null id opens the add/edit view for a new template rather than an existing one.
            VMService.ModuleNavigationService.GrossPayroll.NavigatetoAddEditAllowanceTemplate(NavigationContext, null);
        }

        private bool CanEditAllowanceTemplate()
        {
            return true;
        }

        private void EditAllowanceTemplate()
        {
            // Edit needs a NavParameter with a non-blank header id. Otherwise an error alert is
            // shown and no navigation happens, even though CanEditAllowanceTemplate always allows
            // the command.
            if (NavParameter != null && !string.IsNullOrWhiteSpace(NavParameter.AllowanceHeaderId))
            {
                VMService.ModuleNavigationService.GrossPayroll.NavigatetoAddEditAllowanceTemplate(NavigationContext, NavParameter.AllowanceHeaderId);
            } 
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select an allowance template for edit.");
            }
        }
        /// <summary>
        /// Save and Cancel share this rule: both are enabled only while the context is dirty.
        /// RaiseCommandChanges makes the UI re-check it after edits.
        /// </summary>
        private bool CanSaveAllowanceDetail()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void SaveAllowanceDetail()
        {           
           // ExecuteSave is started without being awaited. The returned task is held only in a
           // local, so the command returns immediately.
           Task t = ExecuteSave();
        }

        private bool CanCancelSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void CancelSave()
        {
           // Cancelling discards unsaved edits by reloading the same template from the service.
           Refresh(NavParameter);
        }

       /// <summary>
       /// Any existing detail collection is cleaned before it is replaced. The new collection
       /// receives the header id, the AllRanks flag, the command-refresh callback and the context.
       /// </summary>
       private async Task GetPayAllowanceTemplateDetails()
        {
            if (AllowanceTemplateDetails != null)
            {
                AllowanceTemplateDetails.Cleanup();
            }

            // Reuses the current token instead of creating one, so this load and the concurrent
            // vessel load share a token.
            var token = GetCurrentCancellationToken();

            if (NavParameter != null)
            {
                try
                {
                    AddIsBusy();
                    // The collection is assigned before its items load, so the view binds to it
                    // and the rows appear when RefreshItems finishes.
                    AllowanceTemplateDetails = new PayAllowanceTemplateDetailCollection(NavParameter.AllowanceHeaderId, NavParameter.AllRanks, this.RaiseCommandChanges, NavigationContext);
                    await AllowanceTemplateDetails.RefreshItems(token);

 
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetPayAllowanceVesselDetails()
        {
            if (MappedVesselsList != null && MappedVesselsList.Any())
            {
                // The existing list is replaced with an empty one first, so if the service returns
                // nothing the view shows no vessels rather than the previous template's.
                MappedVesselsList = new List<Lookup>();
            }

            // The vessels are fetched only when a non-blank header id is selected. With no
            // selection, the list stays empty or null as left above.
            if (NavParameter != null && !string.IsNullOrWhiteSpace(NavParameter.AllowanceHeaderId))
            {
                AddIsBusy();

                try
                {
                    var vesselList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetVesselNamesByAllowanceId(NavParameter.AllowanceHeaderId, GetCurrentCancellationToken());
                    // A null or empty service result leaves the list empty rather than assigning
                    // the returned value.
                    if (vesselList != null && vesselList.Any())
                    {
                        MappedVesselsList = vesselList;
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// The edited rows are collected first. Both validations then run, and the save proceeds
        /// only if both pass; on failure nothing is sent and the edits stay in place.
        /// </summary>
        private async Task ExecuteSave()
        {
            var allowanceDetail = AllowanceTemplateDetails.GetEditedListForFinalSave();

            var isValidDetails = AllowanceTemplateDetails.IsAllDetailsValid();
            // Both results are computed before they are combined, so Validate runs even when the
            // detail rows fail. Each part can then show its own errors.
            var isValidAdditionalPersonalDetails = Validate();

            if (isValidDetails && isValidAdditionalPersonalDetails)
            {
                ReleaseCurrentCancelationToken();
                // The save uses a freshly created token, unlike the loads, which reuse the current
                // one.
                var token = CreateCurrentCancelationToken();
                bool result = false;

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePayAllowanceTemplateDetails(allowanceDetail, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // result stays false if the service reports failure or the call is cancelled. In
                // that case there is no success alert, no reload, and the edits are kept.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Allowance Template Details saved successfully.");
                    Refresh(NavParameter);
                }
            }

        }

        /// <summary>
        /// Only commands that already exist are re-queried, because the fields are null until their
        /// getters run.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The details grid and the vessels grid share this one flag: true shows the details grid
        /// and false shows the vessels grid.
        /// </summary>
        private void ShowAllowanceDetailsGridView()
        {
            IsAllowanceDetailsViewVisible = true;
        }

        private void ShowVesselsGridView()
        {
            IsAllowanceDetailsViewVisible = false;
        }

        public override void Initialise()
        {
            MappedVesselsList = new List<Lookup>();
        }

        /// <summary>
        /// The base refresh runs first. Then, if a template is selected, the details grid is shown
        /// and both loads start together. Task.WhenAll completes only after both finish; each load
        /// handles its own busy state and cancellation.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            base.Refresh(parameter);

            if (NavParameter != null)
            {
                IsAllowanceDetailsViewVisible = true;
                await Task.WhenAll(GetPayAllowanceTemplateDetails(), GetPayAllowanceVesselDetails());                
            }
        }

        /// <summary>
        /// The command fields are nulled so the getters would build new commands. The vessel list,
        /// menu, header and detail references are released before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            this._addCommand = null;
            this._editCommand = null;
            this._saveCommand = null;
            this._cancelCommand = null;
            this._showAllowanceDetailsCommand = null;
            this._showVesselViewCommand = null;

            if (MappedVesselsList != null)
            {
                MappedVesselsList.Clear();
                MappedVesselsList = null;
            }

            if (AllowanceMaintainerConfigMenuActions != null)
            {
                AllowanceMaintainerConfigMenuActions.Cleanup();
            }

            if (PayAllowanceHeader != null)
            {
                PayAllowanceHeader = null;
            }
            if (AllowanceTemplateDetails != null)
            {
                AllowanceTemplateDetails = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Drives an accept-or-reject screen for a guarantee claim on one defect work order. RefreshAsync
 * reads the work-order id and the accept flag from a navigation dictionary and loads the defect
 * header first. It then loads the component header and the claim data in parallel, and hands a
 * child GuaranteeClaimApprovalViewModel the id and mode. Saving is done by the child. This view
 * model validates through it, listens for its SaveExecuted event to broadcast a refresh message
 * and close, and re-evaluates its command on every child property change. Cleanup unhooks those
 * handlers before releasing the children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class GuaranteeClaimApprovalDetailViewModel : BaseNavigationViewModel
    {
        #region "Global Variables"
        /// <summary>
        /// Set only from the defect header's PtrId in GetDefectDetails and read by
        /// GetComponenDetail, so the header load has to finish before the component load starts.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Taken from the navigation parameter. It keys the claim-data fetch and is copied onto the
        /// child as DwoId.
        /// </summary>
        private string _defectWorkOrderId;
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Selects accept mode (true) or reject mode (false). It decides the button label and
        /// window title, and is passed to the child as IsGuaranteeAccepted.
        /// </summary>
        private bool _isGuaranteeClaimAccept;
        public bool IsGuaranteeClaimAccept
        {
            get { return _isGuaranteeClaimAccept; }
            set { Set(() => IsGuaranteeClaimAccept, ref _isGuaranteeClaimAccept, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private DefectDetailViewModel _defectHeaderDetail;
        public DefectDetailViewModel DefectHeaderDetail
        {
            get { return _defectHeaderDetail; }
            set
            {
                Set(() => DefectHeaderDetail, ref _defectHeaderDetail, value);
            }
        }

        private string _saveButtonLabel;
        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            set { Set(() => SaveButtonLabel, ref _saveButtonLabel, value); }
        }

        private string _shipStaffRank;
        public string ShipStaffRank
        {
            get { return _shipStaffRank; }
            set { Set(() => ShipStaffRank, ref _shipStaffRank, value); }
        }

        private GuaranteeClaimApprovalViewModel _guaranteeClaimApproval;
        public GuaranteeClaimApprovalViewModel GuaranteeClaimApproval
        {
            get { return _guaranteeClaimApproval; }
            set { Set(() => GuaranteeClaimApproval, ref _guaranteeClaimApproval, value); }
        }
        #endregion

        #region "Command Properties"

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first access with no CanExecute predicate, so it is always enabled.
            // Cleanup nulls the field, and a later access builds a fresh command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save)); }
        }

        #endregion

        #region "Constructor"
        /// <summary>
        /// The parameterless constructor fills sample data only in the designer; at runtime every
        /// property is loaded by RefreshAsync.
        /// </summary>
        public GuaranteeClaimApprovalDetailViewModel() : base("", "", null)
        {
            if (IsInDesignMode)
            {
                GuaranteeClaimApproval = new GuaranteeClaimApprovalViewModel(DesignNavigationContext.DesignContext());
                GuaranteeClaimApproval.Comment = "Test guarantee claim rejection comment...";
                ComponentDetails = new ComponentSearchResponseViewModel(new ComponentSearchResponse()
                {
                    ComponentName = "Main Engine Detail",
                    ComponentPosition = "Bridge",
                    MakerName = "Nantong COSCO KHI Ship Engineering Co.,Ltd"
                }, DesignNavigationContext.DesignContext());

                DefectHeaderDetail = new DefectDetailViewModel(DesignNavigationContext.DesignContext())
                {
                    DueDate = DateTime.Now.Date,
                    DefectDescription = "Test defect description",
                    YardGuaranteeNumber = "AB123456",
                    HeaderDetail = new DefectHeaderDetail()
                    {
                        DefectName = "Main Engine Overhaul",
                        DefectNumber = "O/2018/001",
                        SiteType = "Layover",
                        StaffType = "Shore Staff",
                        Priority = "Must Be Done"
                    }
                };


                // Nothing has set the field yet at this point, so it is false and the designer
                // shows the "Reject Claim" label.
                if (_isGuaranteeClaimAccept)
                {
                    SaveButtonLabel = "Accept Claim"; ;
                }
                else
                {
                    SaveButtonLabel = "Reject Claim"; ;
                }

                ShipStaffRank = "Chief Engineer";
            }
        }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Expects a Dictionary with the keys "DefectWorkOrderId" and "IsGuaranteeClaimAccept". A
        /// missing key throws, and a non-bool accept value fails the cast. Any other parameter type
        /// keeps the previous id and mode.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var parameterValue = parameter as Dictionary<string, object>;
            if (parameterValue != null)
            {
                _defectWorkOrderId = (parameterValue["DefectWorkOrderId"] as string);
                IsGuaranteeClaimAccept = (bool)(parameterValue["IsGuaranteeClaimAccept"]);
            }


            if (_isGuaranteeClaimAccept)
            {
                SaveButtonLabel = "Accept Claim";
                Title = "Accept Claim";
            }
            else
            {
                SaveButtonLabel = "Reject Claim";
                Title = "Reject Claim";
            }

            // A fresh token is created after releasing the previous one, and all three loads of
            // this refresh share it.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The defect header is awaited alone because it supplies _componentId and the DueDate
            // that the next two loads read. Those two loads are independent of each other, so they
            // run together.
            await GetDefectDetails(token);
            await Task.WhenAll(GetComponenDetail(token), GetGuaranteeClaimApprovalDetail(token));

            // When GetGuaranteeClaimApprovalDetail returns normally it has assigned a child in
            // both its branches, with or without server data.
            if (GuaranteeClaimApproval != null)
            {
                // Register GuaranteeClaimApproval Events
                GuaranteeClaimApproval.PropertyChanged += GuaranteeClaimApproval_PropertyChanged;
                GuaranteeClaimApproval.SaveExecuted += GuaranteeClaimApproval_SaveExecuted;
                GuaranteeClaimApproval.DwoId = _defectWorkOrderId;
                GuaranteeClaimApproval.IsGuaranteeAccepted = _isGuaranteeClaimAccept;
                GuaranteeClaimApproval.SetStartMarkDirty();

                // Validation rules are only created in reject mode, so in accept mode Save's
                // Validate call has no rules to check.
                if (!GuaranteeClaimApproval.IsGuaranteeAccepted)
                {
                    GuaranteeClaimApproval.CreateValidation();
                }
            }
        }

        /// <summary>
        /// Called whenever a child property changes, so the Save button's enabled state is
        /// re-queried.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while any load or save still holds the busy count.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }


        #endregion

        #region "Properties For Web API Calls"

        /// <summary>
        /// A cancelled fetch is swallowed and leaves defectDetails null, so nothing is updated.
        /// RemoveIsBusy in finally keeps the busy count balanced even when the call throws.
        /// </summary>
        private async Task GetDefectDetails(CancellationToken token)
        {
            DefectDetail defectDetails = null;

            AddIsBusy();
            try
            {
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (defectDetails != null && defectDetails.HeaderDetail != null)
            {
                DefectHeaderDetail = new DefectDetailViewModel(defectDetails, NavigationContext);

                // A blank PtrId leaves _componentId as it was, and with no earlier value the
                // component fetch is then skipped.
                if (!string.IsNullOrWhiteSpace(defectDetails.HeaderDetail.PtrId))
                {
                    _componentId = defectDetails.HeaderDetail.PtrId;
                }

                if (defectDetails.StaffDetail != null && defectDetails.StaffDetail.Any())
                {
                    // Only the first staff entry's rank is shown, even when several are returned.
                    ShipStaffRank = defectDetails.StaffDetail.FirstOrDefault().ShipStaffRank;
                }
            }
        }

        /// <summary>
        /// With no component id no request is made, and ComponentDetails keeps its current value.
        /// </summary>
        private async Task GetComponenDetail(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        #endregion

        #region "Commands"

        /// <summary>
        /// Only a passing validation starts the save. The task is not awaited, and the outcome
        /// comes back through the child's SaveExecuted event.
        /// </summary>
        private void Save()
        {
            if (GuaranteeClaimApproval.Validate())
            {
                var t = GuaranteeClaimApprovalStatus();
            }
        }

        /// <summary>
        /// The busy flag stays raised while the child saves, which also blocks CanClose during the
        /// save.
        /// </summary>
        private async Task GuaranteeClaimApprovalStatus()
        {
            AddIsBusy();
            await GuaranteeClaimApproval.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// The response's due date is overwritten with the header's DueDate, which is why the
        /// header load must run first. A null response, from a cancel or a blank id, still yields
        /// an empty child so the form can be filled in.
        /// </summary>
        private async Task GetGuaranteeClaimApprovalDetail(CancellationToken token)
        {
            GuaranteeClaimApproval response = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetGuaranteeClaimApprovalData(_defectWorkOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (DefectHeaderDetail != null)
                {
                    response.DueDate = DefectHeaderDetail.DueDate;
                }

                GuaranteeClaimApproval = new GuaranteeClaimApprovalViewModel(response, NavigationContext, false);
            }
            else
            {
                GuaranteeClaimApproval = new GuaranteeClaimApprovalViewModel(NavigationContext, false);
            }
        }

        #endregion

        #region "Event Funciton"

        /// <summary>
        /// Only a true result broadcasts on the "GuaranteeClaimApproval" token, so listeners can
        /// reload their approval list, and then closes the screen. A false result leaves the screen
        /// open.
        /// </summary>
        private void GuaranteeClaimApproval_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Send message for approval list refresh
            if (eventArgs != null && eventArgs.Data)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "GuaranteeClaimApproval");

                RemoveIsBusy();
                CloseAfterSave();
            }
        }

        private void GuaranteeClaimApproval_PropertyChanged(object sender, PropertyChangedEventArgs evtArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// The child's handlers are removed before its cleanup, so the child no longer refers back
        /// to this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (DefectHeaderDetail != null)
            {
                DefectHeaderDetail.Cleanup();
                DefectHeaderDetail = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (GuaranteeClaimApproval != null)
            {
                GuaranteeClaimApproval.PropertyChanged -= GuaranteeClaimApproval_PropertyChanged;
                GuaranteeClaimApproval.SaveExecuted -= GuaranteeClaimApproval_SaveExecuted;
                GuaranteeClaimApproval.Cleanup();
                GuaranteeClaimApproval = null;
            }

            base.Cleanup();
        }
    }
}

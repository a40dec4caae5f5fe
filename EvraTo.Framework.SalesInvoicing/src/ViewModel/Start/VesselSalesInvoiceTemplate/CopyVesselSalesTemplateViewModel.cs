/*
 * Drives a dialog that copies an existing vessel sales template under a new name. Refresh reads an
 * optional "ParentRefresh" callback and "Selected" template from a parameter dictionary, keeps the
 * source template's ID and name, and registers a rule that the new name must not be blank. Changes
 * to either name property mark the view dirty and re-evaluate the save command, which is enabled
 * only while the navigation context is dirty. Saving sends the source ID and new name to the
 * service and, on a successful reply with a non-blank message, shows it, clears dirty state, calls
 * the parent callback and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate
{
    public class CopyVesselSalesTemplateViewModel : BaseNavigationViewModel
    {

        public CopyVesselSalesTemplateViewModel() : base("Copy Vessel Sales Template", "Copy Vessel Sales Template")
        {

        }
        
        #region Fields

        /// <summary>
        /// Name entered for the copy; sent as NewTemplateName and the only property with a
        /// validation rule.
        /// </summary>
        private string _copiedFromTemplateName;
        private Action refreshParent;
        private string _templateNameData;
        /// <summary>
        /// Set only when the selection has a VTD_ID; otherwise it stays null and is sent as such.
        /// </summary>
        private string _templateId;



        #endregion
        #region Properties
        public string CopiedFromTemplateName
        {
            get { return _copiedFromTemplateName; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // value neither marks dirty nor re-queries the command.
                if (Set(() => CopiedFromTemplateName, ref _copiedFromTemplateName, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public string TemplateNameData
        {
            get { return _templateNameData; }
            set
            {
                // Refresh assigns this property too, so loading a selection already marks the view
                // dirty and can enable saving before anything is typed.
                if (Set(() => TemplateNameData, ref _templateNameData, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(CopyVesselSalesTemplateData, CanVesselSalesTemplate)); }
        }

        #endregion

        #region Methods

        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                SalesInvoiceTemplateDataViewModel data = null;
                var parameterDictionary = parameter as Dictionary<string, object>;

                if (parameterDictionary.ContainsKey("ParentRefresh"))
                {
                    refreshParent = (Action)parameterDictionary["ParentRefresh"];
                }
                if (parameterDictionary.ContainsKey("Selected"))
                {

                    data = parameterDictionary["Selected"] as SalesInvoiceTemplateDataViewModel;
                }

                // A selection without a VTD_ID leaves both the name and the ID unset.
                if (data != null && data.VTD_ID != null)
                {
                    TemplateNameData = data.VtdTemplateName;
                    _templateId = data.VTD_ID;
                }
                // Rules are registered only when a parameter is passed.
                AddValidationRules();
            }

            RaiseCommandChanges();
            base.Refresh(parameter);
        }


        private bool CanVesselSalesTemplate()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void CopyVesselSalesTemplateData()
        {
            // Runs the registered rules; a blank CopiedFromTemplateName fails and nothing is sent.
            if (Validate())
            {
                EvraTo.DataServices.Shared.Contracts.UpdateResponse<string> result = null;

                ReleaseCurrentCancelationToken();
                var Canceltoken = CreateCurrentCancelationToken();

                AddIsBusy();
                var request = new CopyVesselSalesTemplate();
                request.ExistingTemplateId = _templateId;
                request.NewTemplateName = CopiedFromTemplateName;

                try
                {
                   
                    // On cancellation result stays null, and the null case shows no alert at all.
                    result = await VMService.DataService.AccountsServiceCoreAPI.CopySalesInvoiceTemplate(request, Canceltoken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success needs a non-null reply, OperationSuccess, and a non-blank Result, which
                // becomes the success message.
                if (result != null && result.OperationSuccess && !string.IsNullOrWhiteSpace(result.Result))
				{
					VMService.DialogService.AlertOnUI(MessageType.Success, result.Result);
					this.ClearIsDirty();

					if (refreshParent != null)
                    {
                        refreshParent();
                    }
                    Close();
				}
				else if (result != null)
                {
                    // Any other non-null reply, including a success flag with a blank Result, is
                    // shown as a failure with its Result text.
                    VMService.DialogService.AlertOnUI(MessageType.Failed, result.Result);
                }


            }
        }
        public override void RaiseCommandChanges()
        {

            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();


            base.RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
            // The rule returns the message for a null, empty or whitespace name and null when the
            // name is valid.
            ValidationRules.Add(nameof(CopiedFromTemplateName), () => { if (string.IsNullOrWhiteSpace(CopiedFromTemplateName)) return "Line Description is missing."; return null; });

        }
        /// <summary>
        /// Only drops the cached command; unlike the add/edit dialog, no dirty marker is cleared
        /// here.
        /// </summary>
        public override void Cleanup()
        {

            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

/*
 * A report input for choosing several crew members. It opens a dialog, handing over its callback,
 * the crew it holds now and the report id. It also runs a preload from context variables when it
 * is constructed. Both the dialog and the preload call SelectedCrewChanged with a dictionary keyed
 * "SelectedCrews" and "Result". That method copies the crew into MappedCrews, sets the display
 * Text and stores the result string as the parameter's value. The preload first sends the context
 * identifiers to the report maintainer service and goes on only if the reply is not blank.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.DtoClasses.ReportLightTypes;
    using EvraTo.Framework.Common.Model.ReportMaintainer;
    using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Contracts.Custom.Reporting;
    using EvraTo.DataServices.Shared.Contracts.Common;

    public partial class ReportCrewMultiSelect : ReportInput
    {
        /// <summary>
        /// The crew last chosen. The dialog copies these items into its own list, so its edits
        /// reach this collection only through the callback.
        /// </summary>
        private SpecialisedObservableCollection<ReportCrewControlResponseViewModel> _mappedCrews;
        private string _text;
        /// <summary>
        /// Kept for both the dialog and the preload's service call.
        /// </summary>
        private string _reportId;
        private RelayCommand _openMultiSelectDialogCommand;
        private RelayCommand _clearSelectedItemsCommand;

        public ReportCrewMultiSelect(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter, string reportId)
            : base(entity, context, raiseCommandChange, setDependentParameter, string.Empty)
        {
            // Must exist before SetContextVariableValue runs, because the preload's callback
            // clears and refills it.
            this.MappedCrews = new SpecialisedObservableCollection<ReportCrewControlResponseViewModel>();
            this._reportId = reportId;
            this.SetContextVariableValue();
        }

        public RelayCommand OpenMultiSelectDialogCommand
        {
            get { return this._openMultiSelectDialogCommand ?? (this._openMultiSelectDialogCommand = new RelayCommand(this.OpenMultiSelectDialog)); }
        }

        public RelayCommand ClearSelectedItemsCommand
        {
            // The clear command is enabled only while at least one crew member is held.
            get { return this._clearSelectedItemsCommand ?? (this._clearSelectedItemsCommand = new RelayCommand(this.ClearSelectedItems, this.CanClearSelectedItems)); }
        }
        

        private void OpenMultiSelectDialog()
        {
            // SelectedCrewChanged is the callback the dialog invokes on save. MappedCrews seeds
            // the dialog's mapped list.
            this.VMService.ModuleNavigationService.Common.NavigateReportCrewMultiSelectDialog(this.NavigationContext, this.SelectedCrewChanged, this.MappedCrews, this._reportId);
        }

        /// <summary>
        /// Clears the chosen crew and the parameter's value.
        /// </summary>
        private void ClearSelectedItems()
        {
            this.Text = "";
            this.MappedCrews.Clear();
            // An empty list becomes the parameter's value, not the string form that
            // SelectedCrewChanged stores.
            this.SetValues(new List<object>());
        }

        private bool CanClearSelectedItems()
        {
            return this.MappedCrews != null && this.MappedCrews.Any();
        }

        private void SelectedCrewChanged(object selectedValues)
        {
            // Both the dialog and SaveCrewIds build this dictionary with "SelectedCrews" holding
            // the crew and "Result" holding the service's reply.
            Dictionary<string, object> selectedValue = selectedValues as Dictionary<string, object>;
            SpecialisedObservableCollection<ReportCrewControlResponseViewModel> mappedCrews = selectedValue["SelectedCrews"] as SpecialisedObservableCollection<ReportCrewControlResponseViewModel>;
            string result = selectedValue["Result"] as string;
            // Text is only a marker, not a list of names. A non-blank result shows "Multi Select";
            // a blank one shows "", even though the crew are still copied below.
            this.Text = !string.IsNullOrWhiteSpace(result) ? "Multi Select" : "";
            this.MappedCrews.Clear();
            this.MappedCrews.AddRange(mappedCrews);
            // The service's reply string, not the crew ids, is what the report parameter receives.
            this.SetValues(result);
        }

        public override void SetContextVariableValue()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                // The task is started and not awaited, so the constructor returns before the
                // service replies and MappedCrews and Text are filled in later.
                var crewResult = this.SaveCrewIds();
            }
        }

        private async Task SaveCrewIds()
        {
            var _mappedCrewList = new CrewMappingCollectionViewModel(this.NavigationContext);

            // The busy marker is paired with RemoveIsBusy in finally, so it is released whether
            // the call returns, is cancelled or throws.
            this.AddIsBusy();
            var cancelToken = this.CreateCurrentCancelationToken();
            // Each context variable's Identifier is sent as a crew id for this report.
            List<string> ids = this.ContextVariableValue.Select(x => x.Identifier).ToList();
            string result = "";
            try
            {
                result = await this.VMService.DataService.ReportMaintainerService.SaveMultiSelectParameters(new SaveMultiSelectParametersRequest()
                {
                    ParameterIds = ids,
                    RptId = this._reportId,
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignore error            
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled call or a blank reply leaves the input unchanged.
            if (!string.IsNullOrWhiteSpace(result))
            {
                foreach (Lookup item in this.ContextVariableValue)
                {
                    // Each lookup becomes a crew row: Identifier as CrewId, Description as
                    // ForeName, LongDescription as SurName.
                    _mappedCrewList.Add(new ReportCrewControlResponseViewModel(new ReportCrewControlResponse { CrewId = item.Identifier, ForeName = item.Description, SurName = item.LongDescription }, this.NavigationContext, false));
                }

                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("SelectedCrews", _mappedCrewList);
                param.Add("Result", result);
                // The same dictionary shape the dialog uses, so the preload takes the same path as
                // a user's save.
                this.SelectedCrewChanged(param);
            }
        }

        public SpecialisedObservableCollection<ReportCrewControlResponseViewModel> MappedCrews
        {
            get { return _mappedCrews; }
            set
            {
                _mappedCrews = value;
                RaisePropertyChanged(() => MappedCrews);
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }
    }
}

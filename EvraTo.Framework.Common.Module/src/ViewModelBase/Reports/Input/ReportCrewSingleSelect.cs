/*
 * A report input for choosing one crew member. It opens a dialog with its callback and the crew
 * view model it last received. The dialog, or the context-variable preload in the constructor,
 * calls SelectedCrewChanged with a dictionary keyed "CrewId", "CrewName" and "SelectedItem". That
 * method sets the parameter's value to the crew id, shows the name in Text and remembers the item
 * for the next time the dialog opens.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    using System.Collections.Generic;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.DtoClasses.ReportLightTypes;
    using EvraTo.Framework.Common.Services;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using System;
    using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;

    public partial class ReportCrewSingleSelect : ReportInput
    {
        private string _text;
        /// <summary>
        /// Passed back to the dialog as its starting selection. It is null after a preload.
        /// </summary>
        private ReportCrewControlResponseViewModel _selectedCrew;
        private RelayCommand _openCrewSelectDialogCommand;

        public ReportCrewSingleSelect(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, string.Empty)
        {
            this.SetContextVariableValue();
        }

        public RelayCommand OpenCrewSelectDialogCommand
        {
            get { return this._openCrewSelectDialogCommand ?? (this._openCrewSelectDialogCommand = new RelayCommand(this.OpenCrewDialog)); }
        }

        private void OpenCrewDialog()
        {
            this.VMService.ModuleNavigationService.Common.NavigateReportCrewSingleSelectDialog(this.NavigationContext, this.SelectedCrewChanged, this._selectedCrew);
        }

        private void SelectedCrewChanged(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> selectedValue = parameter as Dictionary<string, object>;
                // A null crew id gives the parameter an empty value.
                this.SetValues(selectedValue["CrewId"] != null ? selectedValue["CrewId"].ToString() : string.Empty);
                // When the crew id is null, Text is set to empty and CrewName is not read.
                this.Text = selectedValue["CrewId"] != null ? selectedValue["CrewName"].ToString() : string.Empty;
                this._selectedCrew = selectedValue["SelectedItem"] as ReportCrewControlResponseViewModel;
            }
        }

        public override void SetContextVariableValue()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                // Only the first context variable is used, since this input holds one crew member.
                Lookup selectedItem = this.ContextVariableValue.FirstOrDefault();
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("CrewId", selectedItem.Identifier);
                // The display name joins the two lookup fields with a space: "First" and "Last"
                // become "First Last".
                param.Add("CrewName", selectedItem.Description + " " + selectedItem.LongDescription);
                // No view model exists for a preloaded crew, so the dialog opens with nothing
                // preselected.
                param.Add("SelectedItem", null);
                this.SelectedCrewChanged(param);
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

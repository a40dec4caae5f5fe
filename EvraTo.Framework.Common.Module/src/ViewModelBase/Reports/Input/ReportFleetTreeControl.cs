/*
 * A report input that picks a fleet tree node. It opens the fleet tree dialog with its callback,
 * the parameter's JsonParameters and the item it last chose. The dialog calls back with a
 * VesselFilterItem or null. SelectedItemChanged then sets Text and the custom-type value,
 * remembers the item, and passes the node's fleet type to the setFleetType callback from the
 * constructor. A preload from context variables, run in the constructor, sets only Text and the
 * value.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    using System;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.DtoClasses.ReportLightTypes;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Services;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;

    public partial class ReportFleetTreeControl : ReportInput
    {
        /// <summary>
        /// Called on every callback from the dialog, with null when the selection is cleared.
        /// </summary>
        private Action<string> SetFleetType;
        private string _text;
        /// <summary>
        /// Handed back to the dialog as its previous selection.
        /// </summary>
        private VesselFilterItem _selectedItem;
        private RelayCommand _openFleetDialogCommand;

        /// <summary>
        /// The fleet type of the chosen node is handed back through setFleetType.
        /// </summary>
        public ReportFleetTreeControl(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter, Action<string> setFleetType)
            : base(entity, context, raiseCommandChange, setDependentParameter, string.Empty)
        {
            this.SetFleetType = setFleetType;
            this.SetContextVariableValue();
        }

        public RelayCommand OpenFleetDialogCommand
        {
            get { return this._openFleetDialogCommand ?? (this._openFleetDialogCommand = new RelayCommand(this.OpenFleetDialog)); }
        }

        private void OpenFleetDialog()
        {
            // JsonParameters lists the top-level menu item types the dialog's tree offers.
            this.VMService.ModuleNavigationService.Common.ReportFleetTreeDialogNavigate(this.NavigationContext, this.SelectedItemChanged, this.Entity.JsonParameters, this._selectedItem);
        }

        private void SelectedItemChanged(object selectedItem)
        {
            if (selectedItem != null)
            {
                VesselFilterItem vesselFilterItem = selectedItem as VesselFilterItem;
                // The node's display text is shown, and its entity and identifier become the
                // parameter's value.
                this.Text = vesselFilterItem.Entity.DisplayText;
                this.SetValuesForCustomDataType(vesselFilterItem.Entity, vesselFilterItem.Entity.Identifier);
                this._selectedItem = vesselFilterItem;
                // The fleet type is the one the input publishes for the node's menu item type.
                object fleetType;
                // This is read only after SetValuesForCustomDataType has run. If the key is
                // missing, fleetType stays null and setFleetType receives null.
                this.DependentParam.Values.TryGetValue("UserMenuItemType", out fleetType);
                this.SetFleetType(fleetType as string);
            }
            else
            {
                this.Text = string.Empty;
                // A cleared selection resets the value with a null entity and an empty identifier.
                this.SetValuesForCustomDataType(null, "");
                this._selectedItem = null;
                this.SetFleetType(null);
            }
        }

        public override void SetContextVariableValue()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                this.Text = this.ContextVariableValue.FirstOrDefault().Description;
                // The preload uses a blank UserMenuItem with the first lookup's identifier. It
                // leaves _selectedItem null and does not call SetFleetType.
                this.SetValuesForCustomDataType(new UserMenuItem(), this.ContextVariableValue.FirstOrDefault().Identifier);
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

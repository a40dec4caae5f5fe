/*
 * Presents a report parameter as a drop-down of values fetched from the report maintainer service,
 * loaded lazily on the first read of Items. In single-select mode a choice goes through
 * SelectedItem, which sets the report value and publishes the chosen row to dependent parameters.
 * In multi-select mode each row's selection callback gathers every selected value. A value left in
 * the navigation context, or one published by another parameter, preselects a matching row.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    public partial class ReportDropDown : ReportInput
    {
        private bool _loaded;
        private List<GeneralParameterValueResponseViewModel> _items;
        private GeneralParameterValueResponseViewModel _selectedItem;

        /// <summary>
        /// The values are loaded when the view first reads Items.
        /// </summary>
        public ReportDropDown(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, string.Empty)
        {
        }

        public List<GeneralParameterValueResponseViewModel> Items
        {
            get
            {
                // The first read starts an asynchronous load and returns null. The view gets the
                // rows once the load assigns Items and raises its change. _loaded is set before
                // the await, so reads made during the load do not start another one.
                if (_items == null && _loaded == false)
                {
                    LoadValues();
                }
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public bool IsMultiSelect
        {
            get
            {
                // Multi-select holds only when the value set mode's description is exactly "Multi
                // Value". A missing entity or mode means single-select.
                return Entity != null && Entity.ValueSetMode != null && Entity.ValueSetMode.Description == "Multi Value";
            }
        }

        private async void LoadValues()
        {
            try
            {
                _loaded = true;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<GeneralParameterValueResponse> lookups = await VMService.DataService.ReportMaintainerService.GetParameterDataSource(Entity.RrpId, token).ConfigureAwait(true);

                // A null reply leaves Items null with _loaded still set, so no later read retries.
                if (lookups != null)
                {
                    this.Items = lookups.Select(x => new GeneralParameterValueResponseViewModel(x, NavigationContext, ItemSelected)).ToList();
                }
            }
            catch (System.OperationCanceledException)
            {
                // A cancelled load clears the flag so that a later read of Items loads again.
                _loaded = false;
            }
            catch (Exception)
            {
                // A failed load clears the flag, so a later read of Items tries again.
                _loaded = false;
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reached after a successful or cancelled load; any other failure returns before it,
            // so context preselection runs against loaded rows.
            SetContextVariableValue();
        }

        private void OnSelectedItemChanged()
        {
            if (IsMultiSelect == false)
            {
                // A null selection stores an empty value list and clears the values published to
                // dependants.
                SetValuesForCustomDataType(SelectedItem?.Entity, SelectedItem?.ValueId);
            }
        }

        public override void SetContextVariableValue()
        {
            if (ContextVariableValue != null && ContextVariableValue.Any() && Items != null && Items.Any())
            {               
                // Only the first context value is matched, by ValueId against its Identifier. With
                // no match, the current selection stays.
                var  result  = Items.FirstOrDefault(x => x.ValueId == ContextVariableValue.FirstOrDefault().Identifier);
                if(result!=null)
                SelectedItem = result;
            }
        }

        private void ItemSelected(GeneralParameterValueResponse lookup)
        {
            // In single-select mode this callback does nothing, because the choice arrives through
            // SelectedItem.
            if (IsMultiSelect)
            {
                List<object> values = null;

                if (Items != null)
                {
                    // For example, with three rows where the first and third are selected, the
                    // value becomes those two ValueIds in row order. With none selected it becomes
                    // null.
                    values = Items.Where(x => x.IsSelected).Select(x => x.ValueId).OfType<object>().ToList();

                    if (values.Any() == false)
                    {
                        values = null;
                    }
                }
                SetValues(values);
            }
        }

        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "Identifier";
            }

            // Only a string stored under the key is used. The key defaults to Identifier, the key
            // SetDependentParamForBasicType publishes under.
            if (IsMultiSelect == false && parameter != null && parameter.Values != null && parameter.Values.Any(x => x.Key == key) && parameter.Values.FirstOrDefault(x => x.Key == key).Value is string value)
            {
                // A row matches on ValueId or Description. No match sets SelectedItem to null,
                // which clears this parameter's value.
                SelectedItem = Items?.Where(x => x.ValueId == value || x.Description == value).FirstOrDefault();
            }
        }

        public GeneralParameterValueResponseViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // OnSelectedItemChanged runs only when Set reports that the value changed.
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }
    }
}

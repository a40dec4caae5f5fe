/*
 * Builds the editable rows for a component's parameters, one ComponentParameterViewModel per
 * equipment parameter, numbered from 1 in list order. The constructor stores the inputs and then
 * builds the rows, so the stored values and dropdown values must be in place first. Each row gets
 * the same parameter-value list, dropdown values and view-mode flag. A change in any row is passed
 * to RaiseValuesChanged, which forwards it to whatever delegate the owner has put in
 * ValuesChanged. The owner's RaiseCommandChange delegate runs before the base command refresh, and
 * RefreshItems loads nothing, so the rows never change after construction.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// ParameterDetailsViewModel
    /// </summary>
    public class ParameterDetailsViewModel : BaseEditableCollection<ComponentParameterViewModel>
    {
        string _vesselId;
        string _vesselParticularId;
        string _componentId;
        List<ComponentParameter> _equipmentParameters;
        bool _isInViewMode;
        List<ParticularSpecificValue> _parameterValues;
        List<VesselAttributeDetail> _dropdownValues;
        /// <summary>
        /// ParameterValues
        /// </summary>
        public List<ParticularSpecificValue> ParameterValues
        {
            // Stored through Set, which in this MVVM pattern updates the field and raises a change
            // notification when the value differs.
            get { return _parameterValues; }
            set { Set(() => ParameterValues, ref _parameterValues, value); }
        }
        /// <summary>
        /// Public delegate the owner assigns; it is invoked from RaiseCommandChanges before the
        /// base refresh.
        /// </summary>
        public System.Action RaiseCommandChange;

        /// <summary>
        /// Public delegate the owner assigns; rows never call it directly but reach it through
        /// RaiseValuesChanged, so it can be assigned after construction and still be picked up.
        /// </summary>
        public System.Action ValuesChanged;

        public ParameterDetailsViewModel(INavigationContext context, string vesselId, string vesselParticularId,
            string componentId, List<ComponentParameter> equipmentParameters, List<ParticularSpecificValue> parameterValues, List<VesselAttributeDetail> dropDownValues, bool isInViewMode)
            : base(context)
        {
            _vesselId = vesselId;
            _vesselParticularId = vesselParticularId;
            _componentId = componentId;
            _equipmentParameters = equipmentParameters;
            _dropdownValues = dropDownValues;
            // Must be assigned before SetParametersDetails, because each row receives this
            // property's value; assigning it later would give the rows null.
            ParameterValues = parameterValues;
            _isInViewMode = isInViewMode;
            // Runs last so that every field it reads (_equipmentParameters, _dropdownValues,
            // _isInViewMode and ParameterValues) is already set.
            SetParametersDetails();
        }


        /// <summary>
        /// Design-time constructor: sample rows are added only under the designer; at run time this
        /// leaves the collection empty.
        /// </summary>
        public ParameterDetailsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Pre-increment makes the sample rows' RowIndex run 1, 2, …, 10 in the order
                // added.
                var index = 0;
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "1",
                    ParameterName = "A) Type (Description)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "Horizontal Shell & Tube heat exchanger (LO / Steam)",
                    IsMandatory = true,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "2",
                    ParameterName = "B) Design Pressure (oil side/steam side)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "Test pressure 0.74 / 1.77 MPa",
                    IsMandatory = true,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "3",
                    ParameterName = "C) Max. Working Pressure (oil side/steam side)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "0.30 / 0.45 MPa",
                    IsMandatory = false,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "4",
                    ParameterName = "D) Design Temperature (oil side/steam side) (deg.C)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "35°C / Sat. Steam",
                    IsMandatory = true,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "5",
                    ParameterName = "E) Inlet Temperature (oil side/steam side) (deg.C)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    ParameterValue = "40°C / Sat. Steam",
                    IsTextBox = true,
                    IsMandatory = false,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "6",
                    ParameterName = "F) Outlet Temperature (oil side/steam side) (deg.C)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "90°C / Sat. Steam",
                    IsMandatory = false,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "7",
                    ParameterName = "G) Fluid Flow (oil side/steam side) (m3/h)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "1.75 m3/h / 71 kg/h",
                    IsMandatory = true,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "8",
                    ParameterName = "H) Heat (kcal/h)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "121330",
                    IsMandatory = true,
                    RowIndex = ++index,
                });
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "9",
                    ParameterName = "I) Heating surface area (m2)",
                    ComponentParameterDatatype = ComponentParameterDataType.Text,
                    IsTextBox = true,
                    ParameterValue = "2.87 m2",
                    IsMandatory = true,
                    RowIndex = ++index,
                });
                // The last sample row shows the numeric variant, flagged with IsNumeric instead of
                // IsTextBox.
                Add(new ComponentParameterViewModel(NavigationContext.DesignContext())
                {
                    ParameterId = "10",
                    ParameterName = "J) Number of plates or tubes",
                    ComponentParameterDatatype = ComponentParameterDataType.Numeric,
                    IsNumeric = true,
                    ParameterValue = "1",
                    IsMandatory = false,
                    RowIndex = ++index,
                });
            }
        }

        void SetParametersDetails()
        {
            // A null or empty parameter list adds no rows and leaves SelectedItem untouched.
            if (_equipmentParameters != null && _equipmentParameters.Any())
            {
                int counter = 0;
                // ToList forces the Select to run once, so ++counter numbers the rows 1, 2, 3 for
                // three parameters; a second lazy enumeration would continue at 4. Each row's
                // ValuesChanged is bound to RaiseValuesChanged, not to this class's field, so the
                // field is read only when a row fires.
                AddRange(_equipmentParameters.Select(x => new ComponentParameterViewModel(x, NavigationContext, ++counter, ParameterValues, _dropdownValues, _isInViewMode) { ValuesChanged = RaiseValuesChanged }).ToList());
                // An existing selection is kept; otherwise the first row built becomes selected.
                if (SelectedItem == null)
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Reads ValuesChanged when called and does nothing if the owner has not assigned it.
        /// </summary>
        void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
                ValuesChanged();
        }

        /// <summary>
        /// Returns an already completed task; the rows are built only in the constructor, so a
        /// refresh does not rebuild them.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult(0);
        }

        protected override void RaiseCommandChanges()
        {
            // The owner's callback runs before the base implementation, so the owner can update
            // its own commands first.
            if (RaiseCommandChange != null)
            {
                RaiseCommandChange();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}

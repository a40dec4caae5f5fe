/*
 * Base view model for one report parameter input. It wraps the ReportParameter, whose ValueToSet
 * list carries the chosen values, and reports each change to its owner through two callbacks. The
 * constructor reads any value the parent navigation context holds for the parameter and, for a
 * nullable parameter, stores the default at once. Subclasses set values through the protected
 * SetValuesForCustomDataType and SetValuesForBasicDataType methods. These rebuild DependentParam
 * from the choice before firing RaiseCommandChange and then SetDependentParameter. Dependants
 * receive that object and pick their value out of its Values dictionary by key.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    public partial class ReportInput : BaseEntityWrapper<ReportParameter>
    {
        public Action RaiseCommandChange;
        public Action<DependentParameterValue> SetDependentParameter;
        /// <summary>
        /// Shared with dependants: Values maps a key to a published value, while ParameterName,
        /// RrpId and Value identify this parameter and carry its current value list.
        /// </summary>
        private DependentParameterValue _dependentParam;        
        private List<Lookup> _contextVariableValue;
        private bool _isVisible = true;
        private bool _isRequired = true;
        private object _defaultValue;

        public DependentParameterValue DependentParam
        {
            get { return _dependentParam; }
            set { Set(() => DependentParam, ref _dependentParam, value); }
        }

        /// <summary>
        /// The values the opening view left in the navigation context for this parameter, or null.
        /// </summary>
        public List<Lookup> ContextVariableValue
        {
            get { return _contextVariableValue; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        public bool IsRequired
        {
            get { return _isRequired; }
            set { Set(() => IsRequired, ref _isRequired, value); }
        }

        /// <summary>
        /// Takes the value another parameter published under the given key; a plain input ignores it.
        /// </summary>
        public virtual void SetDependentProperty(DependentParameterValue parameter, string key)
        {
        }

        /// <summary>
        /// Applies ContextVariableValue to the input; a plain input has nothing to apply.
        /// </summary>
        public virtual void SetContextVariableValue()
        {
        }

        public ReportInput(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter, object defaultValue) : base(entity, context, false, true)
        {
            if (Entity != null)
            {
                IsVisible = !Entity.Hidden;
                // Each input starts with an empty value list.
                Entity.ValueToSet = new List<object>();               
            }

            GetContextVariable();

            // Either callback may be null, as ReportLookup passes, so every invoke below is
            // null-conditional.
            RaiseCommandChange += raiseCommandChange;
            SetDependentParameter += setDependentParameter;
            _defaultValue = defaultValue;
            // Runs last, after the callbacks are attached, so storing the default already notifies
            // the owner.
            SetDefaultValue();
        }

        private void GetContextVariable()
        {
            // The value is read from the parent context under the parameter's variable name. A
            // value of any type other than List<Lookup> yields null.
            if (NavigationContext != null && NavigationContext.ParentNavigationContext != null && Entity.NavigationContextVariable != null && !string.IsNullOrWhiteSpace(Entity.NavigationContextVariable.VariableName))
            {
                _contextVariableValue = NavigationContext.ParentNavigationContext.GetContextVariable(Entity.NavigationContextVariable.VariableName) as List<Lookup>;
            }
        }

        /// <summary>
        /// Both SetValues overloads store the values as given and pass on DependentParam unchanged,
        /// so dependants see whatever it held after the last SetValuesFor call. A null list is
        /// stored as null, not as an empty list.
        /// </summary>
        public void SetValues(List<object> values)
        {            
            if (Entity != null)
            {                
                Entity.ValueToSet = values;                             
            }

            RaiseCommandChange?.Invoke();
            SetDependentParameter?.Invoke(DependentParam); 
        }

        public void SetValues(params object[] values)
        {
            if (Entity != null)
            {
                // ToList copies the arguments into a new list; no arguments give an empty list.
                Entity.ValueToSet = values.ToList();                
            }

            RaiseCommandChange?.Invoke();
            SetDependentParameter?.Invoke(DependentParam);
        }
      
        private DependentParameterValue GetParameters()
        {
            DependentParameterValue param;

            // An existing DependentParam is reused and its identity fields are overwritten.
            // Otherwise a fresh one publishes the current value list under Identifier.
            if (DependentParam != null)
            {
                param = DependentParam;
            }
            else
            {
                param = new DependentParameterValue();
                param.Values = new Dictionary<string, object>();
                param.Values.Add("Identifier", Entity.ValueToSet);
            }

            param.ParameterName = Entity.Title;
            param.RrpId = Entity.RrpId;
            param.Value = Entity.ValueToSet;

            return param;
        }

        private void SetDependentParamForCustomType(object selectedItem)
        {
            if (DependentParam == null)
            {
                DependentParam = new DependentParameterValue();
            }
           
            // Old values are dropped first, so keys from an earlier choice never linger.
            if (DependentParam.Values != null)
            {
                DependentParam.Values.Clear();
                DependentParam.Values = null;
            }

            if (selectedItem != null)
            {
                DependentParam.Values = new Dictionary<string, object>();

                var type = selectedItem.GetType();
                // Every public property of the chosen object is read by reflection and published
                // under its own name. Properties whose value is null are left out.
                IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());
                foreach (PropertyInfo prop in props)
                {
                    object propValue = null;
                    // Handle UserMenuItem specific mapping
                    if (selectedItem is UserMenuItem && prop.Name == "UserMenuItemType")
                    {
                        // For a menu item, the type is published as a one-letter code instead of
                        // the enum value. Company and Manager give "C", Office and Owner give "O",
                        // Flag and FleetManager give "F". Any other type stays null and so adds no
                        // key.
                        if ((selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Company || (selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Manager)
                        {
                            propValue= "C";
                        }
                        else if ((selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Office || (selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Owner)
                        {
                            propValue = "O";
                        }
                        else if ((selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.Flag || (selectedItem as UserMenuItem).UserMenuItemType == UserMenuItemType.FleetManager)
                        {
                            propValue = "F";
                        }
                    }
                    else
                    {
                        propValue = prop.GetValue(selectedItem);
                    }

                    if (propValue != null)
                    {
                        DependentParam.Values.Add(prop.Name, propValue);
                    }
                }
            }
            else
            {
                if (DependentParam != null && DependentParam.Values != null)
                {
                    DependentParam.Values.Clear();
                    DependentParam.Values = null;
                }
            }
            
            // Set whether or not something is selected, so dependants always learn which parameter
            // changed.
            DependentParam.ParameterName = Entity.Title;
            DependentParam.RrpId = Entity.RrpId;
            DependentParam.Value = Entity.ValueToSet;
        }

        private void SetDependentParamForBasicType(object selectedItemValue)
        {
            if (DependentParam == null)
            {
                DependentParam = new DependentParameterValue();
            }

            if (DependentParam.Values != null)
            {
                DependentParam.Values.Clear();
                DependentParam.Values = null;
            }

            // A single value, or a whole list from the multi-value overload, is published under
            // Identifier; null leaves Values null.
            if (selectedItemValue != null)
            {
                DependentParam.Values = new Dictionary<string, object>();
                DependentParam.Values.Add("Identifier", selectedItemValue);
            }
            else
            {
                if (DependentParam != null && DependentParam.Values != null)
                {
                    DependentParam.Values.Clear();
                    DependentParam.Values = null;
                }
            }

            DependentParam.ParameterName = Entity.Title;
            DependentParam.RrpId = Entity.RrpId;
            DependentParam.Value = Entity.ValueToSet;
        }

        /// <summary>
        /// Sets the value of a parameter chosen as an object (a lookup row or a menu item): the value goes to
        /// the report, and the object's fields are published to the parameters that depend on this one.
        /// </summary>
        protected void SetValuesForCustomDataType(object selectedItem, object value)
        {
            if (Entity != null)
            {
                // A null value becomes an empty list rather than a list holding null.
                Entity.ValueToSet = value != null ? new List<object> { value } : new List<object>();
            }

            SetDependentParamForCustomType(selectedItem);
            RaiseValuesChanged();
        }

        /// <summary>
        /// Sets the values of a parameter that takes several choices; null clears them.
        /// </summary>
        protected void SetValuesForCustomDataType(List<object> values)
        {
            if (Entity != null)
            {
                Entity.ValueToSet = values ?? new List<object>();
            }

            // The list itself, not each element, is published under Identifier.
            SetDependentParamForBasicType(values);
            RaiseValuesChanged();
        }

        /// <summary>
        /// Sets the value of a parameter of a plain type (text, number, flag, date).
        /// </summary>
        protected void SetValuesForBasicDataType(object value)
        {
            if (Entity != null)
            {
                Entity.ValueToSet = value != null ? new List<object> { value } : new List<object>();
            }

            SetDependentParamForBasicType(value);
            RaiseValuesChanged();
        }

        /// <summary>
        /// Sets a date that bounds a period: a start date counts from the beginning of its day, an end date
        /// up to the end of its day.
        /// </summary>
        protected void SetValuesForBasicDataType(DateTime date, bool isStartDate)
        {
            // A start date is cut to midnight. An end date becomes the last tick before the next
            // midnight, so its whole day is included and any time of day on the input is
            // discarded.
            SetValuesForBasicDataType(isStartDate ? date.Date : date.Date.AddDays(1).AddTicks(-1));
        }

        private void RaiseValuesChanged()
        {
            RaiseCommandChange?.Invoke();
            SetDependentParameter?.Invoke(DependentParam);
        }

        private void SetDefaultValue()
        {
            // Stores a one-element list holding the default even when that default is null, as it
            // is for ReportLookup.
            if (Entity.IsNullable)
            {                 
                SetValues(new List<object>() { _defaultValue });
            }
        }
    }
}

/*
 * Backs a free-text report parameter. The base constructor runs first and reads the navigation
 * context values, so this constructor can lay down the parameter's default text and then let the
 * first context value replace it. A parent parameter can later overwrite the text through
 * SetDependentProperty.
 */
using System.Linq;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    public partial class ReportText : ReportInput
    {
        private string _text;
        private bool _isReadOnly;

        /// <summary>
        /// The base receives an empty string as its default, so a nullable parameter starts with a
        /// one-item list holding that empty string, apart from Text.
        /// </summary>
        public ReportText(ReportParameter entity, INavigationContext context, System.Action raiseCommandChange, bool isReadOnly, System.Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter,string.Empty)
        {            
            // The default is applied first, so a navigation context value set below overrides it.
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DefaultValue))
            {
                Text = entity.DefaultValue;
            }

            IsReadOnly = isReadOnly;

            SetContextVariableValue();
        }
     
        /// <summary>
        /// An empty key is not swapped for "Identifier" here, so it is looked up exactly as given.
        /// </summary>
        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            // A missing key gives a null Value from the default pair, so Text is left unchanged.
            if (parameter != null && parameter.Values != null && parameter.Values.Any() && parameter.Values.FirstOrDefault(x => x.Key == key).Value is string value)
            {
                Text = value;
            }
        }

        public override void SetContextVariableValue()
        {
            if (ContextVariableValue != null && ContextVariableValue.Any())
            {
                // Text takes the Identifier of the first context value only.
                Text = ContextVariableValue.FirstOrDefault().Identifier;
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Assigns and raises the change on every set, even when the text is unchanged.
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }
    }
}

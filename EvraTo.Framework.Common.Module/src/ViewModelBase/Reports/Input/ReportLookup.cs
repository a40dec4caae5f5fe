/*
 * Adapts an ILookup control to a report parameter. The base gets no callbacks and a null default,
 * and values are set through the lookup itself. Dependent values and context values are passed
 * straight on to the lookup.
 */
using System.Linq;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    public partial class ReportLookup : ReportInput
    {
        private ILookup _lookup;

        /// <summary>
        /// A report input shown as the given lookup; the lookup's own selection callback sets the
        /// parameter's value.
        /// </summary>
        public ReportLookup(ReportParameter entity, INavigationContext context, ILookup lookup)
            : base(entity, context, null, null, null)
        {
            Lookup = lookup;
            // Needed here because ContextVariableValue is read during the base constructor, while
            // Lookup is only assigned after it.
            SetContextVariableValue();
        }

        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "Identifier";
            }

            if (parameter != null && parameter.Values != null && parameter.Values.Any(x => x.Key == key))
            {
				// Unlike the drop-down, a value of any type under the key is forwarded, and
				// nothing happens when the key is absent.
				Lookup.SetDependentPropertyForReports(parameter.Values.FirstOrDefault(x => x.Key == key).Value);
            }
        }

        public override void SetContextVariableValue()
        {
            if (ContextVariableValue != null && ContextVariableValue.Any())
            {
                // Only the first context value is passed on.
                Lookup.SetContextVariableProperty(ContextVariableValue.FirstOrDefault());
            }
           
        }      

        public ILookup Lookup
        {
            get { return _lookup; }
            set
            {
                // Raises the change on every assignment, even when the same lookup is assigned
                // again.
                _lookup = value;
                RaisePropertyChanged(() => Lookup);
            }
        }
    }
}

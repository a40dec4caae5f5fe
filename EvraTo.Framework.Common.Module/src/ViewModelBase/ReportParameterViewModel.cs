/*
 * Defines a public class holding no state, only an empty parameterless constructor.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ReportParameterViewModel
    {
        public ReportParameterViewModel() { }
    }
}

// Stand-in for Telerik UI for WPF's AggregateResult: the value one aggregate function computed, with the function's name.
namespace Telerik.Windows.Data
{
    public class AggregateResult
    {
        public AggregateResult(string functionName, object value)
        {
            FunctionName = functionName;
            Value = value;
        }

        public string FunctionName { get; }

        public object Value { get; }
    }
}

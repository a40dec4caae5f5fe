namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A lookup control a report input can hold: it takes the value of a parent parameter and a
    /// context variable.
    /// </summary>
    public interface ILookup
    {
        /// <summary>
        /// Narrows the lookup to the value chosen in the parameter it depends on.
        /// </summary>
        void SetDependentPropertyForReports(object value);

        /// <summary>
        /// Applies the report's context variable to the lookup.
        /// </summary>
        void SetContextVariableProperty(object value);
    }
}

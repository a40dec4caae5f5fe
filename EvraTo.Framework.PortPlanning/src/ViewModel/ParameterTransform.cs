/*
 * Turns a navigation parameter into a string-keyed dictionary: a JSON string is deserialized with
 * Newtonsoft.Json, a dictionary is passed through unchanged, and any other value, including null,
 * yields a new empty dictionary.
 */
namespace EvraTo.Framework.PortPlanning.ViewModel
{
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Module.Helper.Data.Interface;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Message;

    /// <summary>
    /// Transforms navigation parameters into a dictionary.
    /// </summary>
    public class ParameterTransform : BaseViewModel, ITransform<Dictionary<string, object>>
    {

        /// <summary>
        /// Transforms the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Detail</returns>
        public Dictionary<string, object> Transform(object parameter)
        {
            // Default result, returned empty when the parameter is neither a string nor a
            // dictionary, or when the JSON deserializes to null.
            Dictionary<string, object> detail = new Dictionary<string, object>();
            if (parameter is string)
            {
                // Invalid JSON makes DeserializeObject throw, and the exception reaches the
                // caller; the JSON text null yields null instead.
                Dictionary<string, object> transferredValue = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                
                if (transferredValue != null)
                {
                    return transferredValue;
                }
            }
            else if (parameter is Dictionary<string, object>)
            {
                // The caller's own dictionary comes back, so later changes to the result also
                // change it.
                detail = TransformToPortPlanningWithOtherNavigationParameter(parameter);
            }

            return detail;

        }

        /// <summary>
        /// Transforms a dictionary navigation parameter.
        /// </summary>
        /// <param name="parameter">The navigation parameter.</param>
        /// <returns>Port Planning field in Dictionary format</returns>
        private Dictionary<string, object> TransformToPortPlanningWithOtherNavigationParameter(object parameter)
        {
            Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
            // Both branches return the same instance, whether or not a VesselId key is present.
            if (parameterDictionary != null && parameterDictionary.ContainsKey("VesselId"))
            {
                return parameterDictionary;
            }
            else
            {
                return parameter as Dictionary<string, object>;
            }
        }
    }
}

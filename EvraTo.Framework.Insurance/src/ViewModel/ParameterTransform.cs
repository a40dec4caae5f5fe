/*
 * Turns a navigation parameter into a string-keyed dictionary, checking JSON strings first, then
 * plain strings, then dictionaries.
 */
namespace EvraTo.Framework.Insurance.ViewModel
{
    using EvraTo.Framework.Common.Module.Helper.Data.Interface;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.ViewModel;
    using System.Collections.Generic;

    public class ParameterTransform : BaseViewModel, ITransform<Dictionary<string, object>>
    {
        public Dictionary<string, object> Transform(object parameter)
        {
            var result = new Dictionary<string, object>();

            if (parameter is string)
            {
                if (JsonUtilities.IsJSONString(parameter as string))
                {
                    return JsonUtilities.ConvertToJson<Dictionary<string, object>>(parameter as string);
                }

                // A string failing the JSON check is stored as is under VesselId.
                result.Add("VesselId", parameter);
            }
            else if (parameter is Dictionary<string, object>)
            {
                // Returned as the same instance, not a copy.
                return parameter as Dictionary<string, object>;
            }

            // Null or any other type yields the empty dictionary.
            return result;
        }
    }
}

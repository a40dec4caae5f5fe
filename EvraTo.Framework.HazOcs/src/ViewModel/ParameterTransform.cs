using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel
{
    /// <summary>
    /// Turns navigation input into the parameter the HazOcs screens read: a JSON string (from a
    /// link) is read into the parameter, a parameter passes through unchanged.
    /// </summary>
    public class ParameterTransform : BaseViewModel, ITransform<Task<HazOcsParameter>>
    {
        public Task<HazOcsParameter> Transform(object parameter)
        {
            return Transform<HazOcsParameter>(parameter);
        }

        /// <summary>
        /// A value of the wanted type passes through; a JSON string, or any other object with the
        /// same property names (such as a dictionary of named values), is read into the type.
        /// Null gives the type's default.
        /// </summary>
        public Task<T> Transform<T>(object parameter)
        {
            T result = default(T);

            if (parameter is T typed)
            {
                result = typed;
            }
            else if (parameter is string text)
            {
                if (!string.IsNullOrWhiteSpace(text))
                {
                    result = JsonConvert.DeserializeObject<T>(text);
                }
            }
            else if (parameter != null)
            {
                result = JObject.FromObject(parameter).ToObject<T>();
            }

            return Task.FromResult(result);
        }
    }
}

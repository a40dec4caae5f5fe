/*
 * Turns an untyped parameter into a string-keyed dictionary: JSON text is deserialized, an
 * existing dictionary is returned unchanged, and any other value gives null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PCInventory.ViewModel
{
    public class ParameterTransform:BaseViewModel, ITransform<Dictionary<string,object>>
    {
        public Dictionary<string,object> Transform(object parameter)
        {
            if (parameter is string)
            {
                // The JSON literal null deserializes to null and falls through to the final
                // return, while malformed JSON makes Json.NET throw.
                var dictionary = JsonConvert.DeserializeObject<Dictionary<string,object>>(Convert.ToString(parameter));
                if (dictionary != null)
                    return dictionary;
            }
            else if(parameter is Dictionary<string,object>)
                return parameter as Dictionary<string,object>;

            return null;
        }
    }
}

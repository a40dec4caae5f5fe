/*
 * Turns a navigation parameter into a WeeklyMinutesDetailsViewModel. A JSON string is parsed into
 * a new details row, an existing view model is passed through, and any other input gives null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WeeklyMinutes.ViewModel
{
    public class ParameterTransform : BaseViewModel, ITransform<WeeklyMinutesDetailsViewModel>
    {
        public WeeklyMinutesDetailsViewModel Transform(object parameter)
        {
            if (parameter is string)
            {
                // A JSON "null" gives a null dictionary. That still yields a view model over an
                // empty row.
                Dictionary<string, object> jobj = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));

                WeeklyMinutesDetails row = new WeeklyMinutesDetails();

                if(jobj != null)
                {
                    // TryGetValue resets lvObj to null when a key is missing, so a value from an
                    // earlier key never carries over into the next field.
                    object lvObj = null;

                    jobj.TryGetValue("VesselId", out lvObj);
                    if (lvObj != null)
                    {
                        // For example, {"VesselId":12} sets VesId to "12", while WmnId and
                        // WeekDate keep their defaults.
                        row.VesId = Convert.ToString(lvObj);
                    }
                    jobj.TryGetValue("WeeklyMinutesId", out lvObj);
                    if (lvObj != null)
                    {
                        row.WmnId = lvObj.ToString();
                    }
                    jobj.TryGetValue("StartDate", out lvObj);
                    if (lvObj != null)
                    {
                        // A string here that is not a date makes Convert.ToDateTime throw, and the
                        // whole transform fails.
                        row.WeekDate = Convert.ToDateTime(lvObj);
                    }
                }
                // The new view model gets this transform's NavigationContext from BaseViewModel.
                return new WeeklyMinutesDetailsViewModel(row,this.NavigationContext);
            }
            else if (parameter is WeeklyMinutesDetailsViewModel)
            {
                return parameter as WeeklyMinutesDetailsViewModel;
            }
            return null;
        }
    }
}

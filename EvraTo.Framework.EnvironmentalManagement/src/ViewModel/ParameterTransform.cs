/*
 * Converts an incoming navigation parameter into an EnvironmentalManagementParameter. A string is
 * read as a JSON object whose known keys are copied onto a new parameter. A value that is already
 * an EnvironmentalManagementParameter is returned as it is, and any other input yields null.
 */
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public class ParameterTransform : BaseViewModel, ITransform<Task<EnvironmentalManagementParameter>>
    {
        public async Task<EnvironmentalManagementParameter> Transform(object parameter)
        {
            EnvironmentalManagementParameter item = null;

            // Keys not read below are ignored.
            if (parameter != null && parameter is string)
            {
                // Values other than VesselId are read with ToString or Convert.ToDateTime, so a key present with a
                // null value throws here rather than being skipped.
                Dictionary<string, object> param = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                // A JSON text of null deserializes to null, so the method returns null.
                if (param != null)
                {
                    item = new EnvironmentalManagementParameter();

                    if (param.ContainsKey("LogbookTypeId"))
                    {
                        await Task.WhenAll();
                    }

                    // A null VesselId is skipped. A present one also becomes a MenuItem of type
                    // Vessel with the same identifier.
                    if (param.ContainsKey("VesselId") && param["VesselId"] != null)
                    {
                        item.VesselId = param["VesselId"].ToString();
                        if (item.MenuItem == null)
                        {
                            item.MenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                            {
                                Identifier = item.VesselId,
                                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                            };
                        }
                    }

                    if (param.ContainsKey("ActivityId"))
                    {
                        item.ActivityId = param["ActivityId"].ToString();
                    }

                    if (param.ContainsKey("IsStatusAllFilter"))
                    {
                        // Json.NET reads a JSON true as a bool whose ToString gives "True", which
                        // sets the flag. A JSON string "true" fails the exact comparison and gives
                        // false.
                        item.IsStatusAllFilter = param["IsStatusAllFilter"].ToString() == "True" ? true : false;
                    }
                    
                    if (param.ContainsKey("FromDate"))
                    {
                        // Convert.ToDateTime accepts either a DateTime value produced by Json.NET
                        // or a date string.
                        item.FromDate = Convert.ToDateTime(param["FromDate"]);
                    }
                    if (param.ContainsKey("ToDate"))
                    {
                        item.ToDate = Convert.ToDateTime(param["ToDate"]);
                    }
                }

            }
            else if (parameter is EnvironmentalManagementParameter)
            {
                // Returns the same instance unchanged.
                return parameter as EnvironmentalManagementParameter;
            }

            // Null for any parameter that is neither a string nor an
            // EnvironmentalManagementParameter.
            return item;
        }
    }

}

/*
 * Converts a navigation argument into a LandingFormNavigationParameter. A string is parsed as a
 * JSON object into a dictionary, and the known keys are copied into a new parameter. An existing
 * parameter object is returned as it is. Any other input, including null, yields null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel
{
    public class ParameterTransform : BaseViewModel, ITransform<LandingFormNavigationParameter>
    {
        public LandingFormNavigationParameter Transform(object parameter)
        {
            if (parameter is string)
            {
                LandingFormNavigationParameter lfparam = new LandingFormNavigationParameter();
                // SelectedVessel is created for every string input, so it is never null on this
                // path, even when the JSON has no vessel keys.
                lfparam.SelectedVessel = new UserMenuItem();
                // Invalid JSON makes Newtonsoft throw here. The JSON text null gives a null
                // dictionary, which returns a parameter with only an empty SelectedVessel.
                Dictionary<string, object> dictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                if (dictionary != null)
                {
                    object result = null;
                    // TryGetValue resets result to null when a key is missing, so reusing result
                    // never carries one key's value into the next check.
                    dictionary.TryGetValue("VesselId", out result);

                    if (result != null)
                    {
                        lfparam.SelectedVessel.Identifier = result.ToString();
                        // The vessel view type is set only when an id is present; a name without
                        // an id gives an untyped menu item.
                        lfparam.SelectedVessel.UserMenuItemType = UserMenuItemType.VslView;
                    }
                    dictionary.TryGetValue("VesselName", out result);

                    if (result != null)
                    {
                        lfparam.SelectedVessel.DisplayText = result.ToString();

                    }

                    // This key fills LfdId. The lookup is ordinal and case-sensitive, so senders
                    // must use exactly this key name.
                    dictionary.TryGetValue("LandingFormIdentier", out result);

                    if (result != null)
                    {
                        lfparam.LfdId = result.ToString();

                    }
                    dictionary.TryGetValue("SearchText", out result);

                    if (result != null)
                    {
                        lfparam.SearchText = result.ToString();

                    }
                    // The JSON key names differ from the property names. For example,
                    // IsSelectAllStatus fills IsAllStatusSelected.
                    dictionary.TryGetValue("IsSelectAllStatus", out result);

                    if (result != null)
                    {
                        // Convert.ToBoolean accepts a JSON boolean, a number (1 gives true, 0
                        // gives false) or the strings "true" and "false". Any other string throws
                        // FormatException.
                        lfparam.IsAllStatusSelected = Convert.ToBoolean(result);

                    }
                    dictionary.TryGetValue("IsSelectAllType", out result);

                    if (result != null)
                    {
                        lfparam.IsAllTypeSelected = Convert.ToBoolean(result);

                    }
                    dictionary.TryGetValue("GetLandingFormsWithoutPort", out result);

                    if (result != null)
                    {
                        lfparam.GetLandingFormsWithoutPort = Convert.ToBoolean(result);

                    }
                    dictionary.TryGetValue("GetLandingFormsWithPort", out result);

                    if (result != null)
                    {
                        lfparam.GetLandingFormsWithPort = Convert.ToBoolean(result);

                    }
                }
                return lfparam;
            }
            else if (parameter is LandingFormNavigationParameter)
            {
                // The same instance is returned, so changes the caller makes affect the sender's
                // object.
                return parameter as LandingFormNavigationParameter;
            }
            return null;
        }
    }
}

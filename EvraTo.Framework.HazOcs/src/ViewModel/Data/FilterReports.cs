/*
 * Splits a list of hazardous-occurrence preview reports into accidents, incidents, near misses and
 * safety observations by matching each report's TypeId against type-code keys. Each method returns
 * null for a null input and otherwise a new list, which may be empty. A report whose type fits no
 * group appears in none of them.
 */
using System;
using EvraTo.DataServices.Shared.Constants.Common;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public static class FilterReports
    {
        public static List<HazOccPreviewResponseViewModel> GetAccidents(List<HazOccPreviewResponseViewModel> reports)
        {
            // The accident group is the key strings of the PerFATAL, PerMDI and PerRECART codes,
            // compared by exact list membership.
            List<string> accidentTypes = new List<string>() {  HazOccTypeCodes.PerFATAL.GetKeyValue(),
                                                                    HazOccTypeCodes.PerMDI.GetKeyValue(),
                                                                    HazOccTypeCodes.PerRECART.GetKeyValue()};
            if (reports != null)
            {
                return reports.Where(x => accidentTypes.Contains(x.TypeId)).ToList();
            }
            else return null;
        }

        public static List<HazOccPreviewResponseViewModel> GetIncidents(List<HazOccPreviewResponseViewModel> reports)
        {

            if (reports != null)
            {
                // The incident codes come from SettingsHelper.HazOccIncidentTypes instead of a
                // list built in this class.
                return reports.Where(x => SettingsHelper.HazOccIncidentTypes.Contains(x.TypeId)).ToList();
            }
            else return null;
        }

        public static List<HazOccPreviewResponseViewModel> GetNearMisses(List<HazOccPreviewResponseViewModel> reports)
        {

            if (reports != null)
            {
                // Here Contains is string.Contains on the single near-miss key, so a TypeId
                // matches when it equals that key and also when it is any substring of it.
                return reports.Where(x => HazOccTypeCodes.PerNM.GetKeyValue().Contains(x.TypeId)).ToList();
            }
            else return null;
        }

        public static List<HazOccPreviewResponseViewModel> GetSafetyObs(List<HazOccPreviewResponseViewModel> reports)
        {
            // The safety-observation group is the PerSAO and PerSUO key strings, matched exactly
            // as in GetAccidents.
            List<string> safetyObsTypes = new List<string>() {  HazOccTypeCodes.PerSAO.GetKeyValue(),
                                                                    HazOccTypeCodes.PerSUO.GetKeyValue()};
            if (reports != null)
            {
                return reports.Where(x => safetyObsTypes.Contains(x.TypeId)).ToList();
            }
            else return null;
        }
    }
}

/*
 * Turns a list of DefectSystemArea records into a LandingPageDetails entry that carries their
 * summed count, plus a KPI category chosen from the group short code. OnInitialised builds the
 * entry, whose command routes through ActionMethod to the ActionCommandMethod callback. Cleanup
 * releases the callback, entry, parameters and list, then calls the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using DefectSystemArea = EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class DefectSystemAreaViewModel : BaseEntityWrapper<DefectSystemArea>
    {
        //When commmand execute from the View, Callback will invoke and pass state value
        public Action<LandingPageDetails> ActionCommandMethod;
        string _vesselName;
        Dictionary<string, object> _paramters;
        EvraTo.Framework.Common.Model.KPI _areaType;
        List<DefectSystemArea> _defectSystemAreaList;
        int _value;

        /// <summary>
        /// Count and ValueData are both the sum of every item's Count, so items with 3 and 5 give
        /// 8. With a null list both are left untouched and only the KPI is set.
        /// </summary>
        void OnInitialised()
        {
            if (DefectSystemAreaList != null)
            {
                Count = DefectSystemAreaList.Sum(x => x.Count);

                var systemAreaIds = new List<string>();
                systemAreaIds.AddRange(DefectSystemAreaList.Select(x => x.SystemAreaId));

                // A dictionary assigned before this point is reused unchanged, so no VesselId,
                // VesselName or SystemAreaIds entries are added to it.
                if (Paramters == null)
                {
                    Paramters = new Dictionary<string, object>();
                    // FirstOrDefault returns null on an empty list, so this line and the
                    // Description below fall back to null when the list has no items.
                    Paramters.Add("VesselId", DefectSystemAreaList.FirstOrDefault()?.VesselId);
                    Paramters.Add("VesselName", _vesselName);
                    Paramters.Add("IsVesselClickedKey", true);
                    Paramters.Add("SystemAreaIds", systemAreaIds);
                }
                // CommandData points at ActionMethod, not the callback itself, so a callback
                // assigned after initialisation is still reached when the View runs the command.
                SystemAreaType = new LandingPageDetails
                {
                    ValueData = DefectSystemAreaList.Sum(x => x.Count),
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Description = DefectSystemAreaList.FirstOrDefault()?.SystemAreaGroupShortCode,
                    Type = Enumerations.DefectManagerType.SystemAreaType
                };
            }

            _areaType = GetKPIForSystemArea();
            SetStartMarkDirty();

        }
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }


        /// <summary>
        /// Matching is exact and case-sensitive: "ENG" gives Engineering, while "eng", a null code
        /// or any unlisted code falls to Operations.
        /// </summary>
        EvraTo.Framework.Common.Model.KPI GetKPIForSystemArea()
        {
            switch (SystemAreaGroupShortCode)
            {

                case "NAV/SAF":
                    return EvraTo.Framework.Common.Model.KPI.NavigationSafety;

                case "BS/MOOR":
                    return EvraTo.Framework.Common.Model.KPI.BridgeManagement;

                case "ENG":
                    return EvraTo.Framework.Common.Model.KPI.Engineering;


                default:
                    return EvraTo.Framework.Common.Model.KPI.Operations;

            }
        }
        public override void Cleanup()
        {

            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }

            // SystemAreaType is cleaned before Paramters is cleared. Its ParametersData refers to
            // the same dictionary instance, so clearing Paramters also empties that.
            if (SystemAreaType != null)
            {
                SystemAreaType.Cleanup();
                SystemAreaType = null;
            }

            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }

            if (DefectSystemAreaList != null)
            {
                DefectSystemAreaList.Clear();
                DefectSystemAreaList = null;
            }


            // The base cleanup runs last, after this wrapper has released its own references.
            base.Cleanup();
        }


    }
}

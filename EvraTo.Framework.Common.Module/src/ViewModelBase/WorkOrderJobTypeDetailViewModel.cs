/*
 * Turns a planned maintenance job type detail into a landing page tile. OnInitialised builds the
 * navigation parameters and the tile, then maps the job class id to a KPI. The tile's command goes
 * to ActionMethod, which forwards to the ActionCommandMethod delegate set from outside. Cleanup
 * releases the delegate, the tile and the parameters.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using PlannedMaintenanceType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType;

using JobTypeDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderJobTypeDetail;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderJobTypeDetailViewModel : BaseEntityWrapper<JobTypeDetail>
    {
        public Action<LandingPageDetails> ActionCommandMethod;
        private string _vesselName;
        private int _value;
        private KPI _workOrderType;
        private Dictionary<string, object> _paramters;

        /// <summary>
        /// Compares PjcId with the key of each JobClassType in turn, and the first match wins. Any
        /// other id, null included, falls through to KPI.Red.
        /// </summary>
        public KPI GetKPIForJobType()
        {
            if (PjcId == EnumsHelper.GetKeyValue(JobClassType.Critical))
            {
                return KPI.CriticalCount;
            }
            else if (PjcId == EnumsHelper.GetKeyValue(JobClassType.Emergency))
            {
                return KPI.EmergencyCount;
            }
            else if (PjcId == EnumsHelper.GetKeyValue(JobClassType.Class))
            {
                return KPI.ClassCount;
            }
            else if (PjcId == EnumsHelper.GetKeyValue(JobClassType.Underway))
            {
                return KPI.UnwaysCount;
            }
            else if(PjcId == EnumsHelper.GetKeyValue(JobClassType.Statutory))
            {
                return KPI.StatutoryCount;
            }
            else
            {
                return KPI.Red;
            }
        }

        private void OnInitialised()
        {
            // A dictionary that already exists is kept as it is. Otherwise one is built from VesId
            // and the current _vesselName, with IsVesselClickedKey set to true.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                Paramters.Add("VesselId", VesId);
                Paramters.Add("VesselName", _vesselName);
                Paramters.Add("IsVesselClickedKey", true);
            }
            // CommandData points at ActionMethod rather than at the delegate, so
            // ActionCommandMethod can be assigned after the tile is built.
            JobType = new LandingPageDetails()
            {
                ValueData = Count,
                Id = PjcId,
                CommandData = ActionMethod,
                Type = PlannedMaintenanceType.JobType,
                Description = JobTypeDescription,
                ParametersData = Paramters,
                CriticalJobCount = CriticalJobCount,
                InsufficientSpareWOCount = InsufficientSpareWOCount,
            };
            _workOrderType = GetKPIForJobType();
        }

        /// <summary>
        /// Does nothing while ActionCommandMethod is unassigned.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (JobType != null)
            {
                JobType.Cleanup();
                JobType = null;
            }
            // The tile's ParametersData holds this same dictionary, so clearing it empties the
            // tile's parameters as well.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            base.Cleanup();
        }
    }

}

/*
 * Builds the landing-page tile data for one hotel defect department and routes clicks on it to a
 * handler supplied from outside. OnInitialised packs the vessel id, the vessel name and a
 * vessel-clicked flag into a parameter dictionary. It then creates the tile details carrying the
 * department count and short code. Cleanup drops the handler, the details and the dictionary
 * before base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    public partial class HotelDefectDepartmentViewModel : BaseEntityWrapper<HotelDefectDepartment>
    {
        #region Public Actions

        /// <summary>
        /// Set by the owner of this view model; while it is null, ActionMethod does nothing when
        /// the tile fires.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #endregion

        #region Private Members
        private string _vesselName;
        private string _brushName;
        private Dictionary<string, object> _paramters;
        #endregion

        private void OnInitialised()
        {
            Paramters = new Dictionary<string, object>();
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", _vesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // CommandData points at ActionMethod rather than at ActionCommandMethod directly, so a
            // handler assigned after initialisation, or cleared by Cleanup, is the one used when
            // the tile fires.
            DepartmentDetail = new LandingPageDetails() { CommandData = ActionMethod,ValueData=Count,Description=DepartmentShortCode, ParametersData = Paramters, Type = HotelDefectType.DepartmentType };
        }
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
            if(DepartmentDetail!=null)
            {
                DepartmentDetail.Cleanup();
                DepartmentDetail = null;
            }
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            base.Cleanup();
           
        }
    }
}

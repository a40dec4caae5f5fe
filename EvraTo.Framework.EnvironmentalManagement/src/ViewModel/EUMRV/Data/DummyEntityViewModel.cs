/*
 * Holds a vessel id, a title and a measuring value as strings for binding. Each setter goes
 * through the base class's Set helper with a property expression, so the property name used for
 * any change notification is tied to the property itself.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class DummyEntityViewModel: BaseViewModel
    {
        #region private 
        private string _vesselId;
        private string _title;
        private string _measuringValue; 
        #endregion

        #region property

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public string MeasuringValue
        {
            get { return _measuringValue; }
            set { Set(() => MeasuringValue, ref _measuringValue, value); }
        } 
        #endregion


    }

}

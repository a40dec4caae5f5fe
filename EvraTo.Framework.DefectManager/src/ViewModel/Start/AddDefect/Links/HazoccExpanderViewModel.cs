/*
 * Hosts a defect work order's HazOcc list in a link panel. It builds the collection once. After a
 * refresh it updates the count title, shows the panel, flags the offhire incident entries and then
 * runs the caller's callbacks. Refresh and Cleanup pass through to the collection.
 */
using EvraTo.Framework.Common.Services;

using System;
using System.Linq;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class HazoccExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private Action _onChanged;
        /// <summary>
        /// Public and assigned by the caller. It runs last after a refresh, once the offhire flags
        /// are in place.
        /// </summary>
        public Action GetLinkedOffhireIncident;

        private string _defectWorkOrderId;
        private string _vesselId;

        private DefectHazoccCollectionViewModel _hazoccs;
        public DefectHazoccCollectionViewModel Hazoccs
        {
            get { return _hazoccs; }
            set { Set(() => Hazoccs, ref _hazoccs, value); }
        }
        public HazoccExpanderViewModel(INavigationContext context, string dwoId, string vesselId, Action onChanged, Action onCountUpdated) : base(context, "HazOcc")
        {
            _defectWorkOrderId = dwoId;
            _vesselId = vesselId;
            _onChanged = onChanged;
            _onCountUpdated = onCountUpdated;
            SetInfoIconText(null);
            InitialiseHazOccList();
        }

        private void InitialiseHazOccList()
        {
            if (_hazoccs == null)
            {
                // Built once; the collection receives OnRefreshComplete and the caller's change
                // callback.
                Hazoccs = new DefectHazoccCollectionViewModel(NavigationContext, _defectWorkOrderId, _vesselId)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    OnChanged = _onChanged
                };
            }
        }

        private void OnRefreshComplete()
        {
            // The title shows only the collection's own count; no links from a shared object are
            // added here.
            var tCount = Hazoccs != null ? Hazoccs.LinkedHazoccCount : 0;
            SetTitle(tCount);
            ShowExpander();

            // Entries whose CategoryId matches the offhire incident code get IsOffhireIncident set
            // to true. Other entries are left untouched, so nothing here resets the flag to false.
            if(Hazoccs != null && Hazoccs.Any(x => x.CategoryId == HazOccReportCodes.MO_169_OFFHIRE_INCIDENTS.GetKeyValue()))
                Hazoccs.ForEach(x => {
                    if (x.CategoryId == HazOccReportCodes.MO_169_OFFHIRE_INCIDENTS.GetKeyValue())
                        x.IsOffhireIncident = true;
                });

            // The count callback runs after the offhire flags are set, and the offhire lookup
            // callback runs after it.
            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }

            if (GetLinkedOffhireIncident != null)
                GetLinkedOffhireIncident();


        }

        public void Refresh()
        {
            if (_hazoccs != null)
            {
                Hazoccs.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_hazoccs != null)
            {
                _hazoccs.Cleanup();
                _hazoccs = null;
            }

            _onChanged = null;
            _onCountUpdated = null;

            base.Cleanup();
        }
    }
}

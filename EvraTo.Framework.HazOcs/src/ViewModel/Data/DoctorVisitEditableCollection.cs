/*
 * Builds one editable doctor-visit row for each visit-limitation lookup entry, and fills each row
 * from a saved visit with the same limitation id when there is one. The constructor stores the
 * saved visits and the incident id, then calls Refresh, which leads to RefreshItems. That method
 * first loads both lookup groups in a single service call, because the limitation list must exist
 * before any rows are built. Row updates and command changes go to the ExternalChanges callback so
 * an owning view model can react.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class DoctorVisitEditableCollection : BaseEditableCollection<DoctorVisitReportViewModel>
    {
        /// <summary>
        /// Invoked by RaiseCommandChanges, which UpdateItem calls for each edited row; when it is
        /// null, nothing happens.
        /// </summary>
        public Action ExternalChanges;

        List<DoctorVisitReport> _doctorVisits;
        /// <summary>
        /// Filled by GetVisitTypeLookup; its entries decide how many rows RefreshItems creates.
        /// </summary>
        List<Lookup> _visitLimitation;
        string _incidentId;
        private List<Lookup> _visitType;
        public List<Lookup> VisitType
        {
            get { return _visitType; }
            set { Set(() => VisitType, ref _visitType, value); }
        }
        private bool _isReadOnlyMode;

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }
        public DoctorVisitEditableCollection(INavigationContext navigationContext, List<DoctorVisitReport> visits, string incidentId) : base(navigationContext)
        {
            _doctorVisits = visits;
            _incidentId = incidentId;
            Refresh();
        }
        public DoctorVisitEditableCollection() : base(Common.Services.Default.NavigationContext.DesignContext()) { }
        protected override void UpdateItem(DoctorVisitReportViewModel item)
        {
            RaiseCommandChanges();
        }

        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            await GetVisitTypeLookup(token);
            // If the lookup was cancelled, failed to return data or had no limitation entries, no
            // rows are added, even when saved visits exist.
            if (_visitLimitation != null && _visitLimitation.Any())
            {
                _visitLimitation.ForEach(x =>
                {
                    DoctorVisitReport savedItem = null;
                    if (_doctorVisits != null && _doctorVisits.Any())
                    {
                        // Takes the first saved visit whose LimitationId matches, so any later
                        // duplicate is ignored. Example: limitations A and B with one saved visit
                        // for B give two rows, and only row B carries saved ids and a type, while
                        // row A has nulls there.
                        savedItem = _doctorVisits.FirstOrDefault(y => y.LimitationId == x.Identifier);
                    }
                    // A new report object is built for every row, so the saved reports passed to
                    // the constructor are read but not edited.
                    Add(new DoctorVisitReportViewModel(new DoctorVisitReport()
                    {
                        ImrId = _incidentId,
                        MmrId = savedItem?.MmrId,
                        MmvId = savedItem?.MmvId,
                        LimitationId = x.Identifier,
                        Limitation = x.Description,
                        TypeId = savedItem?.TypeId,
                        Type = savedItem?.Type,
                    }, NavigationContext));
                });
            }
        }
        protected override void RaiseCommandChanges()
        {
            ExternalChanges?.Invoke();
        }
        private async Task GetVisitTypeLookup(System.Threading.CancellationToken token)
        {
            // Both codes are requested in one call, and the combined result is split by LookupCode
            // below.
            List<HazOccStatCodes> lookupCode = new List<HazOccStatCodes>() { HazOccStatCodes.MedType, HazOccStatCodes.MedLimitation };
            List<Lookup> result = null;
            try
            {
                result = await VMService.DataService.VesselHazoccService.GetHazOccStatLookup(lookupCode, token);
            }
            catch (OperationCanceledException) { }

            // A cancelled or empty lookup leaves result null or empty, so the earlier VisitType
            // and _visitLimitation lists are kept.
            if (result != null && result.Any())
            {
                VisitType = new List<Lookup>();
                VisitType.AddRange(result.Where(x => x.LookupCode == HazOccStatCodes.MedType.GetKeyValue()));
                _visitLimitation = new List<Lookup>();
                _visitLimitation.AddRange(result.Where(x => x.LookupCode == HazOccStatCodes.MedLimitation.GetKeyValue()));

            }
        }

    }
}

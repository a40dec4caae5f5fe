/*
 * Presents one OfficeUserDoctorsReport entity as bindable properties: each property reads from and
 * writes to the wrapped Entity, so edits land directly on the object that is later saved. A write
 * runs a Changing hook that may rewrite the value, then updates the entity only if the value
 * differs, marks the wrapper dirty, runs a Changed hook, and raises PropertyChanged. The
 * constructor gives the base class a fresh empty entity. Saving hands that same entity to the
 * hazard-occurrence data service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using Shared = EvraTo.Framework.Common.Model.Marine;
using SharedContract = EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Data.Common;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeUserDoctorsReportViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserDoctorsReport>
    {
        public string VesselId
        {
            // With no entity the getter yields null instead of throwing, so bindings show an empty
            // field.
            get { return Entity != null ? Entity.VesselId : null; }
            // When Entity is null the assignment is silently discarded, with no dirty mark and no
            // notification.
            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref so the hook can replace it before the comparison,
                    // for example by normalising text that is then stored instead of the raw
                    // input.
                    OnVesselIdChanging(ref value);
                    // The static Equals treats two nulls as equal and compares strings by value,
                    // so assigning the same text again leaves the dirty state and the Changed hook
                    // untouched.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // PropertyChanged is raised even when nothing changed. A binding whose value
                    // the Changing hook rewrote back to the stored one is still refreshed to show
                    // the stored value.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// The setters of MedicalManagerId, DoctorName, SymptomDescription, DoctorAddress and
        /// HospitalDetail follow the same hook, compare, dirty, notify order as VesselId.
        /// </summary>
        public string MedicalManagerId
        {
            get { return Entity != null ? Entity.MedicalManagerId : null; }
            set
            {
                if (Entity != null)
                {
                    OnMedicalManagerIdChanging(ref value);
                    if (!Equals(Entity.MedicalManagerId, value))
                    {
                        Entity.MedicalManagerId = value;
                        AddConditionalIsDirty();
                        OnMedicalManagerIdChanged();
                    }
                    RaisePropertyChanged(() => MedicalManagerId);
                }
            }
        }

        public string DoctorName
        {
            get { return Entity != null ? Entity.DoctorName : null; }
            set
            {
                if (Entity != null)
                {
                    OnDoctorNameChanging(ref value);
                    if (!Equals(Entity.DoctorName, value))
                    {
                        Entity.DoctorName = value;
                        AddConditionalIsDirty();
                        OnDoctorNameChanged();
                    }
                    RaisePropertyChanged(() => DoctorName);
                }
            }
        }

        public int? RestrictionDays
        {
            // default(int?) is null, so a missing entity and an unset day count look the same to a
            // binding.
            get { return Entity != null ? Entity.RestrictionDays : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnRestrictionDaysChanging(ref value);
                    // Worked example: with 3 stored, assigning 3 only raises PropertyChanged.
                    // Assigning 5 stores 5, marks dirty, calls OnRestrictionDaysChanged, then
                    // notifies. Assigning null over 3 counts as a change.
                    if (!Equals(Entity.RestrictionDays, value))
                    {
                        Entity.RestrictionDays = value;
                        AddConditionalIsDirty();
                        OnRestrictionDaysChanged();
                    }
                    RaisePropertyChanged(() => RestrictionDays);
                }
            }
        }

        public int? DisabilityDays
        {
            get { return Entity != null ? Entity.DisabilityDays : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnDisabilityDaysChanging(ref value);
                    if (!Equals(Entity.DisabilityDays, value))
                    {
                        Entity.DisabilityDays = value;
                        AddConditionalIsDirty();
                        OnDisabilityDaysChanged();
                    }
                    RaisePropertyChanged(() => DisabilityDays);
                }
            }
        }

        public bool HospitalisationRequired
        {
            // Without an entity this reports false, which cannot be told apart from a stored
            // false.
            get { return Entity != null ? Entity.HospitalisationRequired : false; }
            set
            {
                if (Entity != null)
                {
                    OnHospitalisationRequiredChanging(ref value);
                    // Both bools are boxed for Equals, which still compares them by value.
                    if (!Equals(Entity.HospitalisationRequired, value))
                    {
                        Entity.HospitalisationRequired = value;
                        AddConditionalIsDirty();
                        OnHospitalisationRequiredChanged();
                    }
                    RaisePropertyChanged(() => HospitalisationRequired);
                }
            }
        }

        public string SymptomDescription
        {
            get { return Entity != null ? Entity.SymptomDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnSymptomDescriptionChanging(ref value);
                    if (!Equals(Entity.SymptomDescription, value))
                    {
                        Entity.SymptomDescription = value;
                        AddConditionalIsDirty();
                        OnSymptomDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SymptomDescription);
                }
            }
        }

        public string DoctorAddress
        {
            get { return Entity != null ? Entity.DoctorAddress : null; }
            set
            {
                if (Entity != null)
                {
                    OnDoctorAddressChanging(ref value);
                    if (!Equals(Entity.DoctorAddress, value))
                    {
                        Entity.DoctorAddress = value;
                        AddConditionalIsDirty();
                        OnDoctorAddressChanged();
                    }
                    RaisePropertyChanged(() => DoctorAddress);
                }
            }
        }

        public string HospitalDetail
        {
            get { return Entity != null ? Entity.HospitalDetail : null; }
            set
            {
                if (Entity != null)
                {
                    OnHospitalDetailChanging(ref value);
                    if (!Equals(Entity.HospitalDetail, value))
                    {
                        Entity.HospitalDetail = value;
                        AddConditionalIsDirty();
                        OnHospitalDetailChanged();
                    }
                    RaisePropertyChanged(() => HospitalDetail);
                }
            }
        }

        /// <summary>
        /// The wrapper always starts with a new, empty report rather than a passed-in one, and the
        /// boolean flags go straight to the base constructor. isStartMarkingDirty is the only one
        /// the caller chooses.
        /// </summary>
        public OfficeUserDoctorsReportViewModel(INavigationContext context,
                                bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserDoctorsReport(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor, so
            // hooks can already read and set the properties against the new entity.
            OnCreated();
            OnInitialised();
        }

        #region Partial Method Hooks

        /// <summary>
        /// The override supplies the base class's save step. It receives the entity and
        /// cancellation token from the caller and returns the service response unchanged, with no
        /// local dirty reset or result handling.
        /// </summary>
        protected override async Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserDoctorsReport>> ExecuteSave(EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserDoctorsReport entity, System.Threading.CancellationToken token)
        {
            // Cancellation is only forwarded, so whether a cancelled save stops early depends on
            // the service.
            UpdateResponse<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserDoctorsReport> response = await VMService.DataService.VesselHazoccService.SaveOfficeUserDoctorsReport(entity, token);
            return response;
        }

        #endregion
        /// <summary>
        /// Each property has a Changing hook, which takes the incoming value by ref, and a Changed
        /// hook with no arguments. If no part of the class implements a hook, its call and argument
        /// evaluation are dropped, and the setter behaves as a plain pass-through.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnMedicalManagerIdChanging(ref string value);
        partial void OnMedicalManagerIdChanged();
        partial void OnDoctorNameChanging(ref string value);
        partial void OnDoctorNameChanged();
        partial void OnRestrictionDaysChanging(ref int? value);
        partial void OnRestrictionDaysChanged();
        partial void OnDisabilityDaysChanging(ref int? value);
        partial void OnDisabilityDaysChanged();
        /// <summary>
        /// The bool hook can flip HospitalisationRequired before comparison. A hook that always
        /// forces true turns a false assignment over a stored true into a no-op that only notifies.
        /// </summary>
        partial void OnHospitalisationRequiredChanging(ref bool value);
        partial void OnHospitalisationRequiredChanged();
        partial void OnSymptomDescriptionChanging(ref string value);
        partial void OnSymptomDescriptionChanged();
        partial void OnDoctorAddressChanging(ref string value);
        partial void OnDoctorAddressChanged();
        partial void OnHospitalDetailChanging(ref string value);
        partial void OnHospitalDetailChanged();
    }
}

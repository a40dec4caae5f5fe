/*
 * Wraps a PassengerTreatmentDetail record for editing. Every property reads from the wrapped
 * Entity, and its setter writes back, calls AddConditionalIsDirty only when object.Equals reports
 * a real change, and then raises property change whether or not anything changed. Both
 * constructors pass the entity to the base first and then register the validation rules, so the
 * rules exist for the instance's whole life. Some setters also call a partial hook after a real
 * change so another part of this class can react. ExecuteSave hands the entity to
 * VesselHazoccService.SavePassengerTreatmentDetail.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PassengerTreatmentDetailViewModel : BaseEntityWrapper<PassengerTreatmentDetail>
    {
        #region Constructor

        /// <summary>
        /// Starts from a freshly constructed PassengerTreatmentDetail and passes true as the base's
        /// third argument, while the other constructor passes false. isStartMarkingDirty is
        /// forwarded unchanged in both.
        /// </summary>
        public PassengerTreatmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new PassengerTreatmentDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity rather than creating one. As in the other constructor,
        /// validations are registered only after the base constructor has run.
        /// </summary>
        public PassengerTreatmentDetailViewModel(PassengerTreatmentDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [external changes]. 
        /// These are the changes made in the form that should be sent back to the main form.
        /// </summary>
        public Action ExternalChanges;

        #endregion Events

        #region Properties

        /// <summary>
        /// Every property follows one pattern. With no Entity, the getter yields null and the
        /// setter does nothing, not even a notification. Otherwise the notification fires on each
        /// set, and AddConditionalIsDirty runs only for a differing value, so setting the same text
        /// twice flags a change once.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string IdpId
        {
            get => Entity?.IdpId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IdpId, value))
                    {
                        Entity.IdpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IdpId);
                }
            }
        }

        public string MedicalManagerId
        {
            get => Entity?.MedicalManagerId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedicalManagerId, value))
                    {
                        Entity.MedicalManagerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MedicalManagerId);
                }
            }
        }

        /// <summary>
        /// Besides the common pattern, a real change calls OnInjuryDetailChanged. This property
        /// also carries a validation rule that rejects null, empty or whitespace-only text.
        /// </summary>
        public string InjuryDetail
        {
            get => Entity?.InjuryDetail;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InjuryDetail, value))
                    {
                        Entity.InjuryDetail = value;
                        AddConditionalIsDirty();
                        OnInjuryDetailChanged();
                    }

                    RaisePropertyChanged(() => InjuryDetail);
                }
            }
        }

        public string InjuryTreatment
        {
            get => Entity?.InjuryTreatment;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InjuryTreatment, value))
                    {
                        Entity.InjuryTreatment = value;
                        AddConditionalIsDirty();
                        OnInjuryTreatmentChanged();
                    }

                    RaisePropertyChanged(() => InjuryTreatment);
                }
            }
        }

        public string DisembarkedPortId
        {
            get => Entity?.DisembarkedPortId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisembarkedPortId, value))
                    {
                        Entity.DisembarkedPortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisembarkedPortId);
                }
            }
        }

        public string DisembarkedPortName
        {
            get => Entity?.DisembarkedPortName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisembarkedPortName, value))
                    {
                        Entity.DisembarkedPortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisembarkedPortName);
                }
            }
        }

        public string DisembarkedCountryCode
        {
            get => Entity?.DisembarkedCountryCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisembarkedCountryCode, value))
                    {
                        Entity.DisembarkedCountryCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisembarkedCountryCode);
                }
            }
        }

        /// <summary>
        /// object.Equals on the nullable date treats two nulls as equal and compares values
        /// otherwise, so reassigning the same moment neither marks dirty nor calls
        /// OnDisembarkedDateChanged.
        /// </summary>
        public DateTime? DisembarkedDate
        {
            get => Entity?.DisembarkedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisembarkedDate, value))
                    {
                        Entity.DisembarkedDate = value;
                        AddConditionalIsDirty();
                        OnDisembarkedDateChanged();
                    }

                    RaisePropertyChanged(() => DisembarkedDate);
                }
            }
        }

        /// <summary>
        /// With no Entity the getter reports false, which cannot be told apart from an entity whose
        /// flag is false.
        /// </summary>
        public bool SentToShoreDoctor
        {
            get => Entity == null ? false : Entity.SentToShoreDoctor;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SentToShoreDoctor, value))
                    {
                        Entity.SentToShoreDoctor = value;
                        AddConditionalIsDirty();
                        OnSentToShoreDoctorChanged();
                    }

                    RaisePropertyChanged(() => SentToShoreDoctor);
                }
            }
        }

        public bool XRaysRecommended
        {
            get => Entity == null ? false : Entity.XRaysRecommended;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.XRaysRecommended, value))
                    {
                        Entity.XRaysRecommended = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => XRaysRecommended);
                }
            }
        }

        public string TestResult
        {
            get => Entity?.TestResult;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TestResult, value))
                    {
                        Entity.TestResult = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TestResult);
                }
            }
        }

        /// <summary>
        /// A real change calls OnDoctorNameAndAddressChanged, as Remarks does with
        /// OnRemarksChanged.
        /// </summary>
        public string DoctorNameAndAddress
        {
            get => Entity?.DoctorNameAndAddress;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DoctorNameAndAddress, value))
                    {
                        Entity.DoctorNameAndAddress = value;
                        AddConditionalIsDirty();
                        OnDoctorNameAndAddressChanged();
                    }

                    RaisePropertyChanged(() => DoctorNameAndAddress);
                }
            }
        }

        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// The start date has no rule of its own. It is read by the rule on IncapacityReturnDate,
        /// which compares the two dates.
        /// </summary>
        public DateTime? IncapacityStartDate
        {
            get => Entity?.IncapacityStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncapacityStartDate, value))
                    {
                        Entity.IncapacityStartDate = value;
                        AddConditionalIsDirty();
                        OnIncapacityStartDateChanged();
                    }

                    RaisePropertyChanged(() => IncapacityStartDate);
                }
            }
        }

        /// <summary>
        /// A real change calls OnIncapacityReturnDateChanged. The validation attached to this
        /// property is where the start and return dates are checked against each other.
        /// </summary>
        public DateTime? IncapacityReturnDate
        {
            get => Entity?.IncapacityReturnDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncapacityReturnDate, value))
                    {
                        Entity.IncapacityReturnDate = value;
                        AddConditionalIsDirty();
                        OnIncapacityReturnDateChanged();
                    }

                    RaisePropertyChanged(() => IncapacityReturnDate);
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Awaits the service save with the given entity and token, passing false as its second
        /// argument, and returns the service's response unchanged. A cancelled token or a failing
        /// call surfaces through the awaited task.
        /// </summary>
        protected async override Task<UpdateResponse<PassengerTreatmentDetail>> ExecuteSave(PassengerTreatmentDetail entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SavePassengerTreatmentDetail(entity, false, token);
        }

        /// <summary>
        /// Runs from both constructors, so every instance gets the same set of rules.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule is tied to one property and returns a message when its check fails and
        /// string.Empty otherwise. The checks read the view model properties, so with no Entity
        /// they see null, and the two blank-text rules then report their messages.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => InjuryDetail, () => { return string.IsNullOrWhiteSpace(InjuryDetail) ? "Details of injury cannot be blank." : string.Empty; });
            AddPropertyValidation(() => InjuryTreatment, () => { return string.IsNullOrWhiteSpace(InjuryTreatment) ? "Details of treatment cannot be blank." : string.Empty; });
            // The comparison is on nullable dates, so when either date is missing it yields false
            // and no message is given. With a return date two days before the start date it is
            // true and the message appears. Equal dates pass.
            AddPropertyValidation(() => IncapacityReturnDate, () => { return (IncapacityReturnDate < IncapacityStartDate) ? "Return date cannot be earlier than start date." : string.Empty; });
        }

        /// <summary>
        /// Invokes ExternalChanges only when a handler is assigned, since calling a null delegate
        /// would throw NullReferenceException.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        #endregion Methods
        /// <summary>
        /// C# drops calls to partial methods that no part of the class implements, so these hooks
        /// do nothing unless another declaration of this partial class defines them. Each is called
        /// only after the entity field has changed and AddConditionalIsDirty has run, but before
        /// the notification.
        /// </summary>
        partial void OnInjuryDetailChanged();
        partial void OnInjuryTreatmentChanged();
        partial void OnDisembarkedDateChanged();
        partial void OnSentToShoreDoctorChanged();
        partial void OnDoctorNameAndAddressChanged();
        partial void OnRemarksChanged();
        partial void OnIncapacityStartDateChanged();
        partial void OnIncapacityReturnDateChanged();
    }
}

/*
 * Lists the kinds of task that can be set for a user, each tagged with a display Name and a string
 * KeyValue. The integers are implicit, 0 to 35 in declaration order, while the keys rise in steps
 * of five or ten. Past the first member the integer and the key never agree, so neither can stand
 * in for the other.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum UserTaskTypes
    {
        /// <summary>
        /// The only member whose integer and key are equal, both 0, and so also the value of a
        /// default UserTaskTypes.
        /// </summary>
        [EnumValueData(Name = "Complete Online Training", KeyValue = "0")]
        CompleteOnLineTraining,

        /// <summary>
        /// Integer 1 but key "5": casting the number 5 to this enum gives ContactCrewOffice, whose
        /// key is "50", so a stored key cannot be turned into a member by a cast.
        /// </summary>
        [EnumValueData(Name = "Webinar Booking", KeyValue = "5")]
        WebinarBooking,

        [EnumValueData(Name = "BookShore Based Training", KeyValue = "10")]
        BookShoreBasedTraining,

        [EnumValueData(Name = "Read Onboarding Documents", KeyValue = "20")]
        ReadOnboardingDocuments,

        /// <summary>
        /// Keys jump from "20" to "40" here, leaving 30 unused, and later jumps leave 240 and 360
        /// unused too, so the keys do not form a dense range.
        /// </summary>
        [EnumValueData(Name = "Renew Document", KeyValue = "40")]
        RenewDocument,

        [EnumValueData(Name = "Contact Crew Office", KeyValue = "50")]
        ContactCrewOffice,

        [EnumValueData(Name = "Visa Appointment", KeyValue = "60")]
        VisaAppointment,

        [EnumValueData(Name = "Accept/Reject New Contract Proposal", KeyValue = "70")]
        AcceptRejectNewContractProposal,

        [EnumValueData(Name = "Contact Crew Manager", KeyValue = "80")]
        ContactCrewManager,

        [EnumValueData(Name = "Obtain your certificate of competency", KeyValue = "90")]
        ObtainCertificateOfCompetency,

        [EnumValueData(Name = "Organise a recruitment appointment", KeyValue = "100")]
        OrganiseRecruitmentAppointment,

        [EnumValueData(Name = "Visit Office", KeyValue = "110")]
        VisitOffice,

        [EnumValueData(Name = "Appraisal Meeting", KeyValue = "120")]
        AppraisalMeeting,

        [EnumValueData(Name = "Update Availability", KeyValue = "130")]
        UpdateAvailability,

        [EnumValueData(Name = "Promotion Interview", KeyValue = "140")]
        PromotionInterview,

        [EnumValueData(Name = "Medical Appointment", KeyValue = "150")]
        MedicalAppointment,

        [EnumValueData(Name = "HelloSign Link", KeyValue = "160")]
        HelloSignLink,

        [EnumValueData(Name = "Complete your shore based training", KeyValue = "170")]
        CompleteShoreBasedTraining,

        [EnumValueData(Name = "Contact the training center", KeyValue = "180")]
        ContactTrainingCenter,

        [EnumValueData(Name = "Upload a document", KeyValue = "190")]
        UploadDocument,

        [EnumValueData(Name = "Book a new travel arrangment", KeyValue = "200")]
        BookNewTravelArrangment,

        [EnumValueData(Name = "Book a medical", KeyValue = "210")]
        BookMedical,

        [EnumValueData(Name = "Book DA test", KeyValue = "220")]
        BookDATest,

        [EnumValueData(Name = "Book blood test", KeyValue = "230")]
        BookBloodTest,

        [EnumValueData(Name = "Update your PPE", KeyValue = "250")]
        UpdatePPE,

        [EnumValueData(Name = "Sign the contract online", KeyValue = "260")]
        SignContractOnline,

        [EnumValueData(Name = "Sign the contract offline", KeyValue = "270")]
        SignContractOffline,

        [EnumValueData(Name = "Attend DA test", KeyValue = "280")]
        AttendDATest,

        [EnumValueData(Name = "Attend the blood test", KeyValue = "290")]
        AttendBloodTest,

        [EnumValueData(Name = "Debriefing Appointment", KeyValue = "300")]
        DebriefingAppointment,

        [EnumValueData(Name = "Confirm Availability", KeyValue = "310")]
        ConfirmAvailability,

        [EnumValueData(Name = "Validate seafarer document", KeyValue = "320")]
        ValidateSeafarerDocument,

        [EnumValueData(Name = "Book appointment for seafarer", KeyValue = "330")]
        BookAppointmentForSeafarer,

        [EnumValueData(Name = "Book a disembarkation meeting for seafarer", KeyValue = "340")]
        BookDisembarkationMeetingForSeafarer,

        [EnumValueData(Name = "Contact seafarer to confirm safe return home", KeyValue = "350")]
        ContactSeafarerToConfirmSafeReturnHome,

        /// <summary>
        /// The last member, integer 35 with key "370". Inserting a member above it shifts its
        /// integer and every later integer but leaves every key unchanged; a member added after it
        /// takes 36.
        /// </summary>
        [EnumValueData(Name = "Document and Certificate Compliance", KeyValue = "370")]
        DocumentAndCertificateCompliance,
    }
}

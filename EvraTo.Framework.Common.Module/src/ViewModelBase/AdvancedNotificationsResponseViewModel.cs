/*
 * Wraps a notification response entity for display and editing. Stored fields pass through to
 * Entity: they mark the record dirty only on a real change and notify on every set. A few
 * read-only properties derive display values on each read. StatusCode reduces the deleted flag and
 * Status to a short code, StatusColorCode maps that code to a KPI colour, and StatusDescription
 * gives the matching text. CertifiedByFullName joins the certifier's name parts and rank into one
 * line.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Framework;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Resource;
    using System;
    using System.Windows;
    using EvraTo.DataServices.Shared.Contracts;

    public partial class AdvancedNotificationsResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.AdvancedNotificationsResponse>
    {       
        /// <summary>
        /// Maps the short status code to a KPI colour; pending, approval in progress and reopened
        /// all share Average, and a null or unknown code falls through to Good.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI StatusColorCode
        {
            get
            {
                // The colour comes from StatusCode rather than Status, so a deleted record shows
                // as Deleted whatever its status.
                switch (this.StatusCode)
                {
                    case "A":
                        return EvraTo.Framework.Common.Model.KPI.Good;

                    case "P":
                        return EvraTo.Framework.Common.Model.KPI.Average;

                    case "AP":
                        return EvraTo.Framework.Common.Model.KPI.Average;

                    case "RO":
                        return EvraTo.Framework.Common.Model.KPI.Average;

                    case "D":
                        return EvraTo.Framework.Common.Model.KPI.Deleted;

                    default:
                        return EvraTo.Framework.Common.Model.KPI.Good;
                }
            }
        }

        /// <summary>
        /// Deleted takes precedence over any status, so a deleted record reports "D" whatever its
        /// Status holds; any status not listed yields null.
        /// </summary>
        public System.String StatusCode
        {
            get
            {
                // This check comes before any Status comparison, so the deleted flag decides the
                // code first.
                if (this.IsDeleted)
                {
                    return "D";
                }

                // Four Status members are recognised, and each is compared in turn until one
                // matches.
                if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Pending)
                {
                    return "P";
                }

                else if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.ApprovalInProgress)
                {
                    return "AP";
                }
                else if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Reopened)
                {
                    return "RO";
                }
                else if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Approved)
                {
                    return "A";
                }
                // Any other status, including the enum default that the getter reports without an
                // entity, ends here.
                return null;
            }
        }

        /// <summary>
        /// Same precedence as StatusCode: the deleted flag wins and returns a fixed text instead of
        /// an enum description.
        /// </summary>
        public System.String StatusDescription
        {
            get
            {
                if (this.IsDeleted == true)
                {
                    return "Deleted";
                }

                if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Pending)
                {
                    // The display text comes from the enum's description through EnumsHelper, not
                    // from a fixed string.
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Pending);
                }
                else if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.ApprovalInProgress)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.ApprovalInProgress);
                }
                else if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Reopened)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Reopened);
                }
                else if (this.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Approved)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Approved);
                }

                // This returns null in the same cases where StatusCode returns null.
                return null;
            }
        }

        /// <summary>
        /// Parts are appended only when not blank, so a missing first name leaves a leading space,
        /// e.g. " Smith, Master", and with no parts the result is an empty string rather than null.
        /// </summary>
        public System.String CertifiedByFullName
        {
            get
            {
                // Blank or whitespace-only parts count as missing and are left out.
                bool isFistNameAdded = !string.IsNullOrWhiteSpace(this.CertififerFirstName);
                bool isLastNameAdded = !string.IsNullOrWhiteSpace(this.CertifierLastName);
                bool isRankAdded = !string.IsNullOrWhiteSpace(this.CertifiedByRankDescription);
                // Traced through the steps below, "First", "Last" and "Rank" give "First Last,
                // Rank"; with only a rank the result is ", Rank".
                string fullName = "";
                if (isFistNameAdded)
                {
                    fullName = this.CertififerFirstName;
                }

                if (isLastNameAdded)
                {
                    // The space is added whether or not a first name came before it.
                    fullName = fullName + " " + this.CertifierLastName;
                }

                if (isRankAdded)
                {
                    // The rank always follows a comma and a space, even when no name part was
                    // added.
                    fullName = fullName + ", " + this.CertifiedByRankDescription;
                }

                return fullName;
            }
        }        

        /// <summary>
        /// Setters below do nothing without an Entity; the dirty flag is only raised on a real
        /// change, while the property-changed notification is raised on every set.
        /// </summary>
        public System.DateTime ArrivalDate
        {
            // Without an entity this returns DateTime's default value, not null, because the type
            // is not nullable.
            get { return this.Entity == null ? default(System.DateTime) : this.Entity.ArrivalDate; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both values, so equal dates compare by value and
                    // re-setting the same date does not mark the record dirty.
                    if (!object.Equals(this.Entity.ArrivalDate, value))
                    {
                        this.Entity.ArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ArrivalDate);
                }
            }
        }

        /// <summary>
        /// Null is a valid value here and compares equal to null, so clearing twice marks dirty
        /// only once.
        /// </summary>
        public System.Nullable<int> NotificationDays
        {
            get { return this.Entity == null ? default(System.Nullable<int>) : this.Entity.NotificationDays; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NotificationDays, value))
                    {
                        this.Entity.NotificationDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NotificationDays);
                }
            }
        }

        public System.DateTime CreatedDate
        {
            get { return this.Entity == null ? default(System.DateTime) : this.Entity.CreatedDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Equal dates compare by value after boxing, so setting the same creation date
                    // again leaves the record clean.
                    if (!object.Equals(this.Entity.CreatedDate, value))
                    {
                        this.Entity.CreatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CreatedDate);
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus Status
        {
            // Without an entity this returns the enum's default value, which StatusCode and
            // StatusDescription then treat like any unlisted status.
            get { return Entity != null ? Entity.Status : default(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus); }
            set
            {
                if (Entity != null)
                {
                    // Enum values are compared by value after boxing, so setting the current
                    // status again does not mark the record dirty.
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// StatusCode, StatusDescription and, through them, StatusColorCode all read this flag and
        /// give it priority over Status.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// This is the first of the three stored parts that CertifiedByFullName joins.
        /// </summary>
        public string CertififerFirstName
        {
            get { return Entity != null ? Entity.CertififerFirstName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertififerFirstName, value))
                    {
                        Entity.CertififerFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertififerFirstName);
                }
            }
        }

        /// <summary>
        /// Used by CertifiedByFullName, which prefixes it with a space.
        /// </summary>
        public string CertifierLastName
        {
            get { return Entity != null ? Entity.CertifierLastName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertifierLastName, value))
                    {
                        Entity.CertifierLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertifierLastName);
                }
            }
        }

        /// <summary>
        /// CertifiedByFullName appends this after a comma.
        /// </summary>
        public string CertifiedByRankDescription
        {
            get { return Entity != null ? Entity.CertifiedByRankDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertifiedByRankDescription, value))
                    {
                        Entity.CertifiedByRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertifiedByRankDescription);
                }
            }
        }
        /// <summary>
        /// A plain pass-through to the entity with the same dirty-on-change rule as the other
        /// fields.
        /// </summary>
        public string EnnId
        {
            get { return Entity == null ? default(string) : Entity.EnnId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnnId, value))
                    {
                        Entity.EnnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnnId);
                }
            }
        }

        /// <summary>
        /// Stored and dirty-tracked like the other fields. This class reads it nowhere else.
        /// </summary>
        public string InitiatorRole
        {
            get { return Entity == null ? default(string) : Entity.InitiatorRole; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InitiatorRole, value))
                    {
                        Entity.InitiatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatorRole);
                }
            }
        }

        /// <summary>
        /// Only wraps the given entity. Unlike the waste details view model, it registers no
        /// validation rules.
        /// </summary>
        public AdvancedNotificationsResponseViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.AdvancedNotificationsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}

/*
 * Wraps a CrewPerformanceAppraisalDetailResponse entity for data binding. Each of the entity's
 * fields is exposed as a property that reads from and writes to the wrapped Entity held by
 * BaseEntityWrapper. Every setter follows one pattern. With no Entity, the value is dropped and
 * nothing is raised. Otherwise the entity field is written, AddConditionalIsDirty is called only
 * when Object.Equals reports a change, and RaisePropertyChanged fires in both cases.
 * AppraiserFullName is the one derived property, built from the two appraiser name fields on each
 * read.
 */
using System;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; every value lives on Entity, so changing the entity elsewhere
    /// changes what these getters return without any notification from this class.
    /// </summary>
    public class CrewPerformanceAppraisalDetailResponseViewModel : BaseEntityWrapper<CrewPerformanceAppraisalDetailResponse>
    {

        #region Properties

        /// <summary>
        /// Each property is a thin pass-through to the matching member of Entity; the setter
        /// pattern here repeats for every property down to SvlId, with only the name and type
        /// differing.
        /// </summary>
        public string CahId
        {
            // Getters return null instead of throwing when no entity is wrapped.
            get { return Entity != null ? Entity.CahId : null; }
            set
            {
                // A null Entity swallows the assignment: no write, no dirty marking and no change
                // notification.
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the same text again leaves the dirty state alone.
                    if (!Object.Equals(Entity.CahId, value))
                    {
                        Entity.CahId = value;
                        // Called after the entity field is written, so anything it inspects on
                        // Entity already sees the new value.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings are refreshed on
                    // every assignment.
                    RaisePropertyChanged(() => CahId);
                }
            }
        }
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        public DateTime? ReportDate
        {
            // The null-conditional read yields null both when Entity is null and when the stored
            // date is null, so the two cases cannot be told apart from here.
            get { return Entity?.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates box either to null or to the DateTime itself, so
                    // Object.Equals compares the actual date and time values rather than
                    // references.
                    if (!Object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }
        public string AfmId
        {
            get { return Entity != null ? Entity.AfmId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }
        public string FormName
        {
            get { return Entity != null ? Entity.FormName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);
                }
            }
        }
        public string Reason
        {
            get { return Entity != null ? Entity.Reason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        public DateTime? ReviewStartDate
        {
            get { return Entity?.ReviewStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReviewStartDate, value))
                    {
                        Entity.ReviewStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewStartDate);
                }
            }
        }
        public DateTime? ReviewEndDate
        {
            get { return Entity?.ReviewEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReviewEndDate, value))
                    {
                        Entity.ReviewEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewEndDate);
                }
            }
        }
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// Short code and description are separate fields on Entity; nothing in this class keeps
        /// them in step with StatusId, so each has to be set on its own.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public bool IsCompletedOnVessel
        {
            // Reports false when no entity is wrapped, the same as an entity whose flag is false.
            get { return Entity != null ? Entity.IsCompletedOnVessel : false; }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed on both sides, so the comparison is by value and a
                    // repeated true or false does not mark the entity dirty.
                    if (!Object.Equals(Entity.IsCompletedOnVessel, value))
                    {
                        Entity.IsCompletedOnVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompletedOnVessel);
                }
            }
        }
        public string AppraisedByFirstName
        {
            get { return Entity != null ? Entity.AppraisedByFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AppraisedByFirstName, value))
                    {
                        Entity.AppraisedByFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisedByFirstName);
                }
            }
        }
        public string AppraisedBySurname
        {
            get { return Entity != null ? Entity.AppraisedBySurname : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AppraisedBySurname, value))
                    {
                        Entity.AppraisedBySurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisedBySurname);
                }
            }
        }
        public string SvlId
        {
            get { return Entity != null ? Entity.SvlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        /// <summary>
        /// Read-only and computed on every get. The two name setters raise notification only for
        /// their own names, so a binding to this property is not told when they change.
        /// </summary>
        public string AppraiserFullName
        {
            get
            {
                // Surname comes first. 'Smith' and 'John' give 'Smith, John'. 'Smith' with a blank
                // first name gives 'Smith,' followed by two spaces. A blank surname with 'John'
                // gives 'John'. Two blanks give an empty string, never null.
                return
                    (string.IsNullOrWhiteSpace(AppraisedBySurname) ? (string.IsNullOrWhiteSpace(AppraisedByFirstName) ? "" : AppraisedByFirstName) :
                        AppraisedBySurname + ", " + (string.IsNullOrWhiteSpace(AppraisedByFirstName) ? " " : AppraisedByFirstName));
            }
        }

        #endregion

    }
}

/*
 * Wraps one crew row of a report response so a grid can bind to and edit it. Each entity-backed
 * property reads through to Entity and returns null, or false for IncludeInReport, when there is
 * no entity. Its setter writes only a changed value, marks the row dirty through
 * AddConditionalIsDirty and then raises change notification. SerialNumber, the selected status,
 * its id and the user comment live only in this wrapper, and only the status and the comment mark
 * the row dirty. The validation comment properties derive display text from the entity's
 * ValidationComments list.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper
{
    public class HobReportCrewDetailsResponseViewModel : BaseEntityWrapper<HobReportCrewDetailsResponse>
    {
        private int _serialNumber;
        private Lookup _selectedCrewReportStatus;
        private string _selectedCrewReportStatusId;
        private string _crewReportUserComment;

        /// <summary>
        /// Pattern shared by every entity-backed property below: with no Entity the setter does
        /// nothing and raises nothing; with an Entity, PropertyChanged is raised even when the
        /// value is unchanged, but AddConditionalIsDirty runs only on a real change.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares string values here, so writing the same text again does not
                    // mark the row dirty.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesName
        {
            get { return Entity != null ? Entity.VesName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string Rank
        {
            get { return Entity != null ? Entity.Rank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public string Pcn
        {
            get { return Entity != null ? Entity.Pcn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Pcn, value))
                    {
                        Entity.Pcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Pcn);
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
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string Gender
        {
            get { return Entity != null ? Entity.Gender : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gender);
                }
            }
        }


        /// <summary>
        /// For the nullable date, Equals treats two nulls as equal and compares set dates by value,
        /// so null to null counts as no change.
        /// </summary>
        public DateTime? DOB
        {
            get { return Entity != null ? Entity.DOB : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DOB, value))
                    {
                        Entity.DOB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DOB);
                }
            }
        }

        public bool IncludeInReport
        {
            // Without an entity this reads false rather than null, since the property is a
            // non-nullable bool.
            get { return Entity != null && Entity.IncludeInReport; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncludeInReport, value))
                    {
                        Entity.IncludeInReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeInReport);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get { return Entity != null ? Entity.SignOnDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? DueRelief
        {
            get { return Entity != null ? Entity.DueRelief : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueRelief, value))
                    {
                        Entity.DueRelief = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueRelief);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public HobReportCrewDetailsResponseViewModel(HobReportCrewDetailsResponse entity,
            INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing entities are passed to the base with false as the third argument, unlike the
        /// context-only constructor below, which creates a new response and passes true.
        /// </summary>
        public HobReportCrewDetailsResponseViewModel(HobReportCrewDetailsResponse entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public HobReportCrewDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a new empty response object, so the entity-backed getters see a non-null
        /// Entity.
        /// </summary>
        public HobReportCrewDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HobReportCrewDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity; the entity-backed getters and setters guard against a null Entity.
        /// </summary>
        public HobReportCrewDetailsResponseViewModel()
        {
        }

        public int SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                // Kept in this wrapper only and does not mark the row dirty.
                Set(() => this.SerialNumber, ref _serialNumber, value);
            }
        }

        public string ValidationComments
        {
            get
            {
                // Shows only the last comment's Reason; e.g. reasons "first" then "second" give
                // "second". Null when the list is null or empty.
                return (Entity != null && Entity.ValidationComments != null && Entity.ValidationComments.Any()) ? Entity.ValidationComments.LastOrDefault().Reason : null;
            }
        }

        public bool IsValidationCommentVCalloutVisible
        {
            get
            {
                // True only with two or more comments; with exactly one, ValidationComments
                // already shows its only reason.
                return Entity != null && Entity.ValidationComments != null && Entity.ValidationComments.Count > 1;
            }
        }

        public string ValidationCommentsNotes
        {
            get
            {
                // Each reason is prefixed with "- " and joined with Environment.NewLine; e.g.
                // reasons "first" and "second" give the two lines "- first" and "- second".
                return (Entity != null && Entity.ValidationComments != null && Entity.ValidationComments.Any()) ? string.Join(Environment.NewLine, Entity.ValidationComments.Select(x => ("- " + x.Reason)).ToList()) : null;
            }
        }

        public Lookup SelectedCrewReportStatus
        {
            get { return _selectedCrewReportStatus; }
            set
            {
                // A changed status marks the row dirty; setting the same status again does not.
                if (Set(() => this.SelectedCrewReportStatus, ref _selectedCrewReportStatus, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        public string SelectedCrewReportStatusId
        {
            get { return _selectedCrewReportStatusId; }
            set
            {
                // Unlike the status itself, setting the id does not mark the row dirty and is not
                // kept in step with SelectedCrewReportStatus here.
                Set(() => this.SelectedCrewReportStatusId, ref _selectedCrewReportStatusId, value);
            }
        }

        public string CrewReportUserComment
        {
            get { return _crewReportUserComment; }
            set
            {
                // A changed comment marks the row dirty; setting the same text again does not.
                if (Set(() => this.CrewReportUserComment, ref _crewReportUserComment, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        public override void Cleanup()
        {
            // Adds nothing to the base cleanup.
            base.Cleanup();
        }
    }
}

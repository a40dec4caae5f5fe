/*
 * Wraps a CloseHazoccActionRequest entity so the closing of a hazardous-occurrence action can be
 * edited and checked. It pairs pass-through entity properties with state held only in the view
 * model, and that state decides which closure fields are required. Both constructors call
 * OnInitialised, which registers one validation rule for each checked property; each rule returns
 * an error message, or an empty string when the value passes. The rules read the three
 * responsibility flags and CrewNotFound to choose between a crew pick, typed crew names and rank,
 * an office user, or third-party details. ClosureDate is bounded below by IncidentDate and
 * ActionDate, which the caller supplies.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CloseHazoccActionRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.HazardousOccurrences.CloseHazoccActionRequest>
    {
        /// <summary>
        /// Wraps an existing request and registers the validation rules through OnInitialised, as
        /// the other constructor also does.
        /// </summary>
        public CloseHazoccActionRequestViewModel(EvraTo.Contracts.Custom.HazardousOccurrences.CloseHazoccActionRequest entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Crew id picked from a list; required only when ship staff is selected and CrewNotFound
        /// is false.
        /// </summary>
        private string _newCrewId;
        /// <summary>
        /// When true, the crew member is entered by hand, so first name, last name and rank become
        /// required instead of NewCrewId.
        /// </summary>
        private bool _crewNotFound;
        /// <summary>
        /// Responsibility flags; each one turns on its own group of required-field rules in
        /// AddValidations. If more than one is true, the rules of every true flag apply together.
        /// </summary>
        private bool _isShipStaffSelected;
        private bool _isOfficeSelected;
        private bool _isThirdPartySelected;

        /// <summary>
        /// Typed crew names are held only in the view model; these setters do not write them to the
        /// entity's ActionClosedByFirstName or ActionClosedByLastName.
        /// </summary>
        private string _crewFirstName;
        private string _crewLastName;

        /// <summary>
        /// Third-party names, also held only in the view model, are required when
        /// IsThirdPartySelected is true.
        /// </summary>
        private string _thirdPartyFirstName;
        private string _thirdPartyLastName;

        /// <summary>
        /// Lower bounds for ClosureDate, set by the caller; when either is null its check is
        /// skipped.
        /// </summary>
        private DateTime? _incidentDate;
        private DateTime? _actionDate;


        private void OnInitialised()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            // ClosureDate is required and may not fall before either bound. The incident check
            // compares full date-times, while the action check compares calendar dates only. With
            // IncidentDate 10 Mar 14:00 and ClosureDate 10 Mar 09:00, the first check fails. With
            // ActionDate 10 Mar 14:00 and the same closure, the second check passes, because both
            // values reduce to 10 Mar.
            AddPropertyValidation(() => ClosureDate, () =>
            {
                // A null closure date fails here first, so the later .Value reads never see null.
                if (!ClosureDate.HasValue) return Messages.DateBlankMessage;
                if (this.IncidentDate.HasValue && (this.ClosureDate < this.IncidentDate)) return string.Format("Action close date cannot be before incident date {0:dd MMM yyyy}", this.IncidentDate.Value);
                if (this.ActionDate.HasValue && (this.ClosureDate.Value.Date < this.ActionDate.Value.Date)) return string.Format("Action close date cannot be before action created date {0:dd MMM yyyy}", this.ActionDate.Value);
                return string.Empty;
            });

           

            // Responsibility is required whatever flags are set.
            AddPropertyValidation(() => VlkIdClosedBy, () =>
            {

                if (string.IsNullOrWhiteSpace(VlkIdClosedBy)) return "Select Responsibility.";

                return string.Empty;
            });


            // A crew selection is needed only for ship staff whose crew member was found. When
            // CrewNotFound is true, the name and rank rules below apply instead.
            AddPropertyValidation(() => NewCrewId, () =>
            {
                if (this.IsShipStaffSelected && !this.CrewNotFound  && string.IsNullOrWhiteSpace(this.NewCrewId)) return "Select Crew.";
                return string.Empty;
            });

            AddPropertyValidation(() => CrewFirstName, () =>
            {
                if (this.IsShipStaffSelected && this.CrewNotFound && string.IsNullOrWhiteSpace(this.CrewFirstName)) return "Enter Crew first name.";

                return string.Empty;
            });

            AddPropertyValidation(() => CrewLastName, () =>
            {
                if (this.IsShipStaffSelected && this.CrewNotFound && string.IsNullOrWhiteSpace(this.CrewLastName)) return "Enter Crew last name.";

                return string.Empty;
            });

            // Rank is read from the entity's ActionClosedByCrewRankId, while the crew names come
            // from view-model fields.
            AddPropertyValidation(() => ActionClosedByCrewRankId, () =>
            {
                if (this.IsShipStaffSelected && this.CrewNotFound && string.IsNullOrWhiteSpace(this.ActionClosedByCrewRankId)) return "Select Crew rank.";

                return string.Empty;
            });

            // An office closure needs a user id; no rule checks ActionClosedByRoleId.
            AddPropertyValidation(() => ActionClosedByUserId, () =>
            {
                if (this.IsOfficeSelected && string.IsNullOrWhiteSpace(this.ActionClosedByUserId)) return "Select User.";


                return string.Empty;
            });

            // A third-party closure needs a first name, a last name and a position; the names are
            // view-model fields and the position is on the entity.
            AddPropertyValidation(() => ThirdPartyFirstName, () =>
            {
                if (IsThirdPartySelected && string.IsNullOrWhiteSpace(this.ThirdPartyFirstName)) return "Enter third party first name.";

                return string.Empty;
            });

            AddPropertyValidation(() => ThirdPartyLastName, () =>
            {
                if (IsThirdPartySelected && string.IsNullOrWhiteSpace(this.ThirdPartyLastName)) return "Enter third party last name.";

                return string.Empty;
            });

            AddPropertyValidation(() => ActionClosedByThirdPartyPosition, () =>
            {
                if (IsThirdPartySelected && string.IsNullOrWhiteSpace(this.ActionClosedByThirdPartyPosition)) return "Enter third party position.";

                return string.Empty;
            });

            // Action taken and its description are required for every kind of closure, and
            // whitespace-only text counts as missing.
            AddPropertyValidation(() => ActionTaken, () =>
             {
                 if(string.IsNullOrWhiteSpace(this.ActionTaken)) return "Enter action taken.";

                 return string.Empty;
             });

            AddPropertyValidation(() => ActionTakenDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(this.ActionTakenDescription)) return "Enter action taken description.";

                return string.Empty;
            });
        }

        #region Properties
        /// <summary>
        /// Pass-through to the entity. The getter yields null when no entity is attached, and the
        /// setter ignores the value in that case. A value that differs by object.Equals is written
        /// and marks the wrapper through AddConditionalIsDirty. PropertyChanged is raised even when
        /// the value is unchanged. The entity-backed properties below follow the same pattern.
        /// </summary>
        public System.String VlkIdClosedBy
        {
            get
            {
                return (Entity != null) ? Entity.VlkIdClosedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdClosedBy, value))
                    {
                        Entity.VlkIdClosedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkIdClosedBy);
                }
            }
        }
        /// <summary>
        /// default(DateTime?) is null, so a missing entity reads the same as an unset date and
        /// fails the ClosureDate rule.
        /// </summary>
        public System.Nullable<System.DateTime> ClosureDate
        {
            get
            {
                return (Entity != null) ? Entity.ClosureDate : default(System.Nullable<System.DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosureDate, value))
                    {
                        Entity.ClosureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClosureDate);
                }
            }
        }
        public System.String ActionTaken
        {
            get
            {
                return (Entity != null) ? Entity.ActionTaken : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionTaken, value))
                    {
                        Entity.ActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionTaken);
                }
            }
        }
        /// <summary>
        /// No rule in AddValidations checks this value; it uses the same pass-through pattern.
        /// </summary>
        public System.String ActionClosedByCrwId
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByCrwId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByCrwId, value))
                    {
                        Entity.ActionClosedByCrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByCrwId);
                }
            }
        }
        /// <summary>
        /// ActionClosedByCrwIdTp has no validation rule either.
        /// </summary>
        public System.String ActionClosedByCrwIdTp
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByCrwIdTp : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByCrwIdTp, value))
                    {
                        Entity.ActionClosedByCrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByCrwIdTp);
                }
            }
        }
        /// <summary>
        /// Required when ship staff is selected and CrewNotFound is true.
        /// </summary>
        public System.String ActionClosedByCrewRankId
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByCrewRankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByCrewRankId, value))
                    {
                        Entity.ActionClosedByCrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByCrewRankId);
                }
            }
        }
        /// <summary>
        /// These entity-side closer names are separate from CrewFirstName and ThirdPartyFirstName;
        /// neither set of setters updates the other.
        /// </summary>
        public System.String ActionClosedByFirstName
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByFirstName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByFirstName, value))
                    {
                        Entity.ActionClosedByFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByFirstName);
                }
            }
        }
        public System.String ActionClosedByLastName
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByLastName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByLastName, value))
                    {
                        Entity.ActionClosedByLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByLastName);
                }
            }
        }
        public System.String ActionClosedByUserId
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByUserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByUserId, value))
                    {
                        Entity.ActionClosedByUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByUserId);
                }
            }
        }
        public System.String ActionClosedByRoleId
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByRoleId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByRoleId, value))
                    {
                        Entity.ActionClosedByRoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByRoleId);
                }
            }
        }
        public System.String ActionClosedByThirdPartyPosition
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByThirdPartyPosition : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByThirdPartyPosition, value))
                    {
                        Entity.ActionClosedByThirdPartyPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByThirdPartyPosition);
                }
            }
        }
        /// <summary>
        /// No rule checks this name; it is stored as given.
        /// </summary>
        public System.String ActionClosedByName
        {
            get
            {
                return (Entity != null) ? Entity.ActionClosedByName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionClosedByName, value))
                    {
                        Entity.ActionClosedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionClosedByName);
                }
            }
        }
        public System.String ActionTakenDescription
        {
            get
            {
                return (Entity != null) ? Entity.ActionTakenDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionTakenDescription, value))
                    {
                        Entity.ActionTakenDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionTakenDescription);
                }
            }
        }
        #endregion //End of Properties

        #region Constructor
        /// <summary>
        /// Creates a fresh request entity for the base to wrap, passing different flags than the
        /// wrapping constructor, then registers the same validation rules.
        /// </summary>
        public CloseHazoccActionRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new EvraTo.Contracts.Custom.HazardousOccurrences.CloseHazoccActionRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();

        }
        #endregion




        /// <summary>
        /// Plain view-model property. It assigns the backing field and raises PropertyChanged on
        /// every set, with no equality check and no dirty marking, so entering these values does
        /// not by itself mark the entity as changed.
        /// </summary>
        public string NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                _newCrewId = value;
                RaisePropertyChanged(() => NewCrewId);
            }
        }

        /// <summary>
        /// Switching this flag changes which crew rules fail; the rule lambdas read its current
        /// value each time they run.
        /// </summary>
        public bool CrewNotFound
        {
            get { return _crewNotFound; }
            set
            {
                _crewNotFound = value;
                RaisePropertyChanged(() => CrewNotFound);
            }
        }

        /// <summary>
        /// Selecting ship staff turns on the NewCrewId rule, or the name and rank rules when
        /// CrewNotFound is also true.
        /// </summary>
        public bool IsShipStaffSelected
        {
            get { return _isShipStaffSelected; }
            set
            {
                _isShipStaffSelected = value;
                RaisePropertyChanged(() => IsShipStaffSelected);
            }
        }

        public bool IsOfficeSelected
        {
            get { return _isOfficeSelected; }
            set
            {
                _isOfficeSelected = value;
                RaisePropertyChanged(() => IsOfficeSelected);
            }
        }

        /// <summary>
        /// Turns on the third-party first name, last name and position rules.
        /// </summary>
        public bool IsThirdPartySelected
        {
            get { return _isThirdPartySelected; }
            set
            {
                _isThirdPartySelected = value;
                RaisePropertyChanged(() => IsThirdPartySelected);
            }
        }

        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set
            {
                _crewFirstName = value;
                RaisePropertyChanged(() => CrewFirstName);
            }
        }

        public string CrewLastName
        {
            get { return _crewLastName; }
            set
            {
                _crewLastName = value;
                RaisePropertyChanged(() => CrewLastName);
            }
        }

        public string ThirdPartyFirstName
        {
            get { return _thirdPartyFirstName; }
            set
            {
                _thirdPartyFirstName = value;
                RaisePropertyChanged(() => ThirdPartyFirstName);
            }
        }

        public string ThirdPartyLastName
        {
            get { return _thirdPartyLastName; }
            set
            {
                _thirdPartyLastName = value;
                RaisePropertyChanged(() => ThirdPartyLastName);
            }
        }

        /// <summary>
        /// Used only as a bound in ClosureDate validation; it is never stored on the entity.
        /// </summary>
        public DateTime? IncidentDate
        {
            get { return _incidentDate; }
            set
            {
                _incidentDate = value;
                RaisePropertyChanged(() => IncidentDate);
            }
        }

        /// <summary>
        /// Compared by calendar date only, so a closure on the same day passes at any time of day.
        /// </summary>
        public DateTime? ActionDate
        {
            get { return _actionDate; }
            set
            {
                _actionDate = value;
                RaisePropertyChanged(() => ActionDate);
            }
        }
    }

}

/*
 * Wraps a hazardous-occurrence action detail entity so a form can edit it. Each entity-backed
 * property reads through to the wrapped entity. On write, it copies the value in, calls
 * AddConditionalIsDirty only when the value differs, and raises a change notification. Both
 * constructors call OnInitialised, which registers the validation rules once per instance. The
 * rank, role and third-party rules also read three selection flags that live only in this view
 * model and never reach the entity. ExecuteSave passes the entity to the vessel hazardous
 * occurrence service and returns its response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

public partial class HazoccActionDetailViewModel : BaseEntityWrapper<HazoccActionDetail>
{
    /// <summary>
    /// Wraps an entity that already exists. Callers that omit the last argument get true, so edits
    /// count toward the dirty state from the start.
    /// </summary>
    public HazoccActionDetailViewModel(HazoccActionDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
        : base(entity, context, false, isStartMarkingDirty)
    {
        // Validation is registered only after the base constructor has run, so the rules read
        // properties of the entity already handed to the base.
        OnInitialised();
    }

    /// <summary>
    /// These three flags decide which assignee field is required: a rank for ship staff, a role for
    /// office, a free-text position for a third party.
    /// </summary>
    private bool _isShipStaffSelected;
    /// <summary>
    /// Each flag is set only through its own property, and no code here clears the other two. More
    /// than one flag can be true at once, and then several assignee rules apply together.
    /// </summary>
    private bool _isOfficeSelected;
    private bool _isThirdPartySelected;

    /// <summary>
    /// Like every entity-backed property below, this reads null while no entity is attached.
    /// </summary>
    public string IaeId
    { 
        get => Entity?.IaeId;
        set
        {
            // With no entity the setter does nothing at all, not even a change notification, so a
            // binding stays at its old value until an entity is attached.
            if (Entity is not null)
            {
                // The entity is marked dirty only when the value really changes; writing back the
                // same value leaves the dirty state alone but still raises the notification.
                if (!Equals(Entity.IaeId, value))
                {
                    Entity.IaeId = value;
                    AddConditionalIsDirty();
                }

                // The notification is raised even when the value is unchanged, so bound controls
                // and validation re-read the property after every write.
                RaisePropertyChanged(() => IaeId);
            }
        }
    }
    

    /// <summary>
    /// ImrId is the value the list row sends as the report id when it opens this action.
    /// </summary>
    public string ImrId
    { 
        get => Entity?.ImrId;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ImrId, value))
                {
                    Entity.ImrId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ImrId);
            }
        }
    }
    

    /// <summary>
    /// The action type id and its display text (ActionType) are stored independently. Setting one
    /// never updates the other, so a caller that changes the type must set both.
    /// </summary>
    public string IadIdActionType
    { 
        get => Entity?.IadIdActionType;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IadIdActionType, value))
                {
                    Entity.IadIdActionType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IadIdActionType);
            }
        }
    }
    

    public string ActionType
    { 
        get => Entity?.ActionType;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ActionType, value))
                {
                    Entity.ActionType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionType);
            }
        }
    }
    

    public string IaeType
    { 
        get => Entity?.IaeType;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IaeType, value))
                {
                    Entity.IaeType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IaeType);
            }
        }
    }
    

    public string ActionToBeTaken
    { 
        get => Entity?.ActionToBeTaken;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ActionToBeTaken, value))
                {
                    Entity.ActionToBeTaken = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionToBeTaken);
            }
        }
    }
    

    /// <summary>
    /// Only this id has a validation rule ("Select Responsibility."). The Responsibility text next
    /// to it is never checked.
    /// </summary>
    public string VlkIdResponsibility
    { 
        get => Entity?.VlkIdResponsibility;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.VlkIdResponsibility, value))
                {
                    Entity.VlkIdResponsibility = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VlkIdResponsibility);
            }
        }
    }
    

    public string Responsibility
    { 
        get => Entity?.Responsibility;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.Responsibility, value))
                {
                    Entity.Responsibility = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Responsibility);
            }
        }
    }
    

    /// <summary>
    /// The rank id is required only while IsShipStaffSelected is true. Otherwise any value,
    /// including null, passes.
    /// </summary>
    public string AssignToRankId
    { 
        get => Entity?.AssignToRankId;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.AssignToRankId, value))
                {
                    Entity.AssignToRankId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AssignToRankId);
            }
        }
    }
    

    /// <summary>
    /// The rank name is stored alongside the id but is never validated or derived from it. A caller
    /// must keep the two in step.
    /// </summary>
    public string AssignToRankName
    { 
        get => Entity?.AssignToRankName;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.AssignToRankName, value))
                {
                    Entity.AssignToRankName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AssignToRankName);
            }
        }
    }
    

    /// <summary>
    /// The role id is required only while IsOfficeSelected is true. AssignToRoleName beside it is
    /// never checked.
    /// </summary>
    public string AssignToRoleId
    { 
        get => Entity?.AssignToRoleId;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.AssignToRoleId, value))
                {
                    Entity.AssignToRoleId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AssignToRoleId);
            }
        }
    }
    

    public string AssignToRoleName
    { 
        get => Entity?.AssignToRoleName;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.AssignToRoleName, value))
                {
                    Entity.AssignToRoleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AssignToRoleName);
            }
        }
    }
    

    /// <summary>
    /// This is free text rather than an id, so its rule rejects whitespace-only input as well as
    /// null.
    /// </summary>
    public string AssignToThirdPartyPosition
    { 
        get => Entity?.AssignToThirdPartyPosition;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.AssignToThirdPartyPosition, value))
                {
                    Entity.AssignToThirdPartyPosition = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AssignToThirdPartyPosition);
            }
        }
    }
    

    /// <summary>
    /// No rule covers CreatedDate. Equals compares the nullable dates by value, so writing null
    /// over null, or the same date twice, marks dirty only on a real change.
    /// </summary>
    public DateTime? CreatedDate
    { 
        get => Entity?.CreatedDate;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.CreatedDate, value))
                {
                    Entity.CreatedDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CreatedDate);
            }
        }
    }
    

    public DateTime? ActionDate
    { 
        get => Entity?.ActionDate;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ActionDate, value))
                {
                    Entity.ActionDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionDate);
            }
        }
    }
    

    public string IadIdSystemArea
    { 
        get => Entity?.IadIdSystemArea;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IadIdSystemArea, value))
                {
                    Entity.IadIdSystemArea = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IadIdSystemArea);
            }
        }
    }
    

    public string SystemAreaName
    { 
        get => Entity?.SystemAreaName;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.SystemAreaName, value))
                {
                    Entity.SystemAreaName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SystemAreaName);
            }
        }
    }
    

    /// <summary>
    /// DueDate has no rule and may stay null. Nothing compares it with ActionDate.
    /// </summary>
    public DateTime? DueDate
    { 
        get => Entity?.DueDate;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DueDate);
            }
        }
    }
    

    public string Description
    { 
        get => Entity?.Description;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Description);
            }
        }
    }
    

    public bool IsActionClosed
    { 
        // A missing entity reads as an open action rather than null, because the property is a
        // plain bool.
        get => Entity?.IsActionClosed ?? false;
        set
        {
            if (Entity is not null)
            {
                // The stored and new values are compared by value, so re-ticking an already closed
                // action leaves the dirty state unchanged.
                if (!Equals(Entity.IsActionClosed, value))
                {
                    Entity.IsActionClosed = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsActionClosed);
            }
        }
    }
    

    /// <summary>
    /// The entity starts as an empty action, so the setters work at once; the flag passed in
    /// decides whether edits count as dirty straight away.
    /// </summary>
    public HazoccActionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HazoccActionDetail(),
        context, true, isStartMarkingDirty, true)
    {
        // A new, empty action gets the same rules. With every field null, the summary,
        // description, action date and responsibility rules each return their message until the
        // fields are filled.
        OnInitialised();
    }

    /// <summary>
    /// Saving always goes through the vessel hazardous occurrence service with the wrapped entity;
    /// the returned response is passed back unchanged.
    /// </summary>
    protected override async Task<UpdateResponse<HazoccActionDetail>> ExecuteSave(HazoccActionDetail entity, CancellationToken token)
    {
        // The token is passed straight through, so a cancelled save reaches the service call
        // itself.
        return await VMService.DataService.VesselHazoccService.SaveHazoccAction(entity, token);
    }

    private void OnInitialised()
    {
        // AddValidation is the only step here, and each constructor calls this method once, so
        // rules are not registered twice for one instance.
        AddValidation();
    }

    /// <summary>
    /// Each rule returns an empty string when the field is valid and a message when it is not.
    /// Whitespace-only text counts as blank.
    /// </summary>
    private void AddValidation()
    {
        // The ActionToBeTaken field is shown to the user as the summary, which is why its message
        // says "Summary".
        AddPropertyValidation(() => ActionToBeTaken, () =>
        {
            // For example, "   " fails with the summary message, while " a " passes, because only
            // null, empty and all-whitespace text count as blank.
            if (string.IsNullOrWhiteSpace(ActionToBeTaken))
            {
                return "Summary cannot be blank";
            }

            return string.Empty;
        });

        AddPropertyValidation(() => Description, () =>
        {
            if (string.IsNullOrWhiteSpace(Description))
            {
                return "Description cannot be blank.";
            }

            return string.Empty;
        });


        // Only presence is checked: any date, past or future, passes.
        AddPropertyValidation(() => ActionDate, () =>
        {
            if (!ActionDate.HasValue)
            {
                // This rule takes its message from the shared Messages class, while the other
                // rules use literal text.
                return Messages.DateBlankMessage;
            }

            return string.Empty;
        });

        AddPropertyValidation(() => VlkIdResponsibility, () =>
        {
            if (string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                return "Select Responsibility.";
            }

            return string.Empty;
        });

        // The rank, role and third-party rules apply only while their matching flag is set. For
        // example, with the office flag set and no role id, only "Select Role." is reported; an
        // empty rank id passes.
        AddPropertyValidation(() => AssignToRankId, () =>
        {
            // For example, with the ship-staff flag false and an empty rank id, the rule returns
            // an empty string. With the flag true and the id " ", it returns "Select Rank.".
            if (IsShipStaffSelected && (string.IsNullOrWhiteSpace(AssignToRankId)))
            {
                return "Select Rank.";
            }

            return string.Empty;
        });

        AddPropertyValidation(() => AssignToRoleId, () =>
        {
            if (IsOfficeSelected && (string.IsNullOrWhiteSpace(AssignToRoleId)))
            {
                return "Select Role.";
            }

            return string.Empty;
        });

        AddPropertyValidation(() => AssignToThirdPartyPosition, () =>
        {
            // This rule applies only while the third-party flag is true. An empty position is
            // otherwise accepted.
            if (IsThirdPartySelected && string.IsNullOrWhiteSpace(AssignToThirdPartyPosition))
            {
                return "Enter third party position.";
            }

            return string.Empty;
        });
    }

        /// <summary>
        /// The flag setters write only the field and raise a notification, even when the value is
        /// unchanged. They never touch the entity or the dirty state, so switching the assignee
        /// kind alone does not make the record dirty.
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

        /// <summary>
        /// Same pattern as IsShipStaffSelected, gating the role rule.
        /// </summary>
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
        /// Same pattern again, gating the third-party position rule.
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
}

/*
 * Wraps one row of a hazardous-occurrence action list. Entity-backed properties follow the same
 * pattern: read through to the entity, copy in on write, mark dirty only on a real change, and
 * always notify. ActionCode, ActionStatusColor and ActionDesc are derived from ClosureDate alone.
 * ViewActionCommand opens the add/edit action view in view mode. It uses the row's report and
 * action ids plus a vessel id and name that are kept only in this view model, so the caller must
 * set them before the command runs.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

/// <summary>
/// Row view model for one action in the action list. It shows whether the action is open or closed
/// and opens it for viewing.
/// </summary>
public class HazoccActionListResponseViewModel : BaseEntityWrapper<HazoccActionListResponse>
{
    /// <summary>
    /// The vessel id and name are only read when the view command builds its navigation parameters.
    /// </summary>
    private string _vesselId;
    private string _vesselName;

    /// <summary>
    /// This is the backing field for ViewActionCommand. It stays null until the command is first
    /// read.
    /// </summary>
    private RelayCommand _viewActionCommand;

    /// <summary>
    /// Unlike the detail view model, this constructor registers no validation, so a list row never
    /// reports field errors.
    /// </summary>
    public HazoccActionListResponseViewModel(HazoccActionListResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
        : base(entity, context, false, isStartMarkingDirty)
    {
    }

    /// <summary>
    /// IaeId is sent as IaeId in the navigation parameters that open this action.
    /// </summary>
    public string IaeId
    { 
        get => Entity?.IaeId;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IaeId, value))
                {
                    Entity.IaeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IaeId);
            }
        }
    }
    

    /// <summary>
    /// ImrId is sent as ReportId when the action is opened.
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
    /// Unlike the other dates, ActionDate is not nullable here, so a missing entity reads as
    /// DateTime's default value.
    /// </summary>
    public DateTime ActionDate
    { 
        get => Entity?.ActionDate ?? default;
        set
        {
            if (Entity is not null)
            {
                // DateTime values are compared by value, so writing the same date again does not
                // mark the row dirty.
                if (!Equals(Entity.ActionDate, value))
                {
                    Entity.ActionDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionDate);
            }
        }
    }
    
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
    
    public string ActionDescription
    { 
        get => Entity?.ActionDescription;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ActionDescription, value))
                {
                    Entity.ActionDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionDescription);
            }
        }
    }
    
    /// <summary>
    /// Any non-null ClosureDate counts as closed, whatever its value. For example, ClosureDate null
    /// gives "OP", "Open" and KPI.UnAcceptable, while any date gives "CL", "Closed" and
    /// KPI.Acceptable.
    /// </summary>
    public DateTime? ClosureDate
    { 
        get => Entity?.ClosureDate;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ClosureDate, value))
                {
                    Entity.ClosureDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ClosureDate);
            }
        }
    }

    /// <summary>
    /// ClosedBy has no effect on the open/closed display, which looks only at ClosureDate.
    /// </summary>
    public string ClosedBy
    { 
        get => Entity?.ClosedBy;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ClosedBy, value))
                {
                    Entity.ClosedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ClosedBy);
            }
        }
    }

    /// <summary>
    /// LinksCount reads null both when no entity is attached and when the entity holds no count.
    /// </summary>
    public int? LinksCount
    { 
        get => Entity?.LinksCount;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.LinksCount, value))
                {
                    Entity.LinksCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LinksCount);
            }
        }
    }

    /// <summary>
    /// ActionTaken is a separate field from ActionToBeTaken, and neither is copied into the other.
    /// </summary>
    public string ActionTaken
    { 
        get => Entity?.ActionTaken;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ActionTaken, value))
                {
                    Entity.ActionTaken = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionTaken);
            }
        }
    }

    public string ActionTakenDescription
    { 
        get => Entity?.ActionTakenDescription;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ActionTakenDescription, value))
                {
                    Entity.ActionTakenDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActionTakenDescription);
            }
        }
    }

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

    /// <summary>
    /// The closed-by responsibility id is stored apart from VlkIdResponsibility, and the two are
    /// never compared here.
    /// </summary>
    public string VlkIdClosedByResponsibility
    { 
        get => Entity?.VlkIdClosedByResponsibility;
        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.VlkIdClosedByResponsibility, value))
                {
                    Entity.VlkIdClosedByResponsibility = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VlkIdClosedByResponsibility);
            }
        }
    }

    /// <summary>
    /// The open or closed state comes only from ClosureDate being set, not from any flag. With a
    /// closure date the row shows "CL", a green-type status and "Closed"; without one it shows
    /// "OP", "Open" and the unacceptable status.
    /// </summary>
    public string ActionCode => ClosureDate.HasValue ? "CL" : "OP";

    /// <summary>
    /// The status colour follows the same test as ActionCode, so the code, text and colour always
    /// agree for a given ClosureDate.
    /// </summary>
    public KPI ActionStatusColor => ClosureDate.HasValue ? KPI.Acceptable : KPI.UnAcceptable;

    public string ActionDesc => ClosureDate.HasValue ? "Closed" : "Open";
    
    /// <summary>
    /// The command is created on first use and then reused, so every binding shares the same
    /// instance.
    /// </summary>
    public RelayCommand ViewActionCommand => _viewActionCommand ?? (_viewActionCommand = new(ViewAction));

    /// <summary>
    /// The action always opens in view mode, keyed by its report id and action id, together with
    /// the vessel held by this row.
    /// </summary>
    private void ViewAction()
    {
        // The parameters are built when the command runs, so they carry the vessel and ids held at
        // that moment rather than at construction. A vessel id or name never set is sent as null.
        var parameters = new HazOcsParameter
        {
            VesselId = _vesselId, 
            VesselName =  _vesselName,
            ReportId = ImrId, 
            IaeId = IaeId,
            IsInViewMode = true,
        };
        // Navigation uses this row's own NavigationContext.
        VMService.ModuleNavigationService.HazOcs.NavigateToAddEditHazoccActionView(NavigationContext, parameters);
    }

        /// <summary>
        /// The vessel id and name setters never touch the entity or the dirty state. They raise a
        /// notification on every write, even when the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// The vessel name only travels into the navigation parameters and is not stored on the
        /// entity.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }
}

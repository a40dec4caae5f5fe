/*
 * Task-board card for an inspection port activity. A drag cannot start from Completed, and CanDrop
 * never accepts Completed as a target. Other targets are accepted if the inherited backward check
 * allows them or if they are the next state forward. On completion, a changed state is handed with
 * the inspection to SavePortActivity. The link opens the edit task, the module navigates with the
 * vessel name and filter dates, and postponing passes the InspReport module.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data;

public class InspectionPortPlanningTaskBoardCardModel :
    PortPlanningTaskBoardCardModel
{
    public PortPlanningActivityDetailViewModel Inspection { get; set; }

    /// <summary>
    /// Receives the inspection and its new state id when a drop changes its column.
    /// </summary>
    public Action<PortPlanningActivityDetailViewModel, string> SavePortActivity;
    
    private string _previousStateId;
    private string _targetStateId;
    private string _vesselName;
    public string VesselName
    {
        get { return _vesselName;}
        set { _vesselName = value; }
    }

    private DateTime? _filterStart;
    private DateTime? _filterEnd;

    public DateTime? FilterStart
    {
        get { return _filterStart;}
        set { _filterStart = value; }
    }

    public DateTime? FilterEnd
    {
        get { return _filterEnd;}
        set { _filterEnd = value; }
    }
    
    public InspectionPortPlanningTaskBoardCardModel(string moduleName, string title, bool hasDeleteButton,
        bool hasPostponeButton)
        : base(moduleName, title, hasDeleteButton, hasPostponeButton)
    {
        InitialiseCardDropDownButtons();
    }

    protected override bool CheckIfHasCardDropDownButtons()
    {
        return base.CheckIfHasCardDropDownButtons() && Inspection != null && Inspection.HasPortActivity;
    }

    protected override void OpenPostPoneActivityDialog()
    {
        if(Inspection != null)
        {
            Inspection.OpenPostPoneActivityDialog(PortPlanningPosponeModules.InspReport);
        }
    }


    protected override bool CanOpenLink()
    {
        return true;
    }

    protected override void OpenLink()
    {
        if(Inspection != null)
        {
            Inspection.EditTask();
        }
    }

    protected override bool CanOpenModule()
    {
        return true;
    }

    protected override void OpenModule()
    {
        if(Inspection != null)
        {
            Inspection.NavigateModule( VesselName, FilterStart, FilterEnd );
        }
    }
    
    public override bool CanStartDrag(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        _previousStateId = GetStateValue(state);
        // Completed cards are locked: the drag is refused at start.
        if (_previousStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
        {
            return false;
        }
        return base.CanStartDrag(state);
    }

    public override void DragDropCompleted(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // The target is read again from the drop state with GetStateValue, replacing the value
        // CanDrop stored.
        _targetStateId = GetStateValue(state);
        if (_previousStateId != _targetStateId)
        {
            RaiseSavePortActivity(_targetStateId);
        }
    }

    public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        _targetStateId = GetTargetStateId(state);
        // For example, Planned to InProgress passes the next-step check. InProgress to Completed
        // would pass it too, but IsCompletedState rejects it first.
        return !IsCompletedState(_targetStateId) 
               && (IsTargetStateBeforeTheCurrentState(_previousStateId, _targetStateId) 
               || CheckIfTargetStateIsNextState(_previousStateId, _targetStateId));
    }

    public override void DragDropCanceled(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // The alert shows only for attempts aimed at Completed; other cancellations are silent.
        if (_previousStateId != _targetStateId && Inspection != null
                                               && _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
        {
            Inspection.ShowCantMoveCardToCompletedAlert();
        }

        base.DragDropCanceled(state);
    }

    private bool IsCompletedState(string stateId)
    {
        return stateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed);
    }
    
    private void RaiseSavePortActivity(string stateId)
    {
        if(SavePortActivity != null
           && Inspection != null)
        {
            SavePortActivity(Inspection, stateId);
        }
    }
  
    /// <summary>
    /// One step forward: NoActivity to Planned, then Planned to InProgress, then InProgress to
    /// Completed. Any other source, including null, gives false.
    /// </summary>
    private bool CheckIfTargetStateIsNextState(string currentStateId, string targetStateId)
    {
        if (currentStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity))
        {
            return targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned);
        }
        if (currentStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
        {
            return targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress);
        }
        if (currentStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress))
        {
            return targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed);
        }
        return false;
    }
}

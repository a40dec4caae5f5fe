/*
 * Task-board card for a defect entry, which can move by drag only between NoActivity and Planned.
 * The source state is taken at drag start. A completed drop into a different column passes the
 * defect and target id to UpdateDefectManagerState before the base completion runs. A cancelled
 * drop shows one of two alerts, chosen by whether the card came from Completed. Opening the module
 * and postponing are delegated to DefectManager.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data;

public class DefectManagerPortTaskBoardCardModel :
    PortPlanningTaskBoardCardModel
{
    public PortDefectManagerDetailsViewModel DefectManager { get; set; }
    /// <summary>
    /// Receives the defect view model and the new state id after a move.
    /// </summary>
    public Action<PortDefectManagerDetailsViewModel, string> UpdateDefectManagerState;
        
    private string _previousStateId;
    private string _targetStateId;
        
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
        
    public DefectManagerPortTaskBoardCardModel(string moduleName, string title, bool hasDeleteButton,
        bool hasPostponeButton)
        : base(moduleName, title, hasDeleteButton, hasPostponeButton)
    {
        InitialiseCardDropDownButtons();
    }
    
    protected override bool CheckIfHasCardDropDownButtons()
    {
        // Buttons also need a defect with a port activity; a null DefectManager gives false.
        return base.CheckIfHasCardDropDownButtons() && DefectManager != null && DefectManager.HasPortActivity;
    }
    protected override void OpenPostPoneActivityDialog()
    {
        if(DefectManager != null)
        {
            DefectManager.OpenPostPoneActivityDialog();
        }
    }

    protected override void OpenModule()
    {
        if(DefectManager != null)
        {
            DefectManager.NavigateToDefects();
        }
    }
    /// <summary>
    /// Needs both the callback and DefectManager; otherwise a drop changes nothing.
    /// </summary>
    private void RaiseUpdateDefectManagerState()
    {
        if(UpdateDefectManagerState != null
           && DefectManager != null)
        {
            UpdateDefectManagerState(DefectManager, _targetStateId);
        }
    }

    public override bool CanStartDrag(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        _previousStateId = GetStateValue(state);
        return base.CanStartDrag(state);
    }

    public override void DragDropCompleted(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // A drop in the source column reports nothing; the base completion runs either way.
        if (_previousStateId != _targetStateId)
        {
            RaiseUpdateDefectManagerState();
        }
        base.DragDropCompleted(state);
    }

    public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        _targetStateId = GetTargetStateId(state);
        // Only NoActivity to Planned and Planned to NoActivity pass. Cards from InProgress or
        // Completed, or with no recorded source, are refused everywhere, and no card is accepted
        // back in its own column.
        if (_previousStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity))
        {
            return _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned);
        }
        if (_previousStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
        {
            return _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity);
        }
        return false;
    }
    
    public override void DragDropCanceled(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        if (_previousStateId != _targetStateId && DefectManager != null)
        {
            // Cards leaving Completed get their own alert, and every other refused move gets the
            // generic one.
            if (_previousStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
            {
                DefectManager.ShowCompletedToOtherCardAlert();
            }
            else
            {
                DefectManager.ShowCantMoveDefectManagerCardAlert();
            }
        }
        base.DragDropCanceled(state);
    }
}

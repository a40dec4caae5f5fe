/*
 * Task-board card for a crew change entry. The card can be dragged but is accepted only back in
 * its own column, so crew cards never change state by drag. A cancelled attempt at another column
 * shows an alert through Crew. Opening the link navigates to crew change, and opening the module
 * has no effect.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data;

public class CrewChangePortPlanningTaskBoardCardModel :
    PortPlanningTaskBoardCardModel
{
    public PortCrewLineupDetailViewModel Crew { get; set; }
        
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

    public CrewChangePortPlanningTaskBoardCardModel(string moduleName, string title)
        : base(moduleName, title)
    {
    }
    protected override bool CanOpenLink()
    {
        return true;
    }

    protected override void OpenLink()
    {
        if(Crew != null)
        {
            Crew.NavigateToCrewChange();
        }
    }

    protected override bool CanOpenModule()
    {
        return true;
    }

    protected override void OpenModule()
    {
        if(Crew != null)
        {
            // Both branches simply return, so this override does nothing.
            return;
        }
    }

    public override bool CanStartDrag(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // Source column, compared with every target CanDrop sees.
        _previousStateId = GetStateValue(state);
        return base.CanStartDrag(state);
    }

    public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        _targetStateId = GetTargetStateId(state);
        // Any column other than the source is refused; for the same column the base check decides.
        if (_previousStateId != _targetStateId)
        {
            return false;
        }
        return base.CanDrop(state);
    }

    public override void DragDropCanceled(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // Alerts only when the target differed from the source and a Crew view model is attached.
        if (_previousStateId != _targetStateId && Crew != null)
        {
            Crew.ShowCantMoveCrewCardAlert();
        }
        base.DragDropCanceled(state);
    }
}

/*
 * Task-board card for a certificate. CanStartDrag records the source column and CanDrop records
 * the target column. CanDrop never accepts InProgress or Completed, and it refuses moves back from
 * a later state. After a completed drop into a different column, the certificate and target state
 * id go to UpdateCertificateState. Opening the module, the link or the postpone dialog is
 * delegated to Certificate, and each does nothing while Certificate is null.
 */
using System;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data;

public class CertificatePortPlanningTaskBoardCardModel :
    PortPlanningTaskBoardCardModel
{
    public PortCertificateViewModel Certificate { get; set; }
    /// <summary>
    /// Receives the certificate and the new state id after a drop into another column; if it is
    /// left unset, moves update nothing.
    /// </summary>
    public Action<PortCertificateViewModel, string> UpdateCertificateState;

    /// <summary>
    /// Set when a drag starts; compared with _targetStateId on completion and on cancellation.
    /// </summary>
    private string _previousStateId;
    /// <summary>
    /// Written by CanDrop and still holding the last target after the drag ends.
    /// </summary>
    private string _targetStateId;
    private DateTime _startDate;
    public DateTime StartDate
    {
        get { return _startDate;}
        set { _startDate = value; }
    }
    public CertificatePortPlanningTaskBoardCardModel(string moduleName, string title, bool hasDeleteButton,
        bool hasPostponeButton)
        : base(moduleName, title, hasDeleteButton, hasPostponeButton)
    {
        // Runs while Certificate is still null, because object initializers assign properties only
        // after the constructor returns.
        InitialiseCardDropDownButtons();
    }

    protected override bool CheckIfHasCardDropDownButtons()
    {
        // Drop-down buttons also need a certificate that has a port activity; a null Certificate
        // gives false.
        return base.CheckIfHasCardDropDownButtons() && Certificate != null && Certificate.HasPortActivity;
    }

    protected override bool CanOpenModule()
    {
        return true;
    }

    protected override void OpenModule()
    {
        if(Certificate != null)
        {
            Certificate.NavigateModule( StartDate );
        }
    }
    
    protected override void OpenPostPoneActivityDialog()
    {
        if(Certificate != null)
        {
            Certificate.OpenPostPoneActivityDialog();
        }
    }

    protected override bool CanOpenLink()
    {
        return true;
    }

    protected override void OpenLink()
    {
        if(Certificate != null)
        {
            Certificate.NavigateCertificates();
        }
    }

    public override bool CanStartDrag(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // Remembered so that CanDrop and the completion and cancel handlers can compare source
        // with target.
        _previousStateId = GetStateValue(state);
        return base.CanStartDrag(state);
    }

    public override void DragDropCompleted(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // A drop back into the source column raises no update.
        if (_previousStateId != _targetStateId)
        {
            RaiseUpdateCertificateState();
        }
    }

    public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        _targetStateId = GetTargetStateId(state);
        // These two columns are refused for every source state.
        if (_targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress) ||
            _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
        {
            return false;
        }
        // For example, InProgress to Planned counts as backward and is refused, while NoActivity
        // to Planned is accepted.
        return !IsCertificateTargetStateBeforeTheCurrentState(_previousStateId, GetTargetStateId(state));
    }
    
    public override void DragDropCanceled(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
    {
        // The alert shows only when the drag aimed at a different column that was InProgress or
        // Completed; other cancellations are silent.
        if (_previousStateId != _targetStateId && Certificate != null
                                               && (_targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress)
                                                   || _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed)))
        {
            Certificate.ShowCantMoveCertificateCardAlert();
        }

        base.DragDropCanceled(state);
    }
    
    /// <summary>
    /// Returns true only when a Completed or InProgress source targets an earlier state; any other
    /// source, including null, gives false.
    /// </summary>
    protected bool IsCertificateTargetStateBeforeTheCurrentState(string sourceId, string targetId)
    {
        if (sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
        {
            return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress) 
                   || targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned) 
                   || targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity);
        }
        if (sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress))
        {
            return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned)
                   || (targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity));
        }
        return false;
    }
    private void RaiseUpdateCertificateState()
    {
        // Both the callback and the certificate must be set, or the move is not reported.
        if(UpdateCertificateState != null
           && Certificate != null)
        {
            UpdateCertificateState(Certificate, _targetStateId);
        }
    }
}

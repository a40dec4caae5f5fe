/*
 * Collection of inspection port activities for one vessel and position. SetParameters stores the
 * request. Refresh calls the inspection service only when VesselId and PosId are both present,
 * wraps each result, and always raises OnRefreshComplete. Selection changes go out through
 * SelectedItemChanged before base handling. EditTask opens the edit view with the selected
 * activity's ids. DeleteTaskAsync deletes the selected item, and a successful delete sends a
 * PortPlanningMessenger for the position through the MvvmLight messenger.
 */
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.TaskBoard;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data;

public class InspPortActivityCollectionViewModel : BaseEntityCollection<PortPlanningActivityDetailViewModel>
{
    
    public Action OnRefreshComplete;
    /// <summary>
    /// Raised on every selection change, before the base handler.
    /// </summary>
    public Action SelectedItemChanged;
    /// <summary>
    /// Request held until Cleanup; its VesselId and PosId gate loading and fill the delete message.
    /// </summary>
    private PortPlanningActivityRequest _request;

    public InspPortActivityCollectionViewModel(INavigationContext context) : base(context)
    {
    }

    protected override void OnSelectedItemChanged()
    {
        RaiseSelectedItemChanged();
        base.OnSelectedItemChanged();
    }
    
    protected override async Task Refresh(CancellationToken token)
    {
        AddIsBusy();
        List<PortPlanningActivityDetail> activities = null;
        try
        {
            if (_request != null && !String.IsNullOrWhiteSpace(_request.VesselId) &&
                 !String.IsNullOrWhiteSpace(_request.PosId))
            {
                 // A cancellation is swallowed and leaves activities null, so nothing is added.
                 activities = await VMService.DataService.PortPlanningService.GetInspectionPortActivities(_request, token);
            }
        }
        catch (OperationCanceledException)
        {

        }
        finally
        {
            RemoveIsBusy();
        }
        if (activities != null && activities.Any())
        {
            AddRange(  activities.Select(activity => new PortPlanningActivityDetailViewModel(activity, NavigationContext,false)));            
        }

        RaiseOnRefreshComplete();
    }
    
    private void RaiseSelectedItemChanged()
    {
        if (SelectedItemChanged != null)
        {
            SelectedItemChanged();
        }
    }

    /// <summary>
    /// Adds a placeholder row flagged IsAddButton, carrying the request's vessel and position ids
    /// and the Inspection module key; a null request leaves the ids null.
    /// </summary>
    private void InsertAddButton()
    {
        Add(new PortPlanningActivityDetailViewModel(new PortPlanningActivityDetail
        {
            VesselId = _request?.VesselId,
            PosId = _request?.PosId,
            VlkIdModule = EnumsHelper.GetKeyValue(VesselModules.Inspection)
        }, NavigationContext) {IsAddButton = true});
    }

    private void RaiseOnRefreshComplete()
    {
        if (OnRefreshComplete != null)
        {
            OnRefreshComplete();
        }
    }
    
    public void SetParameters(PortPlanningActivityRequest request)
    {
        _request = request;
    }

    public void EditTask()
    {
        if(SelectedItem != null)
        {
            // Without a selection nothing happens.
            VMService.ModuleNavigationService.PortPlanning.NavigateEditPortActivity(NavigationContext, GetPortActivityParameters());
        }
    }

    /// <summary>
    /// ParentId is this collection's own ID; the other values come from the selection and are null
    /// when nothing is selected.
    /// </summary>
    private Dictionary<string, object> GetPortActivityParameters()
    {
        return new Dictionary<string, object>
        {
            { "VesselId", SelectedItem?.VesselId },
            { "ParentId", ID },
            { "PosId", SelectedItem?.PosId },
            { "PpaId", SelectedItem?.PpaId }
        };
    }
    
    /// <summary>
    /// The busy flag stays on while the delete is awaited.
    /// </summary>
    public async Task DeleteTaskAsync()
    {
        AddIsBusy();
        if (SelectedItem != null)
        {
            // Subscribed before Delete runs, so the handler sees a result raised during the call.
            SelectedItem.DeleteExecuted += DeleteExecuted;
            await SelectedItem.Delete();
        }

        RemoveIsBusy();
    }
    
    private void DeleteExecuted(object sender, EventArgs<bool> e)
    {
        // Each handler unsubscribes itself, so repeated deletes do not stack handlers on one item.
        if (sender != null && sender is PortPlanningActivityDetailViewModel)
        {
            ((PortPlanningActivityDetailViewModel)sender).DeleteExecuted -= DeleteExecuted;
        }

        // The message is sent only when the event reports success.
        if (e != null && e.Data)
        {
            Messenger.Default.Send(new PortPlanningMessenger{ PosId = _request?.PosId, IsPortPlanningActivity = true});
        }
    }


    public override void Cleanup()
    {
        // Clears both callbacks and the request before base cleanup.
        OnRefreshComplete = null;
        SelectedItemChanged = null;
        _request = null;
        base.Cleanup();
    }

}

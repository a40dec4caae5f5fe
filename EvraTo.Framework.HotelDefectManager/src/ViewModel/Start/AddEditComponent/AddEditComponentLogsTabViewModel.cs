/*
 * Loads the audit log entries for one component and exposes them as a bindable list of detail view
 * models. Refresh starts an asynchronous fetch only when a component id was supplied at
 * construction. The fetch replaces the cancellation token, marks the view model busy, asks the HDM
 * data service for logs keyed by the component id and the component table, then swaps in a new
 * list of wrapped entries, or an empty list. Cleanup releases the list before the base class
 * cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class AddEditComponentLogsTabViewModel : TabItemViewModel<HDMComponentDetailsViewModel>
    {
        /// <summary>
        /// Set only by the navigation constructor; when it is null or whitespace Refresh loads
        /// nothing, so AuditLogsList stays null for that constructor.
        /// </summary>
        private string _componentId;
        private SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel> _auditLogsList;
                  
        /// <summary>
        /// Each load assigns a whole new collection through Set instead of editing the existing
        /// one, so bindings are notified once per load.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel> AuditLogsList
        {
            get
            {
                return _auditLogsList;
            }

            set
            {   
                    Set(() => AuditLogsList, ref _auditLogsList, value);
            }
        }

        /// <summary>
        /// No list is created here; AuditLogsList is null until the first load finishes.
        /// </summary>
        public AddEditComponentLogsTabViewModel(INavigationContext context, string componentId) : base(context, "LOGS", true, false)
        {
            _componentId = componentId;
        }

        /// <summary>
        /// Design-time constructor: starts with an empty list and no component id, so Refresh does
        /// nothing.
        /// </summary>
        public AddEditComponentLogsTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>();
        }

        /// <summary>
        /// The parameter is not used; the load is keyed only by the id captured in the constructor,
        /// and Refresh returns before the data arrives.
        /// </summary>
        public override void Refresh(HDMComponentDetailsViewModel parameter)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
               _ = GetDefectAuditLogDetail(_componentId);
            }
        }

        private async Task GetDefectAuditLogDetail(string componentId)
        {
            List<HotelDefectAuditLogDetail> response = null;

            // The previous token is released and a fresh one created before each call, so a
            // repeated Refresh runs with its own token.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            // RemoveIsBusy sits in finally, so the busy mark is removed after success,
            // cancellation or any other exception.
            AddIsBusy();
            try
            {
                HDMAuditLogDetailRequest request = new HDMAuditLogDetailRequest()
                {
                    PrimaryKey = componentId,
                    HotelDefectTableEnum = DataServices.Shared.Enumerations.Common.HotelDefectTableEnum.Component
                };

                // On cancellation response stays null, and execution continues below to install an
                // empty list.
                response = await VMService.DataService.VesselHDMService.GetHDMAuditLogDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response both give an empty list rather than null, so the view has a
            // collection after any completed or cancelled load.
            if (response != null && response.Any())
            {
                // Each log record is wrapped in a view model sharing this tab's navigation
                // context, in the order the service returned them.
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(this.NavigationContext, response.Select(log => new HotelDefectAuditLogDetailViewModel(log, this.NavigationContext)));
            }
            else
            {
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(this.NavigationContext);
            }

        }

        /// <summary>
        /// Builds three sample entries with the design navigation context, creating the list first
        /// if it is null.
        /// </summary>
        private void GetDummyData()
        {
            if (this.AuditLogsList == null)
            {
                this.AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(NavigationContext.DesignContext());
            }

            this.AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2019, 4, 3),
                LogDateLocal = new DateTime(2019, 4, 3),
                Action = "Component Created",
                Description = "",
                NewValue = "Suite 7102",
                UserName = "Alex Morgan",
                UserRole = "Fleet Manager"
                ,
            }, NavigationContext.DesignContext()));

            this.AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2019, 4, 2),
                LogDateLocal = new DateTime(2019, 4, 2),
                Action = "Component Created",
                Description = "",
                NewValue = "Suite 7101",
                UserName = "Alex Morgan",
                UserRole = "Fleet Manager"
            }, NavigationContext.DesignContext()));


            this.AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2019, 4, 1),
                LogDateLocal = new DateTime(2019, 4, 1),
                Action = "Component Created",
                Description = "",
                NewValue = "Suite 7103",
                UserName = "Alex Morgan",
                UserRole = "Fleet Manager"
            }, NavigationContext.DesignContext()));
        }

        /// <summary>
        /// The list is cleaned up before it is dropped so its items release their resources, and
        /// the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (AuditLogsList != null)
            {
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }
            base.Cleanup();
        }

    }
}

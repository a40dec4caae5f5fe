/*
 * Scrolling collection of audit log entries for one landing form. The form id given at
 * construction is the only input. When the base collection calls Refresh with a cancellation
 * token, the service is queried, and each returned entry is wrapped in a view model and appended.
 * A cancelled request is swallowed and adds nothing. The parameterless constructor fills four
 * sample entries, but only in design mode.
 */
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.LandingForm;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails
{
    public class LandingFormAuditLogScrollCollection : BaseEntityCollection<PPMAuditLogDetailViewModel>
    {
        /// <summary>
        /// A null, empty or whitespace id makes Refresh skip the request entirely.
        /// </summary>
        private string _landingFormId;

        #region Constructor / Populate 

        public LandingFormAuditLogScrollCollection(INavigationContext navigationContext, string landingFormId) : base(navigationContext)
        {
            _landingFormId = landingFormId;
        }

        /// <summary>
        /// Design-time constructor; the sample entries are added only when IsInDesignMode is true,
        /// otherwise the collection starts empty.
        /// </summary>
        public LandingFormAuditLogScrollCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext navContext = Common.Services.Default.NavigationContext.DesignContext();
                AddRange(new List<PPMAuditLogDetailViewModel>
                {
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail
                    {
                       LogDateLocal=System.DateTime.Now,
                        Event="Component Created",
                         FieldDescription = "Component Name",
                         NewValue="Test Component",
                         UserName="Test User"
                    }, navContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail
                    {
                        LogDateLocal=System.DateTime.Now,
                        Event="Component Updated",
                         FieldDescription = "Component Maker",
                         NewValue="Maker 2",
                         OldValue="Maker 1",
                         UserName="Test User"
                    }, navContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail
                    {
                        LogDateLocal=System.DateTime.Now,
                        Event="Schedule Task Created",
                         FieldDescription = "Job Mapped",
                         NewValue="Test RWD job",
                         UserName="Test User"
                    }, navContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail
                    {
                       LogDateLocal=System.DateTime.Now,
                        Event="Schedule Task Updated",
                         FieldDescription = "Responsible Rank - 'Test RWD job'",
                         NewValue="A/B",
                         OldValue="Engine Administrator",
                         UserName="Test User"
                    }, navContext)
                });
            }
        }

        #endregion

        /// <summary>
        /// Override of the base refresh hook; the token is passed straight to the service call so
        /// the request can be cancelled.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<PPMAuditLogDetail> result = null;

            try
            {
                // Values such as null, "" or "   " skip the call, which leaves result null so
                // nothing is appended.
                if (!string.IsNullOrWhiteSpace(_landingFormId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLandingFormAuditLogDetail(new GetLandingFormAuditLogDetailRequest
                    {
                        LandingFormId = _landingFormId
                    }, token);
                }
            }
            catch (OperationCanceledException) { /* Ignore this as we only intend to ignore this sub call cancellation here */ }
            finally
            {
                // Runs whether the request completes, is cancelled, throws or is skipped.
                RemoveIsBusy();
            }

            // Entries are appended in the order the service returns them; items already in the
            // collection are not removed here.
            if (result != null && result.Any())
            {
                AddRange(result.Select(x => new PPMAuditLogDetailViewModel(x, NavigationContext)));
            }
        }

    }
}

/*
 * Wraps a senior-officer entity for list display, adding a crew photo and a flag marking the last
 * item. The constructor releases the current cancellation token, creates a new one and, outside
 * the vessel view, starts loading the photo without waiting for it. Cleanup clears the image
 * before the base cleanup runs.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Enums;
using System.Windows.Media;
using Patagames.Pdf.Net;
using EvraTo.Framework.Resource.Utility;
using EvraTo.DataServices.Shared.Helpers;
using System.Threading;
using System.Threading.Tasks;
using Patagames.Pdf;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class VesselOnboardSeniorOfficerViewModel : OnboardSeniorOfficerViewModel
    {
        private ImageSource _crewImage;
        public ImageSource CrewImage
        {
            get { return _crewImage; }
            set { Set(() => CrewImage, ref _crewImage, value); }
        }
        private bool _isLastItem;
        public bool IsLastItem
        {
            get { return _isLastItem; }
            set { Set(() => IsLastItem, ref _isLastItem, value); }
        }
        public VesselOnboardSeniorOfficerViewModel(OnboardSeniorOfficer entity, INavigationContext context, bool isLastItem) : base(entity, context)
        {
            // Writes the field directly, so no change notification is raised during construction.
            _isLastItem = isLastItem;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (!IsVesselView)
            {
                // The task is not awaited, so the constructor returns at once and the image
                // arrives later through CrewImage's change notification.
                var task = SetCrewImage(token);
            }
        }
        private async Task SetCrewImage(CancellationToken token)
        {
            // With no entity or a blank CrewId, no request is made and the image is set to null.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CrewId))
            {
                // Paired with RemoveIsBusy in the finally block, so the busy count drops again
                // even when the fetch fails or is cancelled.
                AddIsBusy();
                try
                {
                    // A cancelled fetch is caught and ignored, leaving CrewImage as it was; other
                    // exceptions are not caught here.
                    CrewImage = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCrewImage(Entity.CrewId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                CrewImage = null;
            }
        }
        public override void Cleanup()
        {
            if (CrewImage != null)
                CrewImage = null;
            base.Cleanup();
        }
    }
}

/*
 * Shows an insurance claim's document attachments as a tab whose content is a
 * DocumentDetailCollectionViewModel. Refresh creates that collection on the first call that
 * carries a claim with a vessel id, then points it at the claim and reloads it. Cleanup releases
 * the collection, so a later Refresh builds a new one.
 */
using System;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts;
using CommonServiceLocator;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Attachment
{
    public class AttachmentTabViewModel: TabItemViewModel<InsuranceClaimViewModel>
    {
        /// <summary>
        /// Stays null until a claim with a vessel id is refreshed, and becomes null again after
        /// Cleanup.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public AttachmentTabViewModel(INavigationContext context)
            : base(context, "ATTACHMENTS")
        {

        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and fills Items only when
        /// IsInDesignMode.
        /// </summary>
        public AttachmentTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS")
        {
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Does nothing for a null claim or one without a vessel id. A claim with a vessel id but
        /// no Id still gets a collection, but that collection is not loaded, because parameters are
        /// only set once both ids are present.
        /// </summary>
        public override void Refresh(InsuranceClaimViewModel parameter)
        {
            if (parameter != null && !String.IsNullOrWhiteSpace(parameter.VesId))
            {
                if (this.Items == null)
                {
                    // IsFinalSave is set only here; later refreshes reuse this collection and
                    // change only its parameters.
                    Items = new DocumentDetailCollectionViewModel(NavigationContext,
                        new AttachmentParameters
                        {
                            IsFinalSave = true,
                        });
                }

                if (!String.IsNullOrWhiteSpace(parameter.Id))
                {
                    SetItemsParameters(parameter.VesId, parameter.Id);
                }
            }
        }

        /// <summary>
        /// Every parameter is assigned before Items.Refresh so the reload uses the new claim; the
        /// claim id goes into SourceId, and the sub module and category are fixed to the insurance
        /// values.
        /// </summary>
        private void SetItemsParameters(string vesselId, string claimId) {
            Items.Parameters.SourceId = claimId;
            Items.Parameters.VesselId = vesselId;
            Items.Parameters.DocumentSubModule = SubModule.Insurance;
            Items.Parameters.Category = DocumentCategory.InsuranceEnquiry;
            Items.Parameters.EtxId = "GLAS00000098";
            Items.Refresh();
        }

        /// <summary>
        /// The field is nulled after cleanup so a later Refresh creates a fresh collection instead
        /// of reusing a cleaned one.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }
    }
}

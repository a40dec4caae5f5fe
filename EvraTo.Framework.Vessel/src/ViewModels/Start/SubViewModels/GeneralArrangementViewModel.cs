/*
 * Backs the vessel preview's Documents tab. The first Refresh builds a
 * DocumentDetailCollectionViewModel configured for general arrangement drawings, with security ids
 * and edit and delete checks that call back into this class. Every Refresh then points that
 * collection at the previewed vessel and reloads it. The image viewer command hands the same
 * collection to navigation. Cleanup releases the collection and the command, so a later Refresh or
 * command access creates new ones.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    using GalaSoft.MvvmLight.Command;

    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// The Documents tab of the vessel preview. It shows the vessel's general arrangement drawings
    /// as attachments.
    /// </summary>
    public class GeneralArrangementViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        /// <summary>
        /// Null until the first Refresh, except in design mode. Cleanup sets it back to null, so a
        /// Refresh after Cleanup builds a new collection.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        private RelayCommand _navigateImageViewerCommand;

        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return this._items;
            }
            set
            {
                // Set raises PropertyChanged, so bindings update when the collection is created or
                // cleared.
                this.Set(() => this.Items, ref this._items, value);
            }
        }
        public RelayCommand NavigateImageViewerCommand
        {
            get
            {
                // Created on first access and cached. It has no can-execute predicate, so the view
                // never sees it disabled.
                return this._navigateImageViewerCommand ?? (this._navigateImageViewerCommand = new RelayCommand(NavigateImageViewer));
            }
        }
        public GeneralArrangementViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DOCUMENTS", false)
        {

        }
        /// <summary>
        /// Parameterless constructor with a design-time navigation context. Outside design mode,
        /// Items stays null until Refresh runs.
        /// </summary>
        public GeneralArrangementViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DOCUMENTS", false)
        {
            if (this.IsInDesignMode)
            {
                this.Items = new DocumentDetailCollectionViewModel();
            }
        }

        public override void Refresh(VesselPreviewViewModel parameter)
        {
            // The attachment collection is built once, on the first refresh. Later refreshes reuse
            // it and only update the vessel ids.
            if(this.Items == null)
            {
                // CanDeleteFunc and CanEditFunc are stored as delegates. Because they are only
                // invoked after this assignment completes, they see the new collection through
                // this.Items.
                this.Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = SubModule.VpVessel,
                    Category = DocumentCategory.GENERALARRANGEMENTDRAWING,
                    IsFinalSave = true,
                    ModuleName = "Vessel",
                    AddAttachmentSecurityId = "C674F1A4-73EB-472E-8F00-02B94E951C1A",
                    EditAttachmentSecurityId = "E95BE438-4922-4531-B51B-30D83EB8B75D",
                    DeleteAttachmentSecurityId = "06BCD9E9-416D-44E3-BB77-DD6EE4CD32A2",
                    ViewAttachmentSecurityId = "CB1917B1-0E51-4EE8-9322-E48E7750B2A6",
                    CanDeleteFunc = this.CanDeleteAttachment,
                    CanEditFunc = this.CanEditAttachment,
                    IsInlineEditing = false,
                    ShowApplicableToOffice = true,
                    FileFilter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls|Msg Files (.msg)|*.msg |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.ppt;*.pptx;*.msg",
                    EtxId = "GLAS00000078"
                });
            }


            // SourceId and VesselId are both set to the previewed vessel's Id. A null parameter
            // keeps the previous ids and reloads with them.
            if (parameter != null && this.Items.Parameters != null)
            {
                this.Items.Parameters.SourceId = parameter.Id;
                this.Items.Parameters.VesselId = parameter.Id;
            }
            
            // Reloads on every call, including the first, so a newly built collection loads with
            // the ids just set.
            this.Items.Refresh();
        }

        private bool CanDeleteAttachment(object selectedItem)
        {
            // Delete and edit are enabled only when an attachment is selected. The argument is
            // ignored in favour of Items.SelectedItem.
            return this.Items != null && this.Items.SelectedItem != null;
        }

        /// <summary>
        /// Uses the same check as CanDeleteAttachment, so edit and delete are always enabled or
        /// disabled together.
        /// </summary>
        private bool CanEditAttachment(object selectedItem)
        {
            return this.Items != null && this.Items.SelectedItem != null;
        }

        private void NavigateImageViewer()
        {
            // Passes the whole attachment collection to the image viewer.
            this.VMService.ModuleNavigationService.Vessel.NavigateImageViewer(this.NavigationContext, this.Items);
        }

        public override void Cleanup()
        {
            if (this.Items != null)
            {
                // The collection's own Cleanup runs before the reference is dropped. Setting Items
                // to null notifies bindings and lets the next Refresh rebuild it.
                this.Items.Cleanup();
                this.Items = null;
            }
            
            if(this._navigateImageViewerCommand != null)
            {
                this._navigateImageViewerCommand = null;
            }
            // The base cleanup runs last, after this tab's own state has been released.
            base.Cleanup();
        }
    }
}

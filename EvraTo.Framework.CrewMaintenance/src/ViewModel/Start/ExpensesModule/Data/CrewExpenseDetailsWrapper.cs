/*
 * Adds an attachment collection to the crew expense details view model and exposes a command that
 * opens the attachments dialog. The two constructors that take a navigation context build the
 * collection, keyed by this expense's Id and limited to image file types. They subscribe to the
 * collection's change events and forward each one through ExternalChanges, then refresh the
 * collection. The parameterless constructor leaves Attachments null. Cleanup unsubscribes, cleans
 * up and drops the collection before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using System.Linq;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    public class CrewExpenseDetailsWrapper : CrewExpenseDetailsViewModel
    {
        #region Local variables
        private ExpenseAttachmentCollectionViewModel _attachments;
        private RelayCommand _viewAttachmentsCommand;
        #endregion Local variables

        #region Properties
        public ExpenseAttachmentCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }
        #endregion Properties

        #region Commands
        /// <summary>
        /// the view Attachments command
        /// </summary>
        public RelayCommand ViewAttachmentsCommand
        {
            get
            {
                // Built on first access and cached, so every binding gets the same command
                // instance.
                return this._viewAttachmentsCommand ?? (this._viewAttachmentsCommand = new RelayCommand(ViewAttachments));
            }
        }

        #endregion Commands

        #region Constructor
        public CrewExpenseDetailsWrapper(CrewExpenseDetails entity, INavigationContext navigationContext)
       : base(entity, navigationContext, false)
        {
            // The base constructor has already run here, so the Id and NavigationContext read
            // during initialisation come from it.
            InitialiseAttachments();
        }

        public CrewExpenseDetailsWrapper(INavigationContext navigationContext)
       : base(new CrewExpenseDetails(), navigationContext, false)
        {
            InitialiseAttachments();
        }

        /// <summary>
        /// No attachment collection is built here, so Attachments stays null; ViewAttachments and
        /// Cleanup both handle that.
        /// </summary>
        public CrewExpenseDetailsWrapper()
        {
        }
        #endregion Constructor
        #region Command functions
        /// <summary>
        /// View the attachments
        /// </summary>
        private void ViewAttachments()
        {
            // A null or empty collection gives Attachments = null and HasPreloadedAttachments =
            // false; a collection with two items is passed as-is with the flag true.
            var param = new ViewCrewExpenseAttachmentParameters(this.NavigationContext)
            {
                Attachments = Attachments != null && Attachments.Any() ? Attachments : null,
                HasPreloadedAttachments = Attachments == null || !Attachments.Any() ? false : true,
                ParentId = this.Id
            };
            this.VMService.ModuleNavigationService.CrewMaintenance.NavigateViewCrewExpenseAttachmentsDialogView(base.NavigationContext, param);
        }

        /// <summary>
        /// Initialise the Attachments
        /// </summary>
        private void InitialiseAttachments()
        {
            // Filter entries are description|pattern pairs; the last entry combines all image
            // types and also admits .gif.
            this.Attachments = new ExpenseAttachmentCollectionViewModel(this.NavigationContext,
                new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters()
                {
                    FileFilter = "bmp files (.bmp)|*.bmp|png files (.png)|*.png|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|All Files|*.bmp;*.gif;*.jpeg;*.jpg;*.png"
                }, this.Id);

            // register for changes of the document collection
            this.Attachments.OnDocumentCollectionChanged += this.OnDocumentCollectionChanged;
            // Both handlers are removed again in Cleanup, so the collection stops referencing this
            // wrapper.
            this.Attachments.OnPropertyValuesChanged += this.OnPropertyValuesChanged;

            // Called only after both handlers are attached, so any change events raised by the
            // refresh are forwarded.
            this.Attachments.Refresh();
        }

        // Make changes visible
        private void OnDocumentCollectionChanged()
        {
            // Checked because ExternalChanges may have no subscribers.
            if (ExternalChanges != null)
                ExternalChanges();
        }

        // Make changes visible
        private void OnPropertyValuesChanged()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }
        #endregion Command functions

        /// <summary>
        /// Only defers to the base implementation.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Null when the parameterless constructor was used or Cleanup has already run.
            if (Attachments != null)
            {
                // unregister from document collection changes
                this.Attachments.OnDocumentCollectionChanged -= this.OnDocumentCollectionChanged;
                this.Attachments.OnPropertyValuesChanged -= this.OnPropertyValuesChanged;

                Attachments.Cleanup();
                // Clearing the reference makes a second Cleanup call skip this block.
                Attachments = null;
            }

            // Runs after the attachments are released.
            base.Cleanup();
        }
    }
}

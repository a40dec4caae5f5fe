/*
 * Shows the attachments of a crew expense from a ViewCrewExpenseAttachmentParameters argument.
 * Refresh first copies the ids and any preloaded collection out of the argument. When nothing is
 * preloaded, it builds an ExpenseAttachmentCollectionViewModel from the parent id and attachment
 * parameters and asks it to load. Otherwise the preloaded collection is shown as given.
 */
using EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.ExpenseAttachments
{
    public class ViewCrewExpenseAttachmentsNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        private AttachmentParameters _attachmentsParameters;
        /// <summary>
        /// Numeric id of the parent record, copied from the parameters and handed to the attachment
        /// collection when it is built.
        /// </summary>
        private int _parentId;

        #endregion

        #region Property Bindings

        private ViewCrewExpenseAttachmentParameters _parameters;

        public ViewCrewExpenseAttachmentParameters Parameters
        {
            get { return _parameters; }
            set { Set(() => Parameters, ref _parameters, value); }
        }

        

        private ExpenseAttachmentCollectionViewModel _attachments;

        public ExpenseAttachmentCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        #endregion

        #region Constructor

        public ViewCrewExpenseAttachmentsNavigationViewModel()
            : base("Expense Attachment", "View Expense Attachment")
        {
        }

        #endregion

        #region Commands Methods

        #endregion

        #region Refresh, Cleanup

        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);

            // When the argument reports preloaded attachments, nothing is created or reloaded,
            // even if the preloaded collection was null or of another type and so was not taken
            // over.
            if (this.Parameters != null && !this.Parameters.HasPreloadedAttachments)
            {
                this.InitialiseAttachments();

                this.RefreshAttachments();
            }
        }

        private void ExtractParameters(object parameter)
        {
            // An argument of any other type, or null, changes nothing, so Refresh carries on with
            // the Parameters from an earlier call.
            if(parameter is ViewCrewExpenseAttachmentParameters)
            {
                this.Parameters = parameter as ViewCrewExpenseAttachmentParameters;
                if(this.Parameters != null)
                {
                    this._parentId = this.Parameters.ParentId;

                    this._attachmentsParameters = this.Parameters.AttachmentsParameters;

                    if(this.Parameters.HasPreloadedAttachments && this.Parameters.Attachments != null && this.Parameters.Attachments is ExpenseAttachmentCollectionViewModel)
                    {
                        this.Attachments = this.Parameters.Attachments as ExpenseAttachmentCollectionViewModel;
                    }
                }
            }
        }

        private void InitialiseAttachments()
        {
            // Built only once; later refreshes reuse either the preloaded collection or the one
            // made with the parent id and attachment parameters of the first call that reached
            // this point.
            if (this._attachments == null)
            {
                this.Attachments = new ExpenseAttachmentCollectionViewModel(this.NavigationContext, this._attachmentsParameters, this._parentId);
            }
        }
        private void RefreshAttachments()
        {
            if (this._attachments != null)
            {
                this.Attachments.Refresh();
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}

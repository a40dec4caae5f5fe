/*
 * Holds the files picked for one crew expense detail and turns them into attachment items.
 * Initialise reads the parent id, attachment parameters, expense detail id and existing attachment
 * count from a parameter dictionary. OnItemCreation then wraps each new file path in a
 * CrewExpenseDetailsAttachmentsViewModel carrying those values and a running image sequence
 * number, so numbering continues after the attachments that already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.ExpenseAttachments
{
    public class CrewExpenseDocumentDataViewModel : BaseAttachmentViewModel
    {
        #region Fields

        private string _parentId;
        private AttachmentParameters _attachmentParameters;
        private int _expenseDetailId;
        private int _attachmentCount;

        /// <summary>
        /// Next sequence number to hand out; stays at 1 when no AttachmentCount is supplied.
        /// </summary>
        private int _imageSequence = 1;
        #endregion

        #region Constructors

        public CrewExpenseDocumentDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction, Action closeAfterSave, string fileFilters)
            : base(context, closeAction, closeAfterSave, files, parameter, fileFilters)
        {

        }

        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context and passes no
        /// actions or files.
        /// </summary>
        public CrewExpenseDocumentDataViewModel(): base(Common.Services.Default.NavigationContext.DesignContext(), null, null, null)
        { }
        #endregion

        #region Refresh, Cleanup

        public override void Initialise(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                // Each key is optional; a missing key leaves its field at the previous value, and
                // the casts throw if a present value has another type, such as a long stored under
                // ExpenseDetailId.
                if (parameters.ContainsKey("ParentNavigationIdKey"))
                {
                    this._parentId = (string)parameters["ParentNavigationIdKey"];
                }
                if (parameters.ContainsKey("Parameters"))
                {
                    this._attachmentParameters = (AttachmentParameters)parameters["Parameters"];
                }
                if(parameters.ContainsKey("ExpenseDetailId"))
                {
                    this._expenseDetailId = (int)parameters["ExpenseDetailId"];
                }
                if (parameters.ContainsKey("AttachmentCount"))
                {
                    this._attachmentCount = (int)parameters["AttachmentCount"];
                    // For example, an AttachmentCount of 3 makes the first new file number 4.
                    this._imageSequence = this._attachmentCount + 1;
                }
            }
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Each file in one batch receives its own sequence number, offset by its position in
            // the batch.
            var attachments = new SpecialisedObservableCollection<CrewExpenseDetailsAttachmentsViewModel>(NavigationContext, files.Select((x, i) => new CrewExpenseDetailsAttachmentsViewModel(NavigationContext, x, _attachmentParameters, _parentId, _expenseDetailId, _imageSequence + i)));
            // Every new item has its validation rules added and SetStartMarkDirty called before
            // the collection is returned.
            attachments.ToList().ForEach(x => { x.AddValidationRules(); x.SetStartMarkDirty(); });
            // Advanced by the number of files in the batch, so the next batch continues the
            // numbering.
            _imageSequence += attachments.Count();
            // Example: with _imageSequence at 4 and two files, the items are numbered 4 and 5 and
            // the next batch starts at 6.
            return attachments; 
        }

       

        /// <summary>
        /// Saving is never blocked by this view model's own state.
        /// </summary>
        protected override bool CanSave()
        {
            return true;
        }





        #endregion
    }


}

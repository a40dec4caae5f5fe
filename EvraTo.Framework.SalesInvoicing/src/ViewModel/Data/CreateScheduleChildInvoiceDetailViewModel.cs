/*
 * Wraps a CreateScheduleChildInvoiceDetail entity and exposes its note description and preview
 * invoice date for binding. Each setter first passes the incoming value by ref to a Changing hook,
 * so the hook can replace it before comparison. A changed value is then written, the wrapper is
 * marked dirty, the Changed hook runs, and notification is raised. The hooks are empty, and the
 * rules added by the context-taking constructors require both fields.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
	public class CreateScheduleChildInvoiceDetailViewModel : BaseEntityWrapper<CreateScheduleChildInvoiceDetail>
	{
		#region Entity's Properties

		public string NoteDescription
		{
			get
			{
				return Entity?.NoteDescription;
			}
			set
			{
                if (Entity != null)
                {
	                // Runs before the equality check, so the value that gets compared and stored
	                // is whatever the hook leaves in value.
	                OnNoteDescriptionChanging(ref value);

                    if (!Equals(Entity.NoteDescription, value))
                    {
                        Entity.NoteDescription = value;
                        AddIsDirty();
                        OnNoteDescriptionChanged();
                    }
                    RaisePropertyChanged(() => NoteDescription);
                }
            }
		}
		public DateTime? PreviewInvoiceDate
		{
			get
			{
				return Entity?.PreviewInvoiceDate;
			}
			set
			{
                if (Entity != null)
                {
	                OnPreviewInvoiceDateChanging(ref value);

                    if (!Equals(Entity.PreviewInvoiceDate, value))
                    {
                        Entity.PreviewInvoiceDate = value;
                        AddIsDirty();
                        OnPreviewInvoiceDateChanged();
                    }
                    RaisePropertyChanged(() => PreviewInvoiceDate);
                }
            }
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Wraps an existing entity and registers the two required-field rules.
		/// </summary>
		public CreateScheduleChildInvoiceDetailViewModel(INavigationContext navigationContext, CreateScheduleChildInvoiceDetail entity)
			:base(entity, navigationContext, false, true)
		{
			AddValidationRules();
		}
		/// <summary>
		/// A fresh entity has a null description and no date, so both rules fail until the user
		/// fills them in.
		/// </summary>
		public CreateScheduleChildInvoiceDetailViewModel(INavigationContext navigationContext)
			:base(new CreateScheduleChildInvoiceDetail(), navigationContext, true, true)
		{
			AddValidationRules();
        }
		/// <summary>
		/// Registers no validation rules.
		/// </summary>
		public CreateScheduleChildInvoiceDetailViewModel()
		{
		}

		#endregion

		#region Methods

		private void AddValidationRules()
		{
			// A whitespace-only description counts as missing. An empty string from a rule marks
			// the field as valid.
			AddPropertyValidation(() => NoteDescription, () => string.IsNullOrWhiteSpace(NoteDescription) ? "Description is missing." : string.Empty);
			// Checks only that a date is present. Any date passes.
			AddPropertyValidation(() => PreviewInvoiceDate, () => !PreviewInvoiceDate.HasValue ? "Date is missing." : string.Empty);
        }

        #endregion

		#region Change handler stubs
        /// <summary>
        /// These public hooks do nothing, so the setters' behaviour comes entirely from the
        /// comparison, the dirty flag and the notification.
        /// </summary>
        public void OnNoteDescriptionChanging(ref string value)
        {
        }

        public void OnNoteDescriptionChanged()
        {
        }

        public void OnPreviewInvoiceDateChanging(ref DateTime? value)
        {
        }

        public void OnPreviewInvoiceDateChanged()
        {
        }

		#endregion
    }
}

/*
 * Adds edit-state flags to the arrangement wrapper: Edited marks that an edit has finished and
 * IsEditVisible is a second flag, both written through the base Set helper with a property
 * expression and a backing field.
 */
#nullable disable
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using Unity;
using System.ComponentModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Forms
{
    public partial class FormTemplateArrangementLightWrapper : FormTemplateArrangementLightViewModel
    {

        #region Fields

        #endregion

        #region Public Properties

        public bool Edited
        {
            get => _edited;
            set => Set(() => Edited, ref _edited, value);
        }

        public bool IsEditVisible
        {
            get => _isEditVisible;
            set => Set(() => IsEditVisible, ref _isEditVisible, value);
        }

        #endregion
        #region Constructors

        public FormTemplateArrangementLightWrapper()
        {

        }

        private void FormTemplateArrangementLightWrapper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Sets the flag through the Edited property rather than the field, so the change also goes
        /// through Set.
        /// </summary>
        private void EditComplete()
        {
            Edited = true;
        }
    }

}

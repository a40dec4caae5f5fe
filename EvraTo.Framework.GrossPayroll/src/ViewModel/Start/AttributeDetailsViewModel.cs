/*
 * Represents one selectable attribute row with a name, a description and a selection flag, each
 * exposed as a bindable property written through Set. AddEditPayscaleItemViewModel fills six of
 * these in a fixed list and reads IsSelected when saving.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel;



namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AttributeDetailsViewModel:BaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// False for every row the payscale dialog creates; only a change from outside turns it on.
        /// </summary>
        private bool _isSelected;

        private string _name;

        private string _description;
        #endregion Private Fields

        #region Public Properties     

        /// <summary>
        /// Gets sets the IsSelected.
        /// </summary>      
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // This is the only flag the payscale dialog filters on when saving; Name and
                // Description are copied from the rows that pass.
                Set(() => this.IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Gets sets the Name.
        /// </summary>      
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                Set(() => this.Name, ref _name, value);
            }
        }

        /// <summary>
        /// Gets sets the Description.
        /// </summary>      
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                Set(() => this.Description, ref _description, value);
            }
        }
        #endregion Public Properties

    }
}

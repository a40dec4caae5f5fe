/*
 * Holds four independent label and message strings as bindable properties, each backed by its own
 * private field and written only through the base Set helper. None depends on another, so they can
 * be assigned in any order.
 */
using EvraTo.Framework.Common.ViewModel;
using System.Security.Cryptography.X509Certificates;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public class InspectionRequiredDateTypeAttributes : BaseViewModel
    {
        private string _inspectionDateLabel;

        public string InspectionDateLabel
        {
            get { return _inspectionDateLabel; }
            // Set receives the backing field by ref plus an expression naming the property, so
            // writes should go through the property, not the field, for the base helper to see
            // them.
            set { this.Set(() => this.InspectionDateLabel, ref _inspectionDateLabel, value); }
        }

        private string _userCanModifyDateCheckboxLabel;

        public string UserCanModifyDateCheckboxLabel
        {
            get { return _userCanModifyDateCheckboxLabel; }
            set { this.Set(() => this.UserCanModifyDateCheckboxLabel, ref _userCanModifyDateCheckboxLabel, value); }
        }

        private string _validationText;

        public string ValidationText
        {
            get { return _validationText; }
            set { this.Set(() => this.ValidationText, ref _validationText, value); }
        }

        private string _sideListDateLabel;

        public string SideListDateLabel
        {
            get { return _sideListDateLabel; }
            set { this.Set(() => this.SideListDateLabel, ref _sideListDateLabel, value); }
        }
    }
}

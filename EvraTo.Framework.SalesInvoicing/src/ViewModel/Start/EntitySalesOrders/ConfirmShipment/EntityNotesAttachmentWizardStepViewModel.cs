/*
 * Wizard step that collects delivery notes and holds an attachments collection while confirming a
 * shipment. It shares an EntityConfirmShipmentResponseViewModel with the other steps of the
 * wizard. When the user moves forward, GoNext copies the notes into that shared object before the
 * base step advances, so later steps can read them. Cleanup releases the attachments collection
 * before the base class cleans up.
 */
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.ConfirmShipment
{
    public class EntityNotesAttachmentWizardStepViewModel : WizardStepViewModel<EntityConfirmShipmentResponseViewModel>
    {
        DocumentDetailCollectionViewModel _attachments;
        string _deliveryNotes;
        #region ctor
        public DocumentDetailCollectionViewModel Attachments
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

        public string DeliveryNotes
        {
            get
            {
                return _deliveryNotes;
            }
            set
            {
                Set(() => DeliveryNotes, ref _deliveryNotes, value);
            }
        }

        public EntityNotesAttachmentWizardStepViewModel(INavigationContext context,
                                                          EntityConfirmShipmentResponseViewModel sharedData,
                                                          int stepNumber) : base(context, "Notes & Attachment", null, sharedData, stepNumber)
        {

        }
        #endregion

        public override void GoNext()
        {
            // The notes are copied only when shared data exists. With a null SharedData the step
            // still advances and the notes are not passed on.
            if (SharedData != null)
            {
                SharedData.DeliveryNotes = DeliveryNotes;
            }

            base.GoNext();
        }

        /// <summary>
        /// The collection is cleaned up and the field set to null, so a second Cleanup call skips
        /// it.
        /// </summary>
        public override void Cleanup()
        {
            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }
            base.Cleanup();
        }
    }
}

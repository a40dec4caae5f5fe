using System.Net.Mail;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Document;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.Resource.Resources.ModuleResource;
using EvraTo.Framework.Resource.Util;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Utilities;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// View model for the report work done attachments tab, where files and links are added, viewed
    /// and deleted.
    /// </summary>
    public partial class ReportWorkDoneAttachmentsTabViewModel : ViewModelBase
    {
        #region Class/Service Members

        private IHotelDefectManagerService _service;
        private ReportWorkDoneAttachmentsTabModel _attachmentsModel;

        #endregion

        #region View Model Members

        /// <summary>
        /// Gets or Sets work done attachment model
        /// </summary>
        public ReportWorkDoneAttachmentsTabModel AttachmentsModel
        {
            get { return _attachmentsModel; }
            set
            {
                // Notifies only when a different instance is assigned; adding to or removing from
                // the model's lists must notify through the model.
                if (_attachmentsModel != value)
                {
                    // Set before raising PropertyChanged so the grid rebinds to the new model.
                    _attachmentsModel = value;
                    RaisePropertyChanged(nameof(AttachmentsModel));
                }

            }
        }

        /// <summary>
        /// Gets or Sets workflow status
        /// </summary>
        public WorkflowStatus WorkflowStatus { get; set; }

        #endregion

        #region Command

        /// <summary>
        /// Load Attachment Command
        /// </summary>
        public ICommand LoadAttachmentsCommand { get; set; }

        /// <summary>
        /// View Attachment Command
        /// </summary>
        public ICommand ViewAttachmentCommand { get; set; }

        /// <summary>
        /// Add Attachment Command
        /// </summary>
        public ICommand PathButtonAddCommand { get; set; }

        /// <summary>
        /// Add Attachment Link Command
        /// </summary>
        public ICommand PathButtonAddLinkCommand { get; set; }

        /// <summary>
        /// Delete attachment command
        /// </summary>
        public ICommand PathButtonDeleteCommand { get; set; }

        /// <summary>
        /// Gets/Sets attachment row loading command
        /// </summary>
        public ICommand RowLoadingCommand { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Hotel Defect Manager Service</param>
        /// <param name="unityContainer">Unity Container</param>
        public ReportWorkDoneAttachmentsTabViewModel(IHotelDefectManagerService service, IUnityContainer unityContainer)
            : base(unityContainer)
        {
            // Only the service is kept; the commands and WorkflowStatus keep their defaults until
            // set.
            _service = service;
        }
        #endregion
    }
}

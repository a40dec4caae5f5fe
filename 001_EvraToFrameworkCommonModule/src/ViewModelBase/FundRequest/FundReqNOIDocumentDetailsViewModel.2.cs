using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.IO;
using System.Diagnostics;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// View Model class of the FundReqNOIDocumentDetails entity.
    /// </summary>
    public class FundReqNOIDocumentDetailsViewModel : BaseEntityWrapper<FundReqNOIDocumentDetails>
    {
        #region Code Generated Properties
		/// <summary>
		/// Property representing the FrdId entity property
		/// </summary>
		public string FrdId
		{
			// Held on the view model only. Unlike the entity-backed properties below, a change
			// here never reaches the entity and never marks it dirty. Set raises a notification
			// only when the value differs.
			get { return this._frdId; }			
			set 
			{ 
				Set(() => FrdId, ref this._frdId, value);
			}			
		}
		
		
		/// <summary>
		/// Property representing the EttId entity property
		/// </summary>
		public string EttId
		{
			// With no entity the getter yields null and the setter does nothing, not even a change
			// notification.
			get { return this.Entity != null ? this.Entity.EttId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					// Dirty is marked only on a real change as judged by object.Equals, so a
					// string going from null to empty still counts as a change.
					if (!object.Equals(this.Entity.EttId, value))
					{
						this.Entity.EttId = value;
						this.AddConditionalIsDirty();
					}
					// Raised even when the value is unchanged, so bindings refresh on every
					// assignment.
					this.RaisePropertyChanged(() => EttId);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the CoyId entity property
		/// </summary>
		public string CoyId
		{
			get { return this.Entity != null ? this.Entity.CoyId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CoyId);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the VesselName entity property
		/// </summary>
		public string VesselName
		{
			get { return this.Entity != null ? this.Entity.VesselName : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselName, value))
					{
						this.Entity.VesselName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => VesselName);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the CreatedOn entity property
		/// </summary>
		public Nullable<DateTime> CreatedOn
		{
			get { return this.Entity != null ? this.Entity.CreatedOn : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					// DateTime comparison includes the time of day, so a value differing only in
					// its time still marks the entity dirty.
					if (!object.Equals(this.Entity.CreatedOn, value))
					{
						this.Entity.CreatedOn = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CreatedOn);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the FileName entity property
		/// </summary>
		public string FileName
		{
			get { return this.Entity != null ? this.Entity.FileName : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FileName, value))
					{
						this.Entity.FileName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => FileName);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the CreatedBy entity property
		/// </summary>
		public string CreatedBy
		{
			get { return this.Entity != null ? this.Entity.CreatedBy : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CreatedBy, value))
					{
						this.Entity.CreatedBy = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CreatedBy);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the UpdatedOn entity property
		/// </summary>
		public Nullable<DateTime> UpdatedOn
		{
			get { return this.Entity != null ? this.Entity.UpdatedOn : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UpdatedOn, value))
					{
						this.Entity.UpdatedOn = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => UpdatedOn);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the UpdatedBy entity property
		/// </summary>
		public string UpdatedBy
		{
			get { return this.Entity != null ? this.Entity.UpdatedBy : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UpdatedBy, value))
					{
						this.Entity.UpdatedBy = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => UpdatedBy);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the EtxId entity property
		/// </summary>
		public string EtxId
		{
			get { return this.Entity != null ? this.Entity.EtxId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.EtxId, value))
					{
						this.Entity.EtxId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => EtxId);
				}
			}			
		}
		
		#endregion
		
		#region Fields
		private string _frdId;
		/// <summary>
		/// Filled once at construction from UpdatedOn. Later edits to UpdatedOn do not refresh it.
		/// </summary>
		private DateTime? _updatedOnDate;
		private RelayCommand _printCommand;

		#endregion

		#region Properties

		/// <summary>
		/// Property to hold the Date part of UpdatedOn
		/// </summary>
		public DateTime? UpdatedOnDate
		{
			get { return _updatedOnDate; }
			set { Set(() => UpdatedOnDate, ref _updatedOnDate, value); }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="entity">The Model.</param>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		public FundReqNOIDocumentDetailsViewModel(FundReqNOIDocumentDetails entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="entity">The datamodel.</param>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public FundReqNOIDocumentDetailsViewModel(FundReqNOIDocumentDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, markNavigationContextStateOnSave: false, isStartMarkingDirty: isStartMarkingDirty, initialiseChildViewModels: true)
		{
			// Runs after the base constructor has attached the entity, so UpdatedOnDate is derived
			// from the entity's stored UpdatedOn.
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		public FundReqNOIDocumentDetailsViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public FundReqNOIDocumentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new FundReqNOIDocumentDetails(), context, markNavigationContextStateOnSave: true, isStartMarkingDirty: isStartMarkingDirty, initialiseChildViewModels: true)
		{
			OnInitialised();
		}

		/// <summary>
		/// This constructor skips OnInitialised, so UpdatedOnDate stays null.
		/// </summary>
		public FundReqNOIDocumentDetailsViewModel()
		{
		}
		#endregion

		#region Private Handlers

		private void OnInitialised()
		{
			if (this.UpdatedOn.HasValue)
			{
				// Only the date part is kept, so a stamp taken mid-afternoon becomes midnight of
				// that same day.
				this.UpdatedOnDate = this.UpdatedOn.Value.Date;
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Gets the <see cref="RelayCommand"/> that represents the command that must be executed when the user requests to print the document
		/// </summary>
		/// <value>A print command.</value>
		public RelayCommand PrintCommand
		{
			get
			{
				// Created on first access and cached, so every binding gets the same command
				// instance.
				return _printCommand ?? (_printCommand = new RelayCommand(Print));
			}
		}


		/// <summary>
		/// print report
		/// </summary>
		private async void Print()
		{
			// Without an EttId the command does nothing and shows no warning.
			if (!string.IsNullOrWhiteSpace(EttId))
			{
				string documentPath = null;
				// Paired with RemoveIsBusy in the finally block, so the busy indicator is released
				// even when the download is cancelled.
				AddIsBusy();
				try
				{
					// Only EttId comes from the entity. EtxId is sent as the fixed value given
					// here.
					documentPath =await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
					{
						EttId = this.EttId,
						EtxId= "GLAS00000201"
					}, null, CreateCurrentCancelationToken());
				}
			
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				// A cancelled download leaves documentPath null, so it ends in the same warning as
				// a missing document.
				if (!string.IsNullOrWhiteSpace(documentPath))
				{
					// A path can come back while no file exists at it locally. That case shows the
					// same warning as an empty path.
					if(File.Exists(documentPath))
					{
						// Process.Start with a file path opens the file in the program associated
						// with its type.
						Process.Start(documentPath);
					}
					else
					{
						VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Document does not exist.");
					}
				}
				else
				{
					VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Document does not exist.");
				}
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Publishes a queue request tagged with this view's navigation context ID. The flags ask
		/// the receiver to open the downloaded file and show the success message.
		/// </summary>
		private void SendRequestMessenger(string _reportRequestId)
		{
			var msg = new Framework.Common.Model.CustomQueueRequest();
			msg.RequestId = _reportRequestId; ;
			msg.OpenDownloadedFile = true;
			msg.ShowFileDownloadedMessage = true;
			msg.SuccessMessage = "Report generated successfully.";
			GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Messaging.EntityChangedMessage<Model.CustomQueueRequest>(msg, Messaging.ChangeTypes.Created, NavigationContext.ID));

		}

		#endregion
	}
}

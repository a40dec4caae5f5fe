/*
 * Wraps a BookmarkDetail entity for binding and adds selection flags whose changes go out through
 * the MVVM Light default Messenger under string tokens. Only recipients registered for a token
 * receive its message. The Bkl* properties write to Entity and call AddConditionalIsDirty on a
 * real change. The operational-manual and safety-card checkboxes pair with existence and
 * initial-load flags, so the first change after an existing bookmark loads does not mark the
 * wrapper dirty. ViewSelectedAttachment opens the document address only when it is an absolute
 * http or https URI.
 */
#region Directives

using System;
using System.Diagnostics;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region BookmarkDetailViewModel

	public partial class BookmarkDetailViewModel : BaseEntityWrapper<BookmarkDetail>
	{

		#region Properties
		/// <summary>
		/// Sets and gets the IsSEPVisible property.
		/// </summary>
		public bool IsSEPVisible
		{
			get { return _isSEPVisible; }
			set { Set(() => IsSEPVisible, ref _isSEPVisible, value); }
		}
		/// <summary>
		/// Sets and gets the IsSEPRemoveCheck property.
		/// </summary>
		public bool IsSEPRemoveCheck
		{
			get { return _isSEPRemoveCheck; }
			set
			{
				// The message is sent only when Set reports that the stored value changed, so
				// assigning the same value twice broadcasts once.
				if (Set(() => IsSEPRemoveCheck, ref _isSEPRemoveCheck, value))
				{
					Messenger.Default.Send(IsSEPRemoveCheck, "SEPSelection");
				}
			}
		}
		public bool IsAvailableSEPChecked
		{
			get { return _isAvailableSEPChecked; }
			set
			{
				if (Set(() => IsAvailableSEPChecked, ref _isAvailableSEPChecked, value))
				{
					Messenger.Default.Send(IsAvailableSEPChecked, "AvailableSEP");
				}
			}
		}
		public bool IsOperationalManualChecked
		{
			get { return _isOperationalManualChecked; }
			set
			{
				if (Set(() => IsOperationalManualChecked, ref _isOperationalManualChecked, value))
				{
					// Together the two branches reduce to not being in the initial load:
					// AddIsDirty runs whenever _isInitialOperationalManualLoad is false, whatever
					// IsBookMarkOperationalManualExist holds.
					if (!_isInitialOperationalManualLoad && IsBookMarkOperationalManualExist || (!_isInitialOperationalManualLoad && !IsBookMarkOperationalManualExist))
					{
						AddIsDirty();
					}	
					// Written to the field rather than the property, so no PropertyChanged is
					// raised for IsInitialOperationalManualLoad. Example: existence set true makes
					// the flag true. The first check from loading then leaves dirty state alone
					// and clears the flag, and a later uncheck calls AddIsDirty.
					_isInitialOperationalManualLoad = false;

					Messenger.Default.Send(IsOperationalManualChecked, "OperationManualSelection");
				}
			}
		}
		public bool IsSafetyCardsChecked
		{
			get { return _isSafetyCardsChecked; }
			set
			{
				if (Set(() => IsSafetyCardsChecked, ref _isSafetyCardsChecked, value))
				{
					// As with the operational manual, this marks dirty whenever
					// _isInitialSafetyCardLoad is false.
					if (!_isInitialSafetyCardLoad && IsBookmarkSafetyCardExist || (!_isInitialSafetyCardLoad && !IsBookmarkSafetyCardExist))
					{
						AddIsDirty();
					}
					_isInitialSafetyCardLoad = false;

					Messenger.Default.Send(IsSafetyCardsChecked, "SafetyCardSelection");
				}
			}
		}

		/// <summary>
		/// Starts true, so the first change of IsOperationalManualChecked is skipped for dirty
		/// tracking even if IsBookMarkOperationalManualExist is never set.
		/// </summary>
		private bool _isInitialOperationalManualLoad = true;
		public bool IsBookMarkOperationalManualExist
		{
			get { return _isBookMarkOperationalManualExist; }
			set
			{
				if (Set(() => IsBookMarkOperationalManualExist, ref _isBookMarkOperationalManualExist, value))
				{
					// Copies existence into the initial-load flag: true arms the skip for the next
					// check change, and false makes the next change mark the wrapper dirty at
					// once.
					IsInitialOperationalManualLoad = IsBookMarkOperationalManualExist;
				}
			}
		}

		private bool _isInitialSafetyCardLoad = true;
		public bool IsBookmarkSafetyCardExist
		{
			get { return _isBookmarkSafetyCardExist; }
			set
			{
				if (Set(() => IsBookmarkSafetyCardExist, ref _isBookmarkSafetyCardExist, value))
				{
					IsInitialSafetyCardLoad = IsBookmarkSafetyCardExist;
				}
			}
		}

		public bool IsInitialOperationalManualLoad
		{
			get { return _isInitialOperationalManualLoad; }
			set { Set(() => IsInitialOperationalManualLoad, ref _isInitialOperationalManualLoad, value); }
		}

		public bool IsInitialSafetyCardLoad
		{
			get { return _isInitialSafetyCardLoad; }
			set { Set(() => IsInitialSafetyCardLoad, ref _isInitialSafetyCardLoad, value); }
		}

		/// <summary>
		/// Sets and gets the BklId property.
		/// </summary>
		public String BklId
		{
			get { return Entity != null ? Entity.BklId : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BklId, value))
					{
						Entity.BklId = value;
						// These entity fields use the conditional dirty call rather than the
						// AddIsDirty used by the checkbox setters.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BklId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the BklType property.
		/// </summary>
		public String BklType
		{
			get { return Entity != null ? Entity.BklType : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BklType, value))
					{
						Entity.BklType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BklType);
				}
			}
		}

		/// <summary>
		/// Sets and gets the BklDocumentUrl property.
		/// </summary>
		public String BklDocumentUrl
		{
			get { return Entity != null ? Entity.BklDocumentUrl : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BklDocumentUrl, value))
					{
						Entity.BklDocumentUrl = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BklDocumentUrl);
				}
			}
		}

		/// <summary>
		/// Sets and gets the BklNumber property.
		/// </summary>
		public String BklNumber
		{
			get { return Entity != null ? Entity.BklNumber : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BklNumber, value))
					{
						Entity.BklNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BklNumber);
				}
			}
		}

		/// <summary>
		/// Sets and gets the BklTitle property.
		/// </summary>
		public String BklTitle
		{
			get { return Entity != null ? Entity.BklTitle : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BklTitle, value))
					{
						Entity.BklTitle = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BklTitle);
				}
			}
		}

		#endregion
		private void ViewSelectedAttachment()
		{
			Uri documentUri;
			// Relative paths, malformed strings, null and schemes other than http and https, such
			// as file, are ignored without error.
			if (Uri.TryCreate(BklDocumentUrl, UriKind.Absolute, out documentUri)
				&& (documentUri.Scheme == Uri.UriSchemeHttp || documentUri.Scheme == Uri.UriSchemeHttps))
			{
				// AbsoluteUri is the normalised, escaped form of the address that is handed to
				// Process.Start.
				Process.Start(documentUri.AbsoluteUri);
			}
		}

		#region Constructors

		public BookmarkDetailViewModel(BookmarkDetail entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public BookmarkDetailViewModel(BookmarkDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public BookmarkDetailViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		public BookmarkDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new BookmarkDetail(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Supplies no entity, so the Bkl* properties read as defaults and ignore sets until Entity
		/// is assigned elsewhere.
		/// </summary>
		public BookmarkDetailViewModel()
		{
		}

		#endregion

		
	}

	#endregion

}

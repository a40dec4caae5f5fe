using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.ViewModel.Chat
{
    /// <summary>
    /// The chat (or feed of updates) about records: which records, of which category, on which channel.
    /// </summary>
    public class VChatViewModel : BaseViewModel
    {
        private MessageCategoryEnum _category;
        private string _referenceIds;
        private bool _isCreateButtonVisible;
        private bool _isLoaded;

        /// <summary>
        /// Creates the chat of a channel.
        /// </summary>
        /// <param name="VUpdateMessageType">The channel of the updates.</param>
        public VChatViewModel(UpdatesType VUpdateMessageType = UpdatesType.SOLMELIX00000001)
        {
            MessageType = VUpdateMessageType;
        }

        /// <summary>
        /// Gets the channel of the updates.
        /// </summary>
        public UpdatesType MessageType { get; }

        /// <summary>
        /// Gets or sets the category of the records.
        /// </summary>
        public MessageCategoryEnum Category
        {
            get { return _category; }
            set { Set(() => Category, ref _category, value); }
        }

        /// <summary>
        /// Gets or sets the identifiers of the records the chat is about.
        /// </summary>
        public string ReferenceIds
        {
            get { return _referenceIds; }
            set { Set(() => ReferenceIds, ref _referenceIds, value); }
        }

        /// <summary>
        /// Gets or sets whether a new message can be started.
        /// </summary>
        public bool IsCreateButtonVisible
        {
            get { return _isCreateButtonVisible; }
            set { Set(() => IsCreateButtonVisible, ref _isCreateButtonVisible, value); }
        }

        /// <summary>
        /// Gets whether the chat has been loaded for its records.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            private set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        /// <summary>
        /// Gets the vessel or company the record belongs to.
        /// </summary>
        public string OwnerId { get; private set; }

        /// <summary>
        /// Gets the name of the vessel or company the record belongs to.
        /// </summary>
        public string OwnerName { get; private set; }

        /// <summary>
        /// Gets the identifiers the record is known by outside the chat.
        /// </summary>
        public string[] ExternalIds { get; private set; }

        /// <summary>
        /// Gets the identifiers (or descriptions) of the record's entity.
        /// </summary>
        public string[] EntityIds { get; private set; }

        /// <summary>
        /// Gets whether the record belongs to an accounting entity rather than a vessel.
        /// </summary>
        public bool IsEntityLevel { get; private set; }

        /// <summary>
        /// Sets the record the chat is about (its owner, its identifiers) and loads the chat for it.
        /// </summary>
        public void GetRecordLevelFeatures(string ownerId, string ownerName, string[] externalIds, string[] entityIds, string recordId, bool isEntityLevel)
        {
            OwnerId = ownerId;
            OwnerName = ownerName;
            ExternalIds = externalIds;
            EntityIds = entityIds;
            IsEntityLevel = isEntityLevel;
            ReferenceIds = recordId;
            IsCreateButtonVisible = !string.IsNullOrEmpty(recordId);
            OnLoad();
        }

        /// <summary>
        /// Loads the chat for its records, once they are set.
        /// </summary>
        public void OnLoad()
        {
            IsLoaded = !string.IsNullOrEmpty(_referenceIds);
        }

        /// <summary>
        /// Gets the numbers the record is known by, sent with a new message.
        /// </summary>
        public string[] ReferenceNumbers { get; private set; }

        /// <summary>
        /// Gets the title of the record, from the parts the caller gave.
        /// </summary>
        public string RecordTitle { get; private set; }

        /// <summary>
        /// Gets the identifier of the record the chat is about.
        /// </summary>
        public string RecordId { get; private set; }

        /// <summary>
        /// Gets whether the record belongs to a company (an entity) rather than a vessel.
        /// </summary>
        public bool IsEntity { get; private set; }
    }
}

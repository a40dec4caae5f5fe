/*
 * Backs an email compose dialog: it collects To, Cc and Bcc addresses typed into search boxes, a
 * subject, an HTML body and file attachments, then hands them to the mail service as a Message. A
 * typed address becomes a recipient only when it is committed through an item-added command or by
 * Send, and only if it matches the email regex. Committed addresses also go into CachedEmailList.
 * Initialise loads that list from Emails.xml in the user preferences directory, and
 * SaveLocalXmlCacheFile writes it back after each send attempt. Initialise creates the collections
 * and cache path that the other members use, so it must run before them; Cleanup clears and nulls
 * the collections and command fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using MessageBodyTypes = EvraTo.DataServices.Shared.Enumerations.Common.EmailBodyType;

namespace EvraTo.Framework.Common.Module.ViewModel.Email
{
    public partial class EmailDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// These names fix the cache file layout: an Emails root holding Email elements, each with
        /// an address attribute. Loading in Initialise and saving in SaveLocalXmlCacheFile must use
        /// the same names.
        /// </summary>
        private const string XmlRootElement = "Emails";
        private const string EmailXmlElementName = "Email";
        private const string AddressAttributeName = "address";
        private const string XmlFileName = "Emails.xml";
        /// <summary>
        /// Full path of the cache file, set by Initialise and reused by SaveLocalXmlCacheFile; it
        /// stays null until Initialise runs.
        /// </summary>
        private string _cachedEmailXmlPath;

        /// <summary>
        /// 2 * 1024 * 1024 = 2,097,152 bytes. AreFilesValid rejects only lengths strictly above
        /// this, so a file of exactly 2,097,152 bytes is accepted.
        /// </summary>
        private const double MaxAttachmentSize = 2 * 1024 * 1024;
        private const string EmailAddressInvalidMessage = "Entered email address is invalid."; 
        /// <summary>
        /// Addresses offered as suggestions. They are loaded from the cache file and extended by
        /// each committed address that is not already present.
        /// </summary>
        private ObservableCollection<string> _cachedEmailList;
        private ObservableCollection<string> _toRecepients;
        private ObservableCollection<string> _ccRecipients;
        private ObservableCollection<string> _bccRecipients;
        private bool _showBcc;
        private string _subject;
        private string _htmlBody;
        private SpecialisedObservableCollection<FileViewModel> _attachments;
        /// <summary>
        /// Text currently typed in the To box; it is not part of ToRecipients until committed.
        /// </summary>
        private string _toSearchText;
        private string _ccSearchText;
        private string _bccSearchText;

        public ObservableCollection<string> CachedEmailList
        {
            get
            {
                return _cachedEmailList;
            }
            set
            {
                Set(() => CachedEmailList, ref _cachedEmailList, value);
            }
        }

        public ObservableCollection<string> ToRecipients
        {
            get
            {
                return _toRecepients;
            }
            set
            {
                Set(() => ToRecipients, ref _toRecepients, value);
            }
        }
        public ObservableCollection<string> CcRecipients
        {
            get
            {
                return _ccRecipients;
            }
            set
            {
                Set(() => CcRecipients, ref _ccRecipients, value);
            }
        }
        public ObservableCollection<string> BccRecipients
        {
            get
            {
                return _bccRecipients;
            }
            set
            {
                Set(() => BccRecipients, ref _bccRecipients, value);
            }
        }
        public bool ShowBcc
        {
            get
            {
                return _showBcc;
            }
            set
            {
                Set(() => ShowBcc, ref _showBcc, value);
            }
        }

        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                Set(() => Subject, ref _subject, value);
            }
        }

        public string HtmlBody
        {
            get
            {
                return _htmlBody;
            }
            set
            {
                Set(() => HtmlBody, ref _htmlBody, value);
            }
        }

        public SpecialisedObservableCollection<FileViewModel> Attachments
        {
            get { return _attachments; }
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }

        public string ToSearchText
        {
            get
            {
                return _toSearchText;
            }
            set
            {
                Set(() => ToSearchText, ref _toSearchText, value);
                // Clearing the box drops its validation rule so an earlier invalid-address result
                // does not stay in force. RaiseCommandChanges then re-validates and refreshes
                // Send, whose enabled state depends on this text.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ValidationRules.Remove("ToSearchText");
                }
                RaiseCommandChanges();
            }
        }

        public string CcSearchText
        {
            get
            {
                return _ccSearchText;
            }
            set
            {
                Set(() => CcSearchText, ref _ccSearchText, value);
                // Unlike the To box, this setter does not call RaiseCommandChanges, because
                // CanSend reads only the To text and ToRecipients.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ValidationRules.Remove("CcSearchText");
                }
                
            }
        }

        public string BccSearchText
        {
            get
            {
                return _bccSearchText;
            }
            set
            {
                Set(() => BccSearchText, ref _bccSearchText, value);
                if (string.IsNullOrWhiteSpace(value))
                {
                    ValidationRules.Remove("BccSearchText");
                }
            }
        }

        /// <summary>
        /// Command backing fields, created on first read of their properties and set back to null
        /// by Cleanup.
        /// </summary>
        private RelayCommand<FileViewModel> _removeAttachmentCommand;
        private RelayCommand _addAttachmentCommand;
        private RelayCommand _showBccCommand;
        private RelayCommand _toItemAddedCommand;
        private RelayCommand _ccItemAddedCommand;
        private RelayCommand _bccItemAddedCommand;
        private RelayCommand _sendCommand;
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Each command property creates its RelayCommand on first read and returns that same
        /// instance afterwards, until Cleanup nulls the field.
        /// </summary>
        public RelayCommand<FileViewModel> RemoveAttachmentCommand => _removeAttachmentCommand ??
            (_removeAttachmentCommand = new RelayCommand<FileViewModel>(RemoveAttachment));

        public RelayCommand AddAttachmentCommand => _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment, CanAddAttachment));

        public RelayCommand ShowBccCommand => _showBccCommand ?? (_showBccCommand = new RelayCommand(ShowBccChanged));

        public RelayCommand ToItemAddedCommand => _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));

        public RelayCommand CcItemAddedCommand => _ccItemAddedCommand ?? (_ccItemAddedCommand = new RelayCommand(AddCcSearchTextToCcRecipients));

        public RelayCommand BccItemAddedCommand => _bccItemAddedCommand ?? (_bccItemAddedCommand = new RelayCommand(AddBccSearchTextToBccRecipients));

        public RelayCommand SendCommand => _sendCommand ?? (_sendCommand = new RelayCommand(Send, CanSend));

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Close));

        private readonly Regex _emailRegex = new Regex("^([\\w\\.\\-]+)@([\\w\\-\\.]+)([.]+[(\\w)]{2,3})", RegexOptions.IgnoreCase);

        /// <summary>
        /// The base receives "Email" and no icon. Only in design mode does the constructor call
        /// Initialise and add sample attachments, recipients, subject and body, so the designer
        /// shows a filled dialog.
        /// </summary>
        public EmailDialogViewModel() : base("Email", null, (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                Initialise();
                Attachments.Add(new FileViewModel("Test Att.pdf"));
                Attachments.Add(new FileViewModel("Test Att1.pdf"));
                ToRecipients.Add("first.user@mail.example");
                CcRecipients = new ObservableCollection<string>()
                {
                    "second.user@mail.example"
                };
                Subject = "Meeting scheduled this Friday";
                HtmlBody = "Please attend the meeting scheduled at 2 PM this Friday";
            }
        }

        public override void RaiseCommandChanges()
        {
            // Validate runs first so the validation state is current before Send re-queries
            // CanSend. The null check is needed because _sendCommand exists only after SendCommand
            // has been read once.
            Validate();
            if (_sendCommand != null)
            {
                _sendCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // The dialog cannot close while Send has the view model marked busy around the mail
            // call.
            return !base.IsBusy;
        }

        protected override void Initialise()
        {
            Attachments = new SpecialisedObservableCollection<FileViewModel>();
            CachedEmailList = new ObservableCollection<string>();
            ToRecipients = new ObservableCollection<string>();
            CcRecipients = new ObservableCollection<string>();
            BccRecipients = new ObservableCollection<string>();
            // Only To changes re-evaluate Send; Cc and Bcc changes do not affect CanSend.
            ToRecipients.CollectionChanged += (sender, e) =>
            {
                RaiseCommandChanges();
            };

            _cachedEmailXmlPath = Path.Combine(Services.Default.Directories.GetUserPreferencesDirectory(), XmlFileName);
            // A missing file leaves the suggestion list empty. Addresses from the file are added
            // as stored, duplicates included.
            if (File.Exists(_cachedEmailXmlPath))
            {
                var xd = XDocument.Load(_cachedEmailXmlPath);
                if (xd.Root != null && xd.Root.HasElements)
                {
                    var emailElements = xd.Root.Elements(EmailXmlElementName);
                    foreach (var emailElement in emailElements)
                    {
                        CachedEmailList.Add(emailElement.Attribute(AddressAttributeName).Value);
                    }
                }
            }

        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type is ignored. The dictionary must contain "EmailSubject",
            // because the indexer throws otherwise; "AttachmentPath" is optional. A blank subject
            // keeps the current Subject. Paths are appended without the duplicate check that
            // AddAttachment applies.
            if (parameter is Dictionary<string, object> parameters)
            {
                var subject = parameters["EmailSubject"] as string;
                List<string> attached = null;
                if (!string.IsNullOrWhiteSpace(subject))
                {
                    Subject = subject;
                }
                if (parameters.ContainsKey("AttachmentPath"))
                {
                    attached = (List<string>)parameters["AttachmentPath"];
                }
                if (attached != null)
                {
                    foreach (var fileName in attached)
                    {
                        Attachments.Add(new FileViewModel(fileName));
                    }
                }
            }
        }

        private bool CanSend()
        {
              // True when the To box holds text the regex matches, or when the box is blank and at
              // least one To recipient exists. For example, text "x" with two recipients gives
              // false, and blank text with an empty list also gives false.
              return !(string.IsNullOrWhiteSpace(ToSearchText) || !_emailRegex.IsMatch(ToSearchText)) || string.IsNullOrWhiteSpace(ToSearchText) && ToRecipients != null && ToRecipients.Count > 0;

        }

        private async void Send()
        {
            // Order matters here. Pending To text is committed first so an address typed but not
            // yet added is still sent. Busy is set before the mail call runs on the thread pool
            // and cleared after it. The cache is saved whatever the result, and the dialog closes
            // only on success.
            if (Validate())
            {
                // Commits the To box before the message is built from ToRecipients.
                AddToSearchTextToToRecipients();
                AddIsBusy();
                var emailMessage = GetMessageInstance();
                var success = await Task.Run(() => VMService.MailService.Send(emailMessage));
                RemoveIsBusy();
                // Saved whether or not sending succeeded, so addresses committed in this dialog
                // are remembered either way.
                SaveLocalXmlCacheFile();
                if (success)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Email sent successfully!");
                    Close();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Email could not be sent!");
                }
            }
        }

        /// <summary>
        /// Registers the To rule once. It returns the invalid-address message for non-empty text
        /// that fails the regex and null otherwise, so an empty box counts as valid. The Cc and Bcc
        /// versions below follow the same pattern for their own boxes.
        /// </summary>
        private void AddToRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(nameof(ToSearchText)))
            {
                ValidationRules.Add(nameof(ToSearchText), () =>
                {
                    if (!string.IsNullOrEmpty(ToSearchText) && !_emailRegex.IsMatch(ToSearchText))
                    {
                        return EmailAddressInvalidMessage;
                    }

                    return null;
                });
            }
        }

        private void AddCcRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(nameof(CcSearchText)))
            {
                ValidationRules.Add(nameof(CcSearchText), () =>
                {
                    if (!string.IsNullOrEmpty(CcSearchText) && !_emailRegex.IsMatch(CcSearchText))
                    {
                        return EmailAddressInvalidMessage;
                    }

                    return null;
                });
            }
        }

        private void AddBccRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(nameof(BccSearchText)))
            {
                ValidationRules.Add(nameof(BccSearchText), () =>
                {
                    if ((!string.IsNullOrEmpty(BccSearchText)) && (!_emailRegex.IsMatch(BccSearchText)))
                    {
                        return EmailAddressInvalidMessage;
                    }

                    return null;
                });
            }
        }
        /// <summary>
        /// The body is always sent as HTML. To and Bcc addresses are trimmed, while Cc addresses
        /// are copied as stored; addresses committed through the Add methods are already trimmed.
        /// Bcc is skipped when the list is null, which ShowBccChanged can cause.
        /// </summary>
        private Message GetMessageInstance()
        {
            var message = new Message()
            {
                Body = HtmlBody,
                Subject = Subject,
                BodyType = MessageBodyTypes.HTML
            };
            foreach(var att in Attachments)
            {
                message.Attachements.Add(att.FileName);
            }


            //To
            foreach(var to in ToRecipients)
            {
                message.ToRecipients.Add(to.Trim());
            }

            //Cc
            foreach(var cc in CcRecipients)
            {
                message.CCRecipients.Add(cc);
            }

            if(BccRecipients != null)
            {
                foreach(var bcc in BccRecipients)
                {
                    message.BCCRecipients.Add(bcc.Trim());
                }
            }
            return message;
        }

        private void ShowBccChanged()
        {
            // When ShowBcc is false at the time the command runs, the Bcc list is discarded.
            // AddBccSearchTextToBccRecipients recreates it on the next commit.
            if(!ShowBcc)
            {
                BccRecipients = null;
            }
        }

        /// <summary>
        /// Attachments can be added once the list exists (it is created when the dialog refreshes).
        /// </summary>
        private bool CanAddAttachment()
        {
            // True from Initialise until Cleanup sets Attachments to null.
            return Attachments != null;
        }

        private void RemoveAttachment(FileViewModel attachment)
        {
            // Cleanup runs only when the item was actually removed, so an item not in the list is
            // left untouched.
            if (attachment != null && Attachments != null && Attachments.Remove(attachment))
            {
                attachment.Cleanup();
            }
        }

        private void AddAttachment()
        {
            var fileDialog = new FileDialogParameters(true)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|" +
                    "JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|" +
                    "Excel Files (.xls)|*.xls " +
                    "|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
#pragma warning restore CS0618 // Type or member is obsolete
                Title = "Open",
                Multiselect = true
            };
            // The filter splits into 26 parts, and 26 / 2 = 13, the number of label and pattern
            // pairs. With indices starting at one, this points at the final All Files pair.
            fileDialog.FilterIndex = fileDialog.Filter.Split('|').Length / 2;
            VMService.DialogService.OpenFileDialog(fileDialog, (result, param) =>
            {
                // Acts only when the dialog returned true and at least one file was chosen. If any
                // chosen file is too large, none of the selection is added. A path already
                // attached, compared with case-sensitive Equals, is skipped.
                if (result != null && result.Value && param.FileNames != null && param.FileNames.Any())
                {
                    if (AreFilesValid(param.FileNames))
                    {
                        foreach (var fileName in param.FileNames)
                        {
                            var exist = Attachments.Any(att => att.FileName.Equals(fileName));
                            if (!exist)
                            {
                                Attachments.Add(new FileViewModel(fileName));
                            }
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert("Select file with size less than 2 MB");
                    }
                }
            });
        }

        private bool AreFilesValid(string[] fileNames)
        {
            // Every file is checked, and the result is false if at least one length is over the
            // limit. For example, sizes of 1 MB and 3 MB give false.
            var isSizeValid = true;
            foreach (var filePath in fileNames)
            {
                var fileLength = new FileInfo(filePath).Length;
                if(fileLength > MaxAttachmentSize)
                {
                    isSizeValid = false;
                }
            }

            return isSizeValid;
        }

        private void AddToSearchTextToToRecipients()
        {
            // The rule is registered before Validate so the typed text is checked. If validation
            // passes, the rule is removed again, so it stays registered only while validation
            // fails.
            AddToRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(nameof(ToSearchText));
            }

            if (!string.IsNullOrWhiteSpace(ToSearchText))
            {
                var toSearchTextValue = ToSearchText.Trim();
                if (_emailRegex.IsMatch(toSearchTextValue))
                {
                    ToRecipients.Add(toSearchTextValue);
                    ToSearchText = null;
                    if (!CachedEmailList.Contains(toSearchTextValue))
                    {
                        CachedEmailList.Add(toSearchTextValue);
                    }
                }
            }
        }

        private void AddCcSearchTextToCcRecipients()
        {
            // Same sequence as the To version, applied to the Cc box and CcRecipients.
            AddCcRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(nameof(CcSearchText));
            }

            if (!string.IsNullOrWhiteSpace(CcSearchText))
            {
                var ccSearchTextValue = CcSearchText.Trim();
                if (_emailRegex.IsMatch(ccSearchTextValue))
                {
                    CcRecipients.Add(ccSearchTextValue);
                    CcSearchText = null;
                    if (!CachedEmailList.Contains(ccSearchTextValue))
                    {
                        CachedEmailList.Add(ccSearchTextValue);
                    }
                }
            }
        }

        private void AddBccSearchTextToBccRecipients()
        {
            AddBccRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(nameof(BccSearchText));
            }

            if (!string.IsNullOrWhiteSpace(BccSearchText))
            {
                var bccSearchTextValue = BccSearchText.Trim();
                if (_emailRegex.IsMatch(bccSearchTextValue))
                {
                    // Recreated because turning Bcc off sets the list to null.
                    if (BccRecipients == null)
                    {
                        BccRecipients = new ObservableCollection<string>();
                    }

                    BccRecipients.Add(bccSearchTextValue);
                    BccSearchText = null;
                    if (!CachedEmailList.Contains(bccSearchTextValue))
                    {
                        CachedEmailList.Add(bccSearchTextValue);
                    }
                }
            }
        }

        private void SaveLocalXmlCacheFile()
        {
            // Rebuilds the whole file from CachedEmailList and overwrites any previous content, so
            // the file always mirrors the in-memory list.
            var xd = new XDocument();
            var emailRoot = new XElement(XmlRootElement);
            foreach(var email in CachedEmailList)
            {
                var emailXml = new XElement(EmailXmlElementName, new XAttribute(AddressAttributeName, email));
                emailRoot.Add(emailXml);
            }

            xd.Add(emailRoot);

            // Failures while creating the directory are swallowed, and the save below is attempted
            // regardless.
            if (!Directory.Exists(Services.Default.Directories.GetUserPreferencesDirectory()))
            {
                try
                {
                    Directory.CreateDirectory(Services.Default.Directories.GetUserPreferencesDirectory());
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            // Writes to the path computed in Initialise.
            xd.Save(_cachedEmailXmlPath);
        }

        public override void Cleanup()
        {
            // Attachments run their own cleanup before the list is cleared. Setting the list to
            // null makes CanAddAttachment false.
            if(Attachments != null)
            {
                Attachments.CleanupItems();
                Attachments.Clear();
                Attachments = null;
            }

            if(ToRecipients != null)
            {
                ToRecipients.Clear();
                ToRecipients = null;
            }

            if(CcRecipients != null)
            {
                CcRecipients.Clear();
                CcRecipients = null;
            }

            if(BccRecipients != null)
            {
                BccRecipients.Clear();
                BccRecipients = null;
            }

            if(CachedEmailList != null)
            {
                CachedEmailList.Clear();
                CachedEmailList = null;
            }

            // Nulling the command fields means the next read of a command property creates a fresh
            // command.
            _addAttachmentCommand = null;
            _removeAttachmentCommand = null;
            _showBccCommand = null;
            _toItemAddedCommand = null;
            _ccItemAddedCommand = null;
            _bccItemAddedCommand = null;
            _sendCommand = null;
            _cancelCommand = null;
            
            // Base cleanup runs last, after this class has released its own collections and
            // commands.
            base.Cleanup();
        }

    }
}

/*
 * Previews a stored document attachment in a dialog. RefreshAsync runs three steps in a fixed
 * order. First it reads ids, file type and title from the navigation parameter. Then it raises one
 * display flag from that file type. Finally it downloads the file by _ettId and renders it
 * according to the flag. Word files load into a rich text box that the view registers through an
 * attached property, text files become a string, images a frozen bitmap, and PDFs a temporary file
 * URI. DownloadCommand opens the file identified by _dmfId and then closes the dialog.
 */
using Aspose.Words;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
	[Obsolete]
	public partial class ViewDocumentAttachmentsDialogViewModel : BaseNavigationViewModel
	{
		#region Members



		/// <summary>
		/// _dmfId is used by the download command, while _ettId identifies the file fetched for the
		/// preview.
		/// </summary>
		private string _dmfId;
		private string _ettId;
		private DocumentFileType _documentFileType;
		private bool _isDocumentType;
		private bool _isImageType;
		private bool _isPdfType;
		private bool _isExcelType;
		private bool _isTxtType;
		private ImageSource _attachedImage;
		private string _pdfDocument;
		private string _textContent;
		private RelayCommand _downloadCommand;
		#endregion Members

		#region Properties

		public bool IsDocumentType
		{
			get
			{
				return _isDocumentType;
			}
			set
			{
				Set(() => IsDocumentType, ref _isDocumentType, value);
			}
		}

		public bool IsImageType
		{
			get
			{
				return _isImageType;
			}
			set
			{
				Set(() => IsImageType, ref _isImageType, value);
			}
		}

		public bool IsPdfType
		{
			get
			{
				return _isPdfType;
			}
			set
			{
				Set(() => IsPdfType, ref _isPdfType, value);
			}
		}

		public bool IsExcelType
		{
			get
			{
				return _isExcelType;
			}
			set
			{
				Set(() => IsExcelType, ref _isExcelType, value);
			}
		}

		public bool IsTxtType
		{
			get
			{
				return _isTxtType;
			}
			set
			{
				Set(() => IsTxtType, ref _isTxtType, value);
			}
		}

		public ImageSource AttachedImage
		{
			get
			{
				return _attachedImage;
			}
			set
			{
				Set(() => AttachedImage, ref _attachedImage, value);
			}
		}

		public string PdfDocument
		{
			get
			{
				return _pdfDocument;
			}
			set
			{
				Set(() => PdfDocument, ref _pdfDocument, value);
			}
		}

		public string TextContent
		{
			get
			{
				return _textContent;
			}
			set
			{
				Set(() => TextContent, ref _textContent, value);
			}
		}

		/// <summary>
		/// The view sets this attached property on an element. The change callback stores the box
		/// in a static field, so every instance of this view model renders into whichever box was
		/// attached last.
		/// </summary>
		public static readonly DependencyProperty RichTextBoxProperty = DependencyProperty.RegisterAttached("RichTextBox",
																											typeof(RadRichTextBox),
																											typeof(ViewDocumentAttachmentsDialogViewModel),
																											new FrameworkPropertyMetadata(OnRichTextBoxChanged));
		private static RadRichTextBox richTextBox = null;

		/// <summary>
		/// Keeps the rich text box the view attaches, so that previews load into it.
		/// </summary>
		private static void OnRichTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			richTextBox = e.NewValue as RadRichTextBox;
		}

		public static RadRichTextBox GetRichTextBox(DependencyObject element)
		{
			return (RadRichTextBox)element.GetValue(RichTextBoxProperty);
		}

		public RelayCommand DownloadCommand
		{
			get
			{

				// Created on first access and reused afterwards.
				return _downloadCommand ?? (_downloadCommand = new RelayCommand(DownLoad)); ;
			}

		}

		#endregion Properties

		/// <summary>
		/// The order matters: CheckFileType reads the file type that ExtractNavigationParameters
		/// sets, and GetViewData picks its rendering path from the flags that CheckFileType raises.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			ExtractNavigationParameters(parameter);
			CheckFileType();
			await GetViewData();
		}

		/// <summary>
		/// After the opener finishes, the busy indicator is removed and the dialog is closed.
		/// </summary>
		private async void DownLoad()
		{
			var documentManagerOpener = new Data.DocumentFileOpener(NavigationContext, _dmfId);
			if (documentManagerOpener != null)
			{
				AddIsBusy();
				await documentManagerOpener.ViewDocumentManagerFileAsync(false);
				RemoveIsBusy();
				CloseAfterSave();
			}
		}

		#region Private Members

		/// <summary>
		/// A parameter of any other type is ignored. The file type text is mapped to an enum member
		/// name through its EnumValueDataAttribute. If no member matches, Enum.Parse receives null
		/// and throws. Title example: FileName "report.docx" with FileVersion 3 gives "report.docx
		/// (3.0)".
		/// </summary>
		private void ExtractNavigationParameters(object parameter)
		{
			if (parameter != null && parameter is DocumentManagerParameter)
			{
				var param = parameter as DocumentManagerParameter;
				_dmfId = param.DMFId;
				_ettId = param.EttId;
				var fileType = param.FileType;
				if (!string.IsNullOrWhiteSpace(fileType))
				{
					_documentFileType = (DocumentFileType)Enum.Parse(typeof(DocumentFileType),
						GetEnumItemFromKeyValue(typeof(DocumentFileType), fileType));
				}
				var title = string.Format("{0} ({1}.0)", param.FileName, param.FileVersion);
				Title = title;
				Description = title;
			}
		}

		/// <summary>
		/// Scans the public fields of the enum type and compares only the first
		/// EnumValueDataAttribute of each with an exact, case-sensitive match. The first matching
		/// field's name is returned, or null when none matches.
		/// </summary>
		public string GetEnumItemFromKeyValue(Type enumType, string keyValue)
		{
			FieldInfo[] fields = enumType.GetFields();

			for (int i = 0; i < fields.Count(); i++)
			{
				EnumValueDataAttribute[] attributes = (EnumValueDataAttribute[])fields[i].GetCustomAttributes(typeof(EnumValueDataAttribute), false);
				if (attributes.Length > 0 && attributes[0].KeyValue == keyValue)
				{
					return fields[i].Name;
				}
			}

			return null;
		}

		/// <summary>
		/// Flags are only ever set to true here, never reset. Txt counts as a document type until
		/// ShowDocumentAsync switches it to text display. A type outside these lists raises no
		/// flag, so nothing is rendered.
		/// </summary>
		private void CheckFileType()
		{
			if (_documentFileType == DocumentFileType.Doc
				|| _documentFileType == DocumentFileType.Docx
				|| _documentFileType == DocumentFileType.Txt)
			{
				IsDocumentType = true;
			}
			else if (_documentFileType == DocumentFileType.Xlsx
					|| _documentFileType == DocumentFileType.Xls
					|| _documentFileType == DocumentFileType.Csv)
			{
				IsExcelType = true;
			}
			else if (_documentFileType == DocumentFileType.Jpg
					|| _documentFileType == DocumentFileType.Jpeg
					|| _documentFileType == DocumentFileType.Png
					|| _documentFileType == DocumentFileType.Bmp)
			{
				IsImageType = true;
			}
			else if (_documentFileType == DocumentFileType.Pdf)
			{
				IsPdfType = true;
			}
		}

		private async Task GetViewData()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			// default(CancellationToken) can never be cancelled, so the download always runs to
			// completion or failure.
			CancellationToken cancelToken = default(CancellationToken);

			try
			{
				await ShowDocumentAsync(cancelToken);
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Does nothing when _ettId is blank. Any exception is swallowed, which leaves the preview
		/// empty, and the finally block still removes the busy indicator.
		/// </summary>
		private async Task ShowDocumentAsync(CancellationToken cancelToken)
		{
			if (!string.IsNullOrWhiteSpace(_ettId))
			{
				CloudFile cloudFileDetail = null;
				var request = new CloudDocumentDownloadRequest
				{
					Identifier = _ettId,
					DocumentCategory = DocumentCategory.Shipdoc,
					DocumentFileType = _documentFileType
				};

				AddIsBusy();
				try
				{
					cloudFileDetail = await VMService.DataService.DocumentService.GetCloudDocumentData(request, cancelToken);
					if (cloudFileDetail != null)
					{
						if (cloudFileDetail.DocumentByteStream != null)
						{
							using (var memoryStream = new MemoryStream())
							{

								await cloudFileDetail.DocumentByteStream.CopyToAsync(memoryStream);
								// The copy leaves the position at the end, so it is rewound before
								// any reader uses the stream.
								memoryStream.Position = 0;
								if (IsDocumentType)
								{
									// Within document types, the branch is chosen by the
									// lower-cased extension of the returned file name, not by
									// _documentFileType. A missing name or any other extension
									// shows nothing.
									var fileExtension = !string.IsNullOrWhiteSpace(cloudFileDetail.FileName) ? Path.GetExtension(cloudFileDetail.FileName).ToLower() : null;
									if (fileExtension == ".doc")
									{
										using (var docStream = new MemoryStream())
										{
											// Convert .doc to .docx using Aspose.Words
											var doc = new Document(memoryStream);
											doc.Save(docStream, SaveFormat.Docx);

											// Reset stream position
											docStream.Position = 0;

											Telerik.Windows.Documents.FormatProviders.OpenXml.Docx.DocxFormatProvider docxFormatProvider = new Telerik.Windows.Documents.FormatProviders.OpenXml.Docx.DocxFormatProvider();
											// This writes into the static box, so a view must have
											// attached one first. If none is attached, the
											// resulting exception is swallowed by the catch below.
											richTextBox.Document = docxFormatProvider.Import(docStream);
										}
									}
									else if (fileExtension == ".docx")
									{
										// Handle .docx file directly
										Telerik.Windows.Documents.FormatProviders.OpenXml.Docx.DocxFormatProvider docxFormatProvider = new Telerik.Windows.Documents.FormatProviders.OpenXml.Docx.DocxFormatProvider();
										richTextBox.Document = docxFormatProvider.Import(memoryStream);
									}
									else if (fileExtension == ".txt")
									{
										// Switching the flags makes the view show plain text
										// instead of the rich text box.
										IsDocumentType = false;
										IsTxtType = true;

										using (var reader = new StreamReader(memoryStream))
										{
											TextContent = await reader.ReadToEndAsync();
										}
									}
								}
								else if (IsImageType)
								{
									BitmapImage image = new BitmapImage();
									image.BeginInit();
									image.StreamSource = memoryStream;
									// OnLoad decodes the image during EndInit, so the bitmap does
									// not need the memory stream after the using block disposes
									// it. Freeze then allows the bitmap to be used from other
									// threads.
									image.CacheOption = BitmapCacheOption.OnLoad;
									image.EndInit();
									image.Freeze();
									AttachedImage = image;
								}
								else if (IsExcelType)
								{

								}
								else if (IsPdfType)
								{
									// A fresh GUID name keeps each preview in its own temporary
									// file, and the viewer receives it as a file URI string.
									string tempFilePath = System.IO.Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
									File.WriteAllBytes(tempFilePath, memoryStream.ToArray());
									// Load the PDF into WPF PDF Viewer
									PdfDocument = new System.Uri(tempFilePath).AbsoluteUri;

								}
							}
						}
					}
				}
				catch (Exception)
				{
					return;
				}
				finally
				{
					RemoveIsBusy();
				}
			}
		}

		#endregion Private Members


        /// <summary>
        /// Raises a change notification on every set, even when the value is the same. Setting it
        /// does not update the display flags, which are only recomputed by CheckFileType during
        /// refresh.
        /// </summary>
        public DocumentFileType DocumentFileType
        {
            get { return _documentFileType; }
            set
            {
                _documentFileType = value;
                RaisePropertyChanged(() => DocumentFileType);
            }
        }
	}
}

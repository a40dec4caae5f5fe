using System;
using System.Windows.Media;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.Fixed;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
	/// <summary>
	/// Holds the currently previewed supplier document: its name and paths, its content as an image
	/// or a PDF stream, its upload date and its size text.
	/// </summary>
	public class CompanyMaintainerDocumentPreviewViewModel : BaseViewModel
	{

		#region Fields
		private string _documentName;
		private bool _isImage;
		private bool _hasDocument;
		private string _documentPath;
		private ImageSource _documentImage;
		private string _pdfDocumentPath;
		private FixedDocumentStreamSource _pdfDocument;
		private DateTime? _uploadedOn;
		private string _fileSize;
		#endregion

		public string DocumentName
		{
			get
			{
				return _documentName;
			}
			set
			{
				Set(() => DocumentName, ref _documentName, value);
			}
		}
		public bool IsImage
		{
			get
			{
				return _isImage;
			}
			set
			{
				Set(() => IsImage, ref _isImage, value);
			}
		}
		public bool HasDocument
		{
			get
			{
				return _hasDocument;
			}
			set
			{
				Set(() => HasDocument, ref _hasDocument, value);
			}
		}
		public string DocumentPath
		{
			get
			{
				return _documentPath;
			}
			set
			{
				Set(() => DocumentPath, ref _documentPath, value);
			}
		}
		public ImageSource DocumentImage
		{
			get
			{
				return _documentImage;
			}
			set
			{
				Set(() => DocumentImage, ref _documentImage, value);
			}
		}
		public string PdfDocumentPath
		{
			get
			{
				return _pdfDocumentPath;
			}
			set
			{
				Set(() => PdfDocumentPath, ref _pdfDocumentPath, value);
			}
		}
		public FixedDocumentStreamSource PdfDocument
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
		public DateTime? UploadedOn
		{
			get
			{
				return _uploadedOn;
			}
			set
			{
				Set(() => UploadedOn, ref _uploadedOn, value);
			}
		}
		public string FileSize
		{
			get
			{
				return _fileSize;
			}
			set
			{
				Set(() => FileSize, ref _fileSize, value);
			}
		}

		#region Public Functions
		public override void Cleanup()
		{
			// Resets through the property setters rather than the fields, so bound views are
			// notified and show an empty preview.
			this.DocumentName = null;
			// The false flags give the no-document state, matching the nulled content below.
			this.IsImage = false;
			this.HasDocument = false;
			this.DocumentPath = null;
			this.DocumentImage = null;
			this.PdfDocumentPath = null;
			this.PdfDocument = null;
			this.UploadedOn = null;
			this.FileSize = null;
			base.Cleanup();
		}
		#endregion
	}
}

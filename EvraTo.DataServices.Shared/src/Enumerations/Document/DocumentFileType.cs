/*
 * Lists the document file types the service knows about. Most early members carry an EnumValueData
 * attribute whose Name holds a MIME type and whose KeyValue holds the file extension with its
 * leading dot. From value 30 onward most members are bare numbers without an attribute. Several
 * upper-case members are aliases that reuse an earlier member's value rather than adding a new
 * one.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum DocumentFileType
    {
        /// <summary>
        /// Pdf is 0, the default value of the enum, so an unset DocumentFileType field reads as
        /// Pdf.
        /// </summary>
        [EnumValueData(Name = "application/pdf", KeyValue = ".pdf")]
        Pdf = 0,
        [EnumValueData(Name = "image/bmp", KeyValue = ".bmp")]

        Bitmap = 1,
        [EnumValueData(Name = "text/csv", KeyValue = ".csv")]

        Csv = 2,
        [EnumValueData(Name = "image/gif", KeyValue = ".gif")]

        Gif = 3,
        [EnumValueData(Name = "image/jpeg", KeyValue = ".jpeg")]

        Jpeg = 4,
        /// <summary>
        /// Jpg shares the image/jpeg Name with Jpeg and differs only in KeyValue, so a lookup by
        /// MIME type alone cannot tell the two apart.
        /// </summary>
        [EnumValueData(Name = "image/jpeg", KeyValue = ".jpg")]

        Jpg = 5,
        [EnumValueData(Name = "image/png", KeyValue = ".png")]

        Png = 6,
        /// <summary>
        /// The Name here is image/tif, while Tiff further down uses image/tiff, so each member
        /// matches a different MIME string.
        /// </summary>
        [EnumValueData(Name = "image/tif", KeyValue = ".tif")]

        Tif = 7,
        [EnumValueData(Name = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", KeyValue = ".xlsx")]

        Xlsx = 8,
        [EnumValueData(Name = "application/vnd.openxmlformats-officedocument.wordprocessingml.document", KeyValue = ".docx")]

        Docx = 9,
        [EnumValueData(Name = "application/msword", KeyValue = ".doc")]

        Doc = 10,
        [EnumValueData(Name = "application/vnd.ms-excel", KeyValue = ".xls")]

        Xls = 11,
        [EnumValueData(Name = "text/plain", KeyValue = ".txt")]

        Txt = 12,
        [EnumValueData(Name = "application/vnd.ms-excel.sheet.macroEnabled.12", KeyValue = ".xlsm")]

        xlsm = 13,
        [EnumValueData(Name = "application/vnd.ms-outlook", KeyValue = ".msg")]

        msg = 14,
        [EnumValueData(Name = "application/rtf", KeyValue = ".rtf")]

        rtf = 15,
        [EnumValueData(Name = "application/zip", KeyValue = ".zip")]

        zip = 16,
        [EnumValueData(Name = "application/vnd.ms-xpsdocument", KeyValue = ".xps")]

        xps = 17,
        /// <summary>
        /// ptx reuses the application/rtf Name of rtf, so that MIME string maps back to two
        /// members.
        /// </summary>
        [EnumValueData(Name = "application/rtf", KeyValue = ".ptx")]

        ptx = 18,
        [EnumValueData(Name = "application/vnd.oasis.opendocument", KeyValue = ".odt")]

        odt = 19,
        [EnumValueData(Name = "application/gzip", KeyValue = ".gz")]

        gzip = 20,
        [EnumValueData(Name = "application/x-rar-compressed", KeyValue = ".rar")]

        rar = 21,
        [EnumValueData(Name = "application/x-7z-compressed", KeyValue = ".7z")]

        sevenz = 22,
        /// <summary>
        /// The five PowerPoint members from ppt to pot all carry the same Name and differ only by
        /// extension.
        /// </summary>
        [EnumValueData(Name = "application/vnd.ms-powerpoint", KeyValue = ".ppt")]

        ppt = 23,
        [EnumValueData(Name = "application/vnd.ms-powerpoint", KeyValue = ".pps")]

        pps = 24,
        [EnumValueData(Name = "application/vnd.ms-powerpoint", KeyValue = ".pptx")]

        pptx = 25,
        [EnumValueData(Name = "application/vnd.ms-powerpoint", KeyValue = ".ppsx")]

        ppsx = 26,
        [EnumValueData(Name = "application/vnd.ms-powerpoint", KeyValue = ".pot")]

        pot = 27,

        [EnumValueData(Name = "image/tiff", KeyValue = ".tiff")]
        Tiff = 28,

        [EnumValueData(Name = "message/rfc822", KeyValue = ".eml")]
        Eml = 29,
        /// <summary>
        /// From here on most members have no EnumValueData attribute, so no MIME type or extension
        /// is attached to them.
        /// </summary>
        AUD = 30,
        AVI = 31,
        BACKWARD_SLASH_PPS = 32,
        BMP = 33,
        Bmp = 34,
        DATA_SERVICE_DOCUMENT = 35,
        /// <summary>
        /// DOC is an alias that takes Doc's value 10, so DOC == Doc and no new value is created,
        /// and its attribute repeats Doc's.
        /// </summary>
        [EnumValueData(Name = "application/msword", KeyValue = ".doc")]
        DOC = Doc,
        DOCUMENT_GIF = 37,
        DOCUMENT_PNG = 38,
        DOCUMENT_XLS = 39,
        [EnumValueData(Name = "application/vnd.openxmlformats-officedocument.wordprocessingml.document", KeyValue = ".docx")]
        DOCX = Docx,
        DWG = 41,
        Dwg = 42,
        EXCEL = 43,
        EXCEL_2007 = 44,
        EXE = 45,
        FileA7 = 46,
        FileB = 47,
        [EnumValueData(Name = "image/gif", KeyValue = ".gif")]
        GIF = Gif,
        HTM = 49,
        Html = 50,
        [EnumValueData(Name = "image/jpeg", KeyValue = ".jpeg")]
        JPEG = Jpeg,
        [EnumValueData(Name = "image/jpeg", KeyValue = ".jpg")]
        JPG = Jpg,
        MP3 = 53,
        MSTOPDF = 54,
        /// <summary>
        /// Msg is 55 while msg above is 14, so these are separate values. Other pairs that differ
        /// only by case, such as Odt/odt, Rar/rar, Rtf/rtf, Ppt/ppt, Pptx/pptx and Xlsm/xlsm, are
        /// likewise separate values.
        /// </summary>
        Msg = 55,
        OGG = 56,
        Odp = 57,
        Ods = 58,
        Odt = 59,
        /// <summary>
        /// PDF, PDf and the later pdf all equal Pdf, which is 0.
        /// </summary>
        [EnumValueData(Name = "application/pdf", KeyValue = ".pdf")]
        PDF = Pdf,
        [EnumValueData(Name = "application/pdf", KeyValue = ".pdf")]
        PDf = Pdf,
        [EnumValueData(Name = "image/png", KeyValue = ".png")]
        PNG = Png,
        POWER_POINT = 63,
        POWER_POINT_2007 = 64,
        Ppt = 65,
        Pptx = 66,
        Rar = 67,
        Rtf = 68,
        SIRECY = 69,
        SIRE_TXT = 70,
        Sus = 71,
        TAR = 72,
        TEXT = 73,
        WAV = 74,
        WORD_2007 = 75,
        XLSB = 76,
        X_COMMA_XLS = 77,
        Xlsb = 78,
        Xlsm = 79,
        Xml = 80,
        [EnumValueData(Name = "application/zip", KeyValue = ".zip")]
        ZIP = zip,
        /// <summary>
        /// Zip is 82, a separate value from zip and its alias ZIP, which are both 16.
        /// </summary>
        Zip = 82,
        [EnumValueData(Name = "application/pdf", KeyValue = ".pdf")]
        pdf = Pdf,

    }
}

/*
 * Builds an OpenDocument spreadsheet by filling a copy of an embedded template.
 * GenerateOdsWorkingCopy unpacks the template into a temporary directory, ProduceReport rewrites
 * its content.xml, RepackOdsWorkingCopy zips the directory again, and the export method then
 * deletes it. Each step reads what the previous one left on disk, so the order is fixed. In
 * content.xml the template's sheets are removed and each ReportTable becomes one sheet: header
 * rows first, then one row per group with values placed by nickname.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Generic.Report;
using Ionic.Zip;
using System.Drawing;
using System.Globalization;

namespace DrareNo.SETLINE2.Devices
{
    public class OdsReport : AbstractFileReport
    {
        #region Constructors...
        public OdsReport() : base()
        {
        }
        #endregion

        #region Constants...
        // ODS xmlns definitions ...
        public static readonly string XMLNS_TABLE = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
        public static readonly string XMLNS_OFFICE = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
        public static readonly string XMLNS_TEXT = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
        public static readonly string XMLNS_STYLE = "urn:oasis:names:tc:opendocument:xmlns:style:1.0";
        public static readonly string XMLNS_DRAW = "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0";
        public static readonly string XMLNS_FO = "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0";
        public static readonly string XMLNS_XLINK = "http://www.w3.org/1999/xlink";
        public static readonly string XMLNS_DC = "http://purl.org/dc/elements/1.1/";
        public static readonly string XMLNS_NUMBER = "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0";
        public static readonly string XMLNS_SVG = "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0";
        public static readonly string XMLNS_MSOXL = "http://schemas.microsoft.com/office/excel/formula";
        #endregion

        #region Methods...
        /// <summary>
        /// Loads content.xml from workingDir, strips every existing table:table element, appends
        /// freshly built tables under the single office:spreadsheet element and saves over the same
        /// file, so the repack step picks up the new content.
        /// </summary>
        private void ProduceReport(string workingDir)
        {
            // load content.xml...
            string contentXml = Path.Combine(workingDir, "content.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(contentXml);

            // remove the table nodes from the workbook...
            XmlNodeList tableNodes = doc.GetElementsByTagName("table:table");
            // The live node list is copied into an array before removal, because removing while
            // indexing the list would shift it: with two sheets, removing index 0 moves the second
            // to index 0 and i = 1 would miss it.
            XmlNode[] definedNodes = new XmlNode[tableNodes.Count];
            for (int i = 0; i < tableNodes.Count; i++)
            {
                definedNodes[i] = tableNodes[i];
            }
            foreach (XmlNode node in definedNodes)
            {
                node.ParentNode.RemoveChild(node);
            }

            // find the updated nodeset...
            XmlNodeList sheetNodes = doc.GetElementsByTagName("office:spreadsheet");
            // The parameterless exception carries only the framework's default message, which is
            // what ExportToFileImpl then records as the error state.
            if (sheetNodes.Count != 1)
            {
                // every Ods must contain exatly one office:spreadsheet element!
                throw new Exception();
            }

            // produce the report...
            ProduceTables(doc, sheetNodes[0]);

            // save the updated content.xml...
            doc.Save(contentXml);
        }

        /// <summary>
        /// Runs the same unpack, fill, repack and delete sequence as ExportToFileImpl, but gives
        /// RepackOdsWorkingCopy no output path and sets no StateProperty.
        /// </summary>
        protected override void ExportToPrinterImpl(bool showOptions)
        {
            string workingDir = this.GenerateOdsWorkingCopy();
            ProduceReport(workingDir);
            RepackOdsWorkingCopy(workingDir, null);
            // Deletion comes after the repack because files added to the zip by path are read from
            // this directory when Save runs.
            Directory.Delete(workingDir, true);
        }

        /// <summary>
        /// Adds every file under workingDir, recursively, with its archive folder set to its
        /// directory relative to workingDir, so the layout mirrors the extracted template:
        /// META-INF/manifest.xml goes under META-INF, and content.xml, whose relative directory is
        /// empty, goes at the archive root.
        /// </summary>
        private void RepackOdsWorkingCopy(string workingDir, string outputFile)
        {
            using (ZipFile zip = new ZipFile())
            {
                string[] files = Directory.GetFiles(workingDir, "*.*", SearchOption.AllDirectories);
                foreach (string absoluteFilePath in files)
                {
                    string relativeFilePath = FilesToolkit.GetRelativePath(workingDir, absoluteFilePath);
                    string relativeDirPath = Path.GetDirectoryName(relativeFilePath);
                    zip.AddFile(absoluteFilePath, relativeDirPath);
                }
                zip.Save(outputFile);
            }
        }

        /// <summary>
        /// Returns a fresh random directory under the temp path holding the unpacked template; the
        /// temp zip file is deleted, the directory is for the caller to delete once repacked.
        /// </summary>
        private string GenerateOdsWorkingCopy()
        {
            // write the ODS template to a temp file...
            byte[] template = ReportResources.OdsTemplate;
            // GetTempFileName creates an empty file, so OpenWrite, which does not truncate, leaves
            // no stale bytes after the template.
            string tmp = Path.GetTempFileName();
            using (FileStream stream = File.OpenWrite(tmp))
            {
                stream.Write(template, 0, template.Length);
            }
            // extract all files from the template to a temp dir...
            string workingDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(workingDir);
            using (ZipFile zip = Ionic.Zip.ZipFile.Read(tmp))
            {
                foreach (ZipEntry e in zip.Entries)
                {
                    e.Extract(workingDir, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            // The temp zip is deleted only after the using block has disposed the reader that held
            // it open.
            File.Delete(tmp);
            return workingDir;
        }

        /// <summary>
        /// Returns dir combined with file after running the full pipeline. On success it records an
        /// Ok state naming the output path; any exception records its message as an Error state and
        /// is rethrown with its original stack.
        /// </summary>
        protected override string ExportToFileImpl(string dir, string file)
        {
            try
            {
                string workingDir = this.GenerateOdsWorkingCopy();
                ProduceReport(workingDir);
                string outputFile = Path.Combine(dir, file);
                RepackOdsWorkingCopy(workingDir, outputFile);
                Directory.Delete(workingDir, true);
                StateProperty.Set(IOStateLevels.Ok, IOStateKeys.IOState, "Report exported to " + outputFile);
                return outputFile;
            }
            catch (Exception x)
            {
                StateProperty.Set(IOStateLevels.Error, IOStateKeys.IOState, x.Message);
                throw;
            }
        }

        private void ProduceTables(XmlDocument doc, XmlNode spreadsheetNode)
        {
            foreach (ReportTable table in this.ReportTables)
            {
                produceTable(doc, spreadsheetNode, table);
            }
        }

        private void produceTable(XmlDocument doc, XmlNode spreadsheetNode, ReportTable table)
        {
            // Each node is created with its prefixed name and namespace URI, and the sheet takes
            // its name from the table's title.
            XmlNode tableNode = doc.CreateElement("table:table", XMLNS_TABLE);
            spreadsheetNode.AppendChild(tableNode);
            XmlAttribute nameAttribute = doc.CreateAttribute("table:name", XMLNS_TABLE);
            nameAttribute.Value = table.Title;
            tableNode.Attributes.Append(nameAttribute);
            XmlAttribute styleAttribute = doc.CreateAttribute("table:style-name", XMLNS_TABLE);
            // ta1, co1, ce1 and ro1 are style names only; nothing here defines those styles.
            styleAttribute.Value = "ta1";
            tableNode.Attributes.Append(styleAttribute);

            // A single column element with number-columns-repeated 16384 declares that many
            // columns at once, all using style co1 with ce1 as their default cell style.
            XmlNode columnNode = doc.CreateElement("table:table-column", XMLNS_TABLE);
            tableNode.AppendChild(columnNode);
            XmlAttribute columnStyleAttribute = doc.CreateAttribute("table:style-name", XMLNS_TABLE);
            columnStyleAttribute.Value = "co1";
            columnNode.Attributes.Append(columnStyleAttribute);
            XmlAttribute columnDefaultStyleAttribute = doc.CreateAttribute("table:default-cell-style-name", XMLNS_TABLE);
            columnDefaultStyleAttribute.Value = "ce1";
            columnNode.Attributes.Append(columnDefaultStyleAttribute);
            XmlAttribute numberColumnsRepeatedAttribute = doc.CreateAttribute("table:number-columns-repeated", XMLNS_TABLE);
            numberColumnsRepeatedAttribute.Value = "16384";
            columnNode.Attributes.Append(numberColumnsRepeatedAttribute);

            // Headers go first because rows appear in the order they are appended.
            this.produceTableHeader(doc, tableNode, table);
            this.produceTableContent(doc, tableNode, table);
        }

        /// <summary>
        /// Writes one table row per header row; within a row, null entries after a value are not
        /// cells of their own but widen the value before them.
        /// </summary>
        private void produceTableHeader(XmlDocument doc, XmlNode tableNode, ReportTable report)
        {
            // headers ...
            ReportValue[][] headers = report.GetColumnHeaders();
            foreach (ReportValue[] rowHeaders in headers)
            {
                XmlNode rowNode = doc.CreateElement("table:table-row", XMLNS_TABLE);
                tableNode.AppendChild(rowNode);
                XmlAttribute styleAttribute = doc.CreateAttribute("table:style-name", XMLNS_TABLE);
                styleAttribute.Value = "ro1";
                rowNode.Attributes.Append(styleAttribute);
                // columns ...
                for (int colIndex = 0; colIndex < rowHeaders.Length; colIndex++)
                {
                    ReportValue rv = rowHeaders[colIndex];
                    XmlNode colNode = doc.CreateElement("table:table-cell", XMLNS_TABLE);
                    rowNode.AppendChild(colNode);
                    XmlAttribute colStyleAttribute = doc.CreateAttribute("table:style-name", XMLNS_TABLE);
                    colStyleAttribute.Value = "ce1";
                    colNode.Attributes.Append(colStyleAttribute);
                    XmlAttribute valueTypeAttribute = doc.CreateAttribute("office:value-type", XMLNS_OFFICE);
                    valueTypeAttribute.Value = "string";
                    colNode.Attributes.Append(valueTypeAttribute);

                    // colspan counts the value's own column plus the nulls right after it; for [A,
                    // null, null, B] at colIndex 0 it stops at 3 because B is not null.
                    int colspan = 0;
                    while (true)
                    {
                        colspan++;
                        if (colIndex + colspan < rowHeaders.Length && rowHeaders[colIndex + colspan] == null)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // A span writes both span attributes and advances colIndex past the covered
                    // nulls, so with colspan 3 at index 0 the loop's increment lands on index 3
                    // (B); unspanned cells get no span attributes.
                    if (colspan > 1)
                    {
                        XmlAttribute rowSpanAttribute = doc.CreateAttribute("table:number-rows-spanned", XMLNS_TABLE);
                        rowSpanAttribute.Value = "1";
                        colNode.Attributes.Append(rowSpanAttribute);
                        XmlAttribute colSpanAttribute = doc.CreateAttribute("table:number-columns-spanned", XMLNS_TABLE);
                        colSpanAttribute.Value = (colspan).ToString();
                        colNode.Attributes.Append(colSpanAttribute);
                        colIndex += colspan - 1;
                    }

                    XmlNode textNode = doc.CreateElement("text:p", XMLNS_TEXT);
                    colNode.AppendChild(textNode);
                    textNode.InnerText = rv.Title;
                }
            }
        }

        /// <summary>
        /// Scans header rows top to bottom and each row left to right, returning the column of the
        /// first non-null header whose Nickname equals the value's, or -1 if none does; the row is
        /// discarded, so headers [[A, null], [B, C]] give 1 for C.
        /// </summary>
        private int FindColumnIndexOf(ReportValue value, ReportValue[][] headers)
        {
            for (int i = 0; i < headers.Length; i++)
            {
                for (int j = 0; j < headers[i].Length; j++)
                {
                    ReportValue rv = headers[i][j];
                    if (rv != null)
                    {
                        if (value.Nickname == rv.Nickname)
                        {
                            return j;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes one table row per ReportGroup in report.Rows, laying its values out by header
        /// column.
        /// </summary>
        private void produceTableContent(XmlDocument doc, XmlNode tableNode, ReportTable report)
        {
            ReportValue[][] headers = report.GetColumnHeaders();
            // values ...
            foreach (ReportGroup group in report.Rows)
            {
                XmlNode rowNode = doc.CreateElement("table:table-row", XMLNS_TABLE);
                tableNode.AppendChild(rowNode);
                XmlAttribute styleAttribute = doc.CreateAttribute("table:style-name", XMLNS_TABLE);
                styleAttribute.Value = "ro1";
                rowNode.Attributes.Append(styleAttribute);

                // One cell per header column: a value whose nickname names no column has no cell,
                // and a column that no value fills gets an empty one.
                ReportValue[] sortedValues = new ReportValue[headers.Max(h => h.Length)];
                foreach (ReportValue value in group.Values)
                {
                    int index = this.FindColumnIndexOf(value, headers);
                    // If two values map to the same column, the later one in group.Values
                    // overwrites the earlier.
                    if (index >= 0)
                        sortedValues[index] = value;
                }

                // Substituting a new ReportValue for each null slot keeps the loop below free of
                // null checks.
                foreach (ReportValue rv in sortedValues.Select(v => v ?? new ReportValue(null, "")))
                {
                    XmlNode colNode = doc.CreateElement("table:table-cell", XMLNS_TABLE);
                    rowNode.AppendChild(colNode);
                    XmlAttribute cellStyleAttribute = doc.CreateAttribute("table:style-name", XMLNS_TABLE);
                    cellStyleAttribute.Value = "ce1";
                    colNode.Attributes.Append(cellStyleAttribute);
                    decimal decValue;
                    // Parsing uses NumberStyles.Any under the invariant culture, so a title like
                    // "1,234.5" becomes 1234.5 and "(12)" becomes -12; anything unparsable falls
                    // to the string branch.
                    bool isNumber = decimal.TryParse(rv.Title, NumberStyles.Any, CultureInfo.InvariantCulture, out decValue);
                    if (isNumber)
                    {
                        XmlAttribute valueTypeAttribute = doc.CreateAttribute("office:value-type", XMLNS_OFFICE);
                        valueTypeAttribute.Value = "float";
                        colNode.Attributes.Append(valueTypeAttribute);
                        XmlAttribute valueAttribute = doc.CreateAttribute("office:value", XMLNS_OFFICE);
                        // Formatting with the invariant culture keeps a dot as decimal separator
                        // whatever the machine's culture, so 1234.5 is written as 1234.5.
                        valueAttribute.Value = decValue.ToString(CultureInfo.InvariantCulture);
                        colNode.Attributes.Append(valueAttribute);
                    }
                    else
                    {
                        XmlAttribute valueTypeAttribute = doc.CreateAttribute("office:value-type", XMLNS_OFFICE);
                        valueTypeAttribute.Value = "string";
                        colNode.Attributes.Append(valueTypeAttribute);
                    }

                    // The visible text is the original title in both branches, so "(12)" still
                    // displays as written while its stored value is -12.
                    XmlNode textNode = doc.CreateElement("text:p", XMLNS_TEXT);
                    colNode.AppendChild(textNode);
                    textNode.InnerText = rv.Title;
                }
            }
        }

        /// <summary>
        /// Every name, including Icon, falls through to the same HtmlReportIcon image.
        /// </summary>
        public override System.Drawing.Image GetPicture(string name)
        {
            switch (name)
            {
                case "Icon":
                default:
                    return ReportResources.HtmlReportIcon;
            }
        }
        #endregion

        #region Properties...
        public override string Manufacturer
        {
            get { return "Generic"; }
        }

        public override string ProductDesignation
        {
            get { return "ODS Report"; }
        }

        public override string FileExtension
        {
            get { return "ods"; }
        }
        #endregion
    }
}

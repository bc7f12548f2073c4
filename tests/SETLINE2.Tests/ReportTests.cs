/*
 * Checks OdsReport export. Tables become named sheets in an .ods zip, numeric text becomes float
 * cells, every row is padded to its table's columns, and the report state records either the
 * written path or the error. Content reads content.xml back out of the zip with the table and
 * office prefixes bound. Cells turns a row into value-type:value strings that the asserts compare.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;
using Ionic.Zip;
using Xunit;

namespace SETLINE2.Tests
{
	public class ReportTests
	{
		[Fact]
		public void OdsExportWritesOneSheetPerTableWithTypedCells()
		{
			OdsReport report = new OdsReport();
			ReportTable charts = report.CreateTable("charts", "Charts");
			charts.AddColumn("time", "Time");
			charts.AddColumn("value", "Value");
			// The second row sets only time and leaves value unset.
			ReportGroup row = charts.CreateRow();
			row.SetValue("time", "0");
			row.SetValue("value", "1.5");
			charts.CreateRow().SetValue("time", "1");
			report.CreateTable("config", "Configuration").AddColumn("name", "Name");
			report.GetTable("config").CreateRow().SetValue("name", "Tag");
			// A row made before its table's last columns and filled later, and a value that names no
			// column: each row still has one cell per column.
			ReportTable late = report.CreateTable("late", "Late");
			late.AddColumn("a", "A");
			ReportGroup early = late.CreateRow(), stray = late.CreateRow();
			late.AddColumn("b", "B");
			late.AddColumn("c", "C");
			early.Values.Add(new ReportValue("c", "3"));
			stray.Values.Add(new ReportValue("none", "lost"));

			// ExportToFile returns the full path of the written file and sets the Ok state with a
			// message that names that path.
			string dir = DrareNoToolkitTests.NewDirectory();
			string file = report.ExportToFile(dir, "report.ods");

			Assert.Equal(Path.Combine(dir, "report.ods"), file);
			Assert.Equal(IOStateLevels.Ok, report.StateProperty.Level);
			Assert.Contains(file, report.StateProperty.Message);
			// Entry names are sorted with an ordinal comparison, so the check does not depend on
			// the order the entries were written in.
			using (ZipFile zip = ZipFile.Read(file))
				Assert.Equal(new[] { "META-INF/manifest.xml", "content.xml", "mimetype" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n, StringComparer.Ordinal));
			XmlNamespaceManager ns;
			XmlDocument content = Content(file, out ns);
			Assert.Equal(new[] { "Charts", "Configuration", "Late" }, content.SelectNodes("//table:table/@table:name", ns).Cast<XmlNode>().Select(n => n.Value));
			XmlNodeList rows = content.SelectNodes("//table:table[@table:name='Charts']/table:table-row", ns);
			// There are three rows: the header row of column titles, then the two data rows.
			Assert.Equal(3, rows.Count);
			Assert.Equal(new[] { "string:Time", "string:Value" }, Cells(rows[0], ns));
			// Titles stay string cells, while numeric text becomes float cells carrying
			// office:value.
			Assert.Equal(new[] { "float:0", "float:1.5" }, Cells(rows[1], ns));
			// The value left unset stays an empty text cell in its column.
			Assert.Equal(new[] { "float:1", "string:" }, Cells(rows[2], ns));
			// Index 1 skips the header row.
			Assert.Equal(new[] { "string:Tag" }, Cells(content.SelectNodes("//table:table[@table:name='Configuration']/table:table-row", ns)[1], ns));
			rows = content.SelectNodes("//table:table[@table:name='Late']/table:table-row", ns);
			// The row named early was created before b and c existed and filled only in c, yet it
			// has three cells.
			Assert.Equal(new[] { "string:", "string:", "float:3" }, Cells(rows[1], ns));
			// The stray row's only value names no column, so all three of its cells stay empty.
			Assert.Equal(new[] { "string:", "string:", "string:" }, Cells(rows[2], ns));
		}

		[Fact]
		public void ExportIntoAMissingDirectoryLeavesAnErrorState()
		{
			OdsReport report = new OdsReport();
			report.CreateTable("charts", "Charts").AddColumn("time", "Time");
			string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// The exception still escapes the call, and its message is copied into the report
			// state.
			Exception thrown = Assert.ThrowsAny<Exception>(() => report.ExportToFile(missing, "report.ods"));
			Assert.Equal(IOStateLevels.Error, report.StateProperty.Level);
			Assert.Equal(thrown.Message, report.StateProperty.Message);
		}

		[Fact]
		public void NullFileReportRefusesBothExports()
		{
			NullFileReport report = new NullFileReport();
			// Both the file export and the printer export throw.
			Assert.ThrowsAny<Exception>(() => report.ExportToFile(Path.GetTempPath(), "x.null"));
			Assert.ThrowsAny<Exception>(() => report.ExportToPrinter(false));
		}

		/// <summary>
		/// The content.xml of an .ods file, with the table and office prefixes.
		/// </summary>
		internal static XmlDocument Content(string file, out XmlNamespaceManager ns)
		{
			XmlDocument content = new XmlDocument();
			using (ZipFile zip = ZipFile.Read(file))
			using (MemoryStream stream = new MemoryStream())
			{
				zip["content.xml"].Extract(stream);
				// Extract leaves the stream at its end, so it is rewound before Load reads it.
				stream.Position = 0;
				content.Load(stream);
			}
			ns = new XmlNamespaceManager(content.NameTable);
			ns.AddNamespace("table", OdsReport.XMLNS_TABLE);
			ns.AddNamespace("office", OdsReport.XMLNS_OFFICE);
			return content;
		}

		private static string[] Cells(XmlNode row, XmlNamespaceManager ns)
		{
			// Typed cells carry office:value. A cell without it falls back to its text, so an
			// empty string cell reads as "string:".
			return row.SelectNodes("table:table-cell", ns).Cast<XmlElement>()
				.Select(c => c.GetAttribute("value-type", OdsReport.XMLNS_OFFICE) + ":" + (c.HasAttribute("value", OdsReport.XMLNS_OFFICE) ? c.GetAttribute("value", OdsReport.XMLNS_OFFICE) : c.InnerText))
				.ToArray();
		}
	}
}

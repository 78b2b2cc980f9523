/*
 * Drives ReportManager through IReportManager the way the measuring program does. Each case builds
 * a fresh manager in PrintPart. Tests then check what each output type leaves behind: an exported
 * file, a .prn file in the temp folder, or the text of a preview window. Refused cases are checked
 * by the message written to a shared trace listener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using AlteNia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ReportManager as the measuring program calls it, on example/Part.repx and example/Parts.xml.
    /// </summary>
    public class ReportManagerTests
    {
        /// <summary>
        /// Parts.xml and Part.repx are read from the test's base directory.
        /// </summary>
        private static readonly string Data = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string Temp = Path.GetTempPath();
        /// <summary>
        /// Static, so it gathers trace output from every test until RefusesAndTraces clears it.
        /// </summary>
        private static readonly StringWriter TraceText = new StringWriter();

        static ReportManagerTests()
        {
            // A static constructor runs once, so the listener is added once per run rather than
            // once per test.
            Trace.Listeners.Add(new TextWriterTraceListener(TraceText));
        }

        /// <summary>Print a part of control program 1, groups 1 and 2, with flow control parameter 5.</summary>
        private static bool PrintPart(OutputType outputType, string target, int partId = 7, bool withMeasures = true, string templatePath = null)
        {
            IReportManager reportManager = new ReportManager();
            reportManager.SetOutputType(outputType);
            reportManager.SetOutputPath(target);
            reportManager.SetPrinterName(target);
            reportManager.SetFlowControlParam(5, "LOT42");
            // When withMeasures is false, null is passed as the measure indices. The control
            // program index 1 and the third argument 0 are fixed.
            return reportManager.PrintPart(partId, 1, 0, Path.Combine(Data, "Parts.xml"), withMeasures ? new short[] { 1, 3 } : null,
                new short[] { 1, 2 }, templatePath ?? Path.Combine(Data, "Part.repx"));
        }

        /// <summary>Part 7's measures 1 and 3, no other, and the flow control value.</summary>
        private static void AssertSelectedRows(string report)
        {
            Assert.Contains("Diameter", report);
            Assert.Contains("Flatness", report);
            Assert.DoesNotContain("Length", report);
            Assert.DoesNotContain("Height", report);
            // The flow control parameter set in PrintPart must appear as a row whose id and value
            // are joined by a tab.
            Assert.Contains("5\tLOT42", report);
        }

        [Theory]
        [InlineData(OutputType.PDF)]
        [InlineData(OutputType.HTML)]
        [InlineData(OutputType.MHT)]
        [InlineData(OutputType.XLS)]
        [InlineData(OutputType.XLSX)]
        [InlineData(OutputType.CSV)]
        [InlineData(OutputType.TXT)]
        [InlineData(OutputType.Image)]
        public void ExportsToFile(OutputType outputType)
        {
            // GetTempPath ends with a separator, so plain concatenation gives a file such as
            // AlteNia.PDF in the temp folder.
            string path = Temp + "AlteNia." + outputType;
            // Deleting first stops a file from an earlier run from passing the checks.
            File.Delete(path);
            Assert.True(PrintPart(outputType, path));
            // The first line must be the output type's name, for example "Image" for
            // OutputType.Image.
            Assert.Equal(outputType.ToString(), File.ReadAllLines(path)[0]);
            AssertSelectedRows(File.ReadAllText(path));
        }

        [Fact]
        public void PrintsToNamedPrinter()
        {
            File.Delete(Temp + "AlteNiaTest.prn");
            Assert.True(PrintPart(OutputType.Printer, "AlteNiaTest"));
            AssertSelectedRows(File.ReadAllText(Temp + "AlteNiaTest.prn"));
        }

        [Fact]
        public void PreviewShowsDialog()
        {
            string shown = null;
            // ShowPreviewDialog blocks in a modal loop, and Application.Idle fires inside that
            // loop. The handler reads the text of the form's first control and closes the form,
            // which lets PrintPart return.
            EventHandler close = (sender, e) =>
            {
                if (Application.OpenForms.Count > 0)
                {
                    shown = Application.OpenForms[0].Controls[0].Text;
                    Application.OpenForms[0].Close();
                }
            };
            Application.Idle += close;
            try
            {
                Assert.True(PrintPart(OutputType.Preview, null));
            }
            finally
            {
                // Unhooked in finally, so the handler cannot fire in later tests even when the
                // assertion fails.
                Application.Idle -= close;
            }
            AssertSelectedRows(shown);
        }

        [Theory]
        [InlineData(OutputType.PDF, "x", 7, false, null, "No coordinate data.")]
        [InlineData(OutputType.PDF, "x", 99, true, null, "No data: database communication error.")]
        [InlineData(OutputType.PDF, "x", 7, true, "", "No report file.")]
        [InlineData(OutputType.PDF, "x", 7, true, "Missing.repx", "Missing.repx")]
        [InlineData(OutputType.PDF, "x", 7, true, "Plain.repx", "Unknown template format.")]
        [InlineData(OutputType.PDF, "", 7, true, null, "Output path not set.")]
        [InlineData(OutputType.Printer, "", 7, true, null, "Printer name not set.")]
        [InlineData((OutputType)42, "x", 7, true, null, "Output type not set.")]
        public void RefusesAndTraces(OutputType outputType, string target, int partId, bool withMeasures, string template, string message)
        {
            File.WriteAllText(Temp + "Plain.repx", "<XtraReportsLayoutSerializer ControlType=\"DevExpress.XtraReports.UI.XtraReport, DevExpress\" />");
            // Clearing the shared trace text keeps earlier cases' messages out of this check.
            TraceText.GetStringBuilder().Clear();
            // A null or empty template is passed as it is. Other names are placed in the temp
            // folder, where these tests never create Missing.repx.
            Assert.False(PrintPart(outputType, target, partId, withMeasures, string.IsNullOrEmpty(template) ? template : Temp + template));
            Assert.Contains(message, TraceText.ToString());
        }
    }
}

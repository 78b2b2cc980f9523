// Stand-in for DevExpress XtraReports, a commercial renderer not served here: it renders nothing
// and writes, shows or "prints" the report's data as text.
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Report.</summary>
    public class XtraReport
    {
        /// <summary>Report data, a DataSet.</summary>
        public object DataSource { get; set; }

        /// <summary>Each table's name, then its rows with tab-separated values.</summary>
        internal string ReportText
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (DataTable table in ((DataSet)DataSource).Tables)
                {
                    text.AppendLine(table.TableName);
                    foreach (DataRow row in table.Rows)
                    {
                        text.AppendLine(string.Join("\t", row.ItemArray));
                    }
                }
                return text.ToString();
            }
        }

        /// <summary>Create the report class named by the template's ControlType attribute.</summary>
        public static XtraReport FromFile(string path, bool loadState)
        {
            XmlDocument template = new XmlDocument();
            template.Load(path);
            // Only creates the ControlType class, ignoring loadState; DevExpress also restores the
            // layout saved in the file.
            return (XtraReport)Activator.CreateInstance(Type.GetType(template.DocumentElement.GetAttribute("ControlType"), true));
        }

        /// <summary>Show the report in a modal window.</summary>
        public void ShowPreviewDialog()
        {
            using (Form form = new Form())
            {
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = ReportText });
                form.ShowDialog();
            }
        }

        public void ExportToPdf(string path)
        {
            Export(path, "PDF");
        }

        public void ExportToHtml(string path)
        {
            Export(path, "HTML");
        }

        public void ExportToMht(string path)
        {
            Export(path, "MHT");
        }

        public void ExportToXls(string path)
        {
            Export(path, "XLS");
        }

        public void ExportToXlsx(string path)
        {
            Export(path, "XLSX");
        }

        public void ExportToCsv(string path)
        {
            Export(path, "CSV");
        }

        public void ExportToText(string path)
        {
            Export(path, "TXT");
        }

        public void ExportToImage(string path)
        {
            Export(path, "Image");
        }

        /// <summary>Write the format's name, then the report's text.</summary>
        private void Export(string path, string format)
        {
            File.WriteAllText(path, format + Environment.NewLine + ReportText);
        }
    }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>Prints a report to the file PRINTERNAME.prn in the temp folder.</summary>
    public class ReportPrintTool
    {
        private readonly XtraReport Report;

        public ReportPrintTool(XtraReport report)
        {
            Report = report;
        }

        public void Print(string printerName)
        {
            // Writes a temp file, where ReportPrintTool sends the job to the named printer.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), printerName + ".prn"), Report.ReportText);
        }
    }
}

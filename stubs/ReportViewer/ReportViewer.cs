// Stand-in for Microsoft.Reporting.WebForms (ReportViewer), a renderer that cannot be had here.
// Only the members WebPedidos calls: ProcessingMode, LocalReport (ReportPath, Render), CurrentPage, Warning.
using System;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public enum ProcessingMode { Local, Remote }

    public class Warning
    {
        public string Message { get; set; }
    }

    public class LocalReport
    {
        public string ReportPath { get; set; }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            throw new NotSupportedException("ReportViewer stand-in: rendering is not available.");
        }
    }

    public class ReportViewer : WebControl
    {
        private readonly LocalReport localReport = new LocalReport();

        public ProcessingMode ProcessingMode { get; set; }

        public LocalReport LocalReport { get { return localReport; } }

        public int CurrentPage { get; set; }
    }
}

namespace WebPedidos.Security
{
    public partial class Relat_Titulos
    {
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}

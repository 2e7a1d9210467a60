// Small stand-in for the OpenHtmlToPdf package (not served here). It holds only the members that
// ReporteUtils and ReporteOrganigrama call and runs the wkhtmltopdf program (Debian package
// wkhtmltopdf) on the HTML. Passed on: orientation and margin.top/bottom/left/right. Debian's
// wkhtmltopdf is built without the patched Qt, so it cannot print footers or the document title:
// footer.* and documentTitle are accepted and ignored, and the PDF has no page footer.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace OpenHtmlToPdf
{
    public sealed class Pdf
    {
        static readonly Dictionary<string, string> Opciones = new Dictionary<string, string> {
            { "orientation", "-O" }, { "margin.top", "-T" }, { "margin.bottom", "-B" },
            { "margin.left", "-L" }, { "margin.right", "-R" } };
        readonly string html;
        readonly StringBuilder args = new StringBuilder("-q --encoding utf-8 ");

        Pdf(string html) { this.html = html; }

        public static Pdf From(string html) { return new Pdf(html); }

        public Pdf WithGlobalSetting(string clave, string valor)
        {
            string op;
            if (Opciones.TryGetValue(clave, out op)) args.Append(op).Append(" \"").Append(valor).Append("\" ");
            return this;
        }

        public Pdf WithObjectSetting(string clave, string valor) { return WithGlobalSetting(clave, valor); }

        public byte[] Content()
        {
            string tmp = Path.Combine(Path.GetTempPath(), "pdf_" + Guid.NewGuid().ToString("N"));
            try
            {
                File.WriteAllText(tmp + ".html", html, new UTF8Encoding(false));
                var psi = new ProcessStartInfo("wkhtmltopdf", args + "\"" + tmp + ".html\" \"" + tmp + ".pdf\"")
                { UseShellExecute = false, RedirectStandardError = true };
                using (var p = Process.Start(psi))
                {
                    string error = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (!File.Exists(tmp + ".pdf")) throw new InvalidOperationException("wkhtmltopdf: " + error);
                }
                return File.ReadAllBytes(tmp + ".pdf");
            }
            finally
            {
                File.Delete(tmp + ".html");
                File.Delete(tmp + ".pdf");
            }
        }
    }
}

// Stand-in for DevExpress' ASPxGridViewExporter (DevExpress.Web), written from the project's callers (EmployeeInOut,
// XGReportMovementsEntry and LateInGrid pages): it writes the rows of the grid named by GridViewID to the response,
// as a real .xlsx/.xls workbook through NPOI, or as a plain one-font (Helvetica) PDF. Only the members the callers use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace DevExpress.Web
{
    public class PageHeaderFooter
    {
        public string Center { get; set; }
    }

    public class GridViewExporterStyles
    {
        /// <summary>
        /// Only Cell's font size is read, and only by the PDF writer; Header and every other
        /// setting of both styles are ignored here, unlike DevExpress, which applies them to the
        /// exported header and data cells.
        /// </summary>
        readonly Style header = new Style(), cell = new Style();

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style Header { get { return header; } }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style Cell { get { return cell; } }
    }

    [ParseChildren(true), PersistChildren(false), ToolboxData("<{0}:ASPxGridViewExporter runat=server></{0}:ASPxGridViewExporter>")]
    public class ASPxGridViewExporter : Control
    {
        readonly PageHeaderFooter pageHeader = new PageHeaderFooter();
        readonly GridViewExporterStyles styles = new GridViewExporterStyles();

        public ASPxGridViewExporter()
        {
            PaperKind = PaperKind.Letter;
        }

        public string GridViewID { get; set; }
        public string FileName { get; set; }
        public bool Landscape { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public PaperKind PaperKind { get; set; }
        /// <summary>
        /// Ignored in this stub: every bound row is exported whatever this holds, unlike
        /// DevExpress, which can limit the export to the selected rows.
        /// </summary>
        public GridViewExportedRowType ExportedRowType { get; set; }
        public int MaxColumnWidth { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PageHeaderFooter PageHeader { get { return pageHeader; } }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridViewExporterStyles Styles { get { return styles; } }

        public void WriteXlsxToResponse()
        {
            Send(Workbook(new XSSFWorkbook()), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", ".xlsx");
        }

        public void WriteXlsToResponse()
        {
            Send(Workbook(new HSSFWorkbook()), "application/vnd.ms-excel", ".xls");
        }

        public void WritePdfToResponse()
        {
            List<string> captions;
            List<string[]> rows;
            Grid().GetExportData(out captions, out rows);
            Send(Pdf(captions, rows), "application/pdf", ".pdf");
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }

        ASPxGridView Grid()
        {
            ASPxGridView grid = null;
            for (Control owner = NamingContainer; owner != null && grid == null; owner = owner.NamingContainer)
                grid = owner.FindControl(GridViewID ?? "") as ASPxGridView;
            if (grid == null)
                throw new HttpException("ASPxGridViewExporter '" + ID + "': no grid '" + GridViewID + "'.");
            return grid;
        }

        void Send(byte[] body, string contentType, string extension)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = contentType;
            string name = (string.IsNullOrEmpty(FileName) ? GridViewID : FileName) + extension;
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + name + "\"");
            response.BinaryWrite(body);
            response.Flush();
            response.SuppressContent = true;
            response.End();
        }

        byte[] Workbook(IWorkbook book)
        {
            List<string> captions;
            List<string[]> rows;
            Grid().GetExportData(out captions, out rows);
            ISheet sheet = book.CreateSheet(string.IsNullOrEmpty(GridViewID) ? "Sheet1" : GridViewID);
            sheet.PrintSetup.Landscape = Landscape;
            // Only A3 and A4 map to their own sheet paper codes here; every other PaperKind is
            // written as code 1, so sizes DevExpress would keep are exported as that default.
            sheet.PrintSetup.PaperSize = (short)(PaperKind == PaperKind.A3 ? 8 : PaperKind == PaperKind.A4 ? 9 : 1);
            if (!string.IsNullOrEmpty(pageHeader.Center))
                sheet.Header.Center = pageHeader.Center;
            ICellStyle bold = book.CreateCellStyle();
            IFont font = book.CreateFont();
            font.Boldweight = (short)FontBoldWeight.Bold;
            bold.SetFont(font);
            IRow head = sheet.CreateRow(0);
            for (int c = 0; c < captions.Count; c++)
            {
                ICell cell = head.CreateCell(c);
                cell.SetCellValue(captions[c]);
                cell.CellStyle = bold;
            }
            for (int r = 0; r < rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < captions.Count; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            int maxChars = MaxColumnWidth > 0 ? Math.Max(4, MaxColumnWidth / 7) : 60;
            for (int c = 0; c < captions.Count; c++)
            {
                int chars = captions[c].Length;
                foreach (string[] r in rows)
                    chars = Math.Max(chars, r[c].Length);
                sheet.SetColumnWidth(c, Math.Min(chars + 2, maxChars) * 256);
            }
            MemoryStream ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        // A plain PDF 1.4: one Helvetica font, the page header, the captions and the rows as text lines, paged.
        byte[] Pdf(List<string> captions, List<string[]> rows)
        {
            double w = 612, h = 792;
            if (PaperKind == PaperKind.A4) { w = 595; h = 842; }
            else if (PaperKind == PaperKind.A3) { w = 842; h = 1191; }
            if (Landscape) { double t = w; w = h; h = t; }
            double size = SizeOf(styles.Cell, 8), left = Math.Max(18, LeftMargin * 0.72), right = Math.Max(18, RightMargin * 0.72);
            double line = size * 1.4, top = h - 36, bottom = 36;
            double[] widths = new double[captions.Count];
            for (int c = 0; c < captions.Count; c++)
            {
                int chars = captions[c].Length;
                foreach (string[] r in rows)
                    chars = Math.Max(chars, r[c].Length);
                widths[c] = (chars + 2) * size * 0.55;
                if (MaxColumnWidth > 0)
                    widths[c] = Math.Min(widths[c], MaxColumnWidth * 0.75);
            }
            double total = 0;
            foreach (double x in widths)
                total += x;
            double scale = total > w - left - right ? (w - left - right) / total : 1;

            List<string[]> lines = new List<string[]>();
            lines.Add(captions.ToArray());
            lines.AddRange(rows);
            List<string> pages = new List<string>();
            StringBuilder page = null;
            double y = 0;
            foreach (string[] cells in lines)
            {
                if (page == null || y < bottom)
                {
                    if (page != null)
                        pages.Add(page.ToString());
                    page = new StringBuilder();
                    y = top;
                    if (!string.IsNullOrEmpty(pageHeader.Center))
                    {
                        Text(page, (w - pageHeader.Center.Length * size * 0.55) / 2, y, size + 2, pageHeader.Center);
                        y -= line * 2;
                    }
                }
                double x = left;
                for (int c = 0; c < cells.Length; c++)
                {
                    int fit = (int)(widths[c] * scale / (size * 0.55)) - 1;
                    string s = cells[c] ?? "";
                    Text(page, x, y, size, s.Length > fit ? s.Substring(0, Math.Max(0, fit)) : s);
                    x += widths[c] * scale;
                }
                y -= line;
            }
            pages.Add(page.ToString());

            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
                kids.Append(4 + i * 2).Append(" 0 R ");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (string content in pages)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(w) + " " + N(h) + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + Latin1(content).Length + " >>\nstream\n" + content + "endstream");
            }
            MemoryStream ms = new MemoryStream();
            List<long> offsets = new List<long>();
            Put(ms, "%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Position);
                Put(ms, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = ms.Position;
            StringBuilder tail = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets)
                tail.Append(o.ToString("D10")).Append(" 00000 n \n");
            tail.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            Put(ms, tail.ToString());
            return ms.ToArray();
        }

        static double SizeOf(Style style, double fallback)
        {
            FontUnit f = style.Font.Size;
            return f.Type == FontSize.AsUnit && f.Unit.Value > 0 ? f.Unit.Value : fallback;
        }

        static void Text(StringBuilder page, double x, double y, double size, string s)
        {
            StringBuilder e = new StringBuilder();
            foreach (char ch in s)
            {
                if (ch == '(' || ch == ')' || ch == '\\')
                    e.Append('\\');
                e.Append(ch < 32 ? ' ' : ch);
            }
            page.Append("BT /F1 " + N(size) + " Tf " + N(x) + " " + N(y) + " Td (" + e + ") Tj ET\n");
        }

        static string N(double d)
        {
            return d.ToString("0.##", CultureInfo.InvariantCulture);
        }

        static byte[] Latin1(string s)
        {
            byte[] b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                b[i] = s[i] < 256 ? (byte)s[i] : (byte)'?';
            return b;
        }

        static void Put(Stream ms, string s)
        {
            byte[] b = Latin1(s);
            ms.Write(b, 0, b.Length);
        }
    }
}

// Stand-in for SAP Crystal Reports' CrystalDecisions.CrystalReports.Engine, written from the project's callers
// (the Reports_ReportViewer pieces, GetGraphicalReportData). No .rpt file is read: the document keeps the data
// sources and parameter values set on it, and writes them out as HTML tables (viewer and export).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;
using CrystalDecisions.Shared;

[assembly: InternalsVisibleTo("CrystalDecisions.Web")]

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        string fileName;
        readonly Database database = new Database();
        readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();

        public ReportDocument()
        {
            PrintOptions = new PrintOptions();
        }

        public Database Database { get { return database; } }
        public PrintOptions PrintOptions { get; private set; }

        public void Load(string filename)
        {
            // Only the name is kept for the title; unlike Crystal Reports, no .rpt file is opened
            // or checked.
            fileName = filename;
        }

        public void SetParameterValue(string name, object val)
        {
            SetParameterValue(name, val, null);
        }

        public void SetParameterValue(string name, object val, string subreport)
        {
            string key = string.IsNullOrEmpty(subreport) ? name : subreport + "." + name;
            parameters.RemoveAll(p => p.Key == key);
            parameters.Add(new KeyValuePair<string, object>(key, val));
        }

        /// <summary>
        /// Only the name and parameter values are cleared; the data sources set on the tables stay.
        /// </summary>
        public void Close()
        {
            fileName = null;
            parameters.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The body is always HTML tables whatever the format asked for; only the content type and
        /// file extension change. Crystal Reports renders the real PDF, Word or Excel document.
        /// </summary>
        public void ExportToHttpResponse(ExportFormatType formatType, HttpResponse response, bool asAttachment, string attachmentName)
        {
            string type = "text/html", ext = ".htm";
            switch (formatType)
            {
                case ExportFormatType.Excel: type = "application/vnd.ms-excel"; ext = ".xls"; break;
                case ExportFormatType.WordForWindows: type = "application/msword"; ext = ".doc"; break;
                case ExportFormatType.PortableDocFormat: type = "application/pdf"; ext = ".pdf"; break;
            }
            response.Clear();
            response.ContentType = type;
            string name = (string.IsNullOrEmpty(attachmentName) ? "Report" : attachmentName) + ext;
            response.AddHeader("Content-Disposition", (asAttachment ? "attachment" : "inline") + "; filename=\"" + name + "\"");
            StringWriter w = new StringWriter();
            w.Write("<html><head><meta charset=\"utf-8\"><title>" + Enc(Title) + "</title></head><body>");
            WriteHtml(w, null);
            w.Write("</body></html>");
            response.Write(w.ToString());
            // Callers catch the end of the request and write its message: let nothing more out.
            response.Flush();
            response.SuppressContent = true;
            response.End();
        }

        internal string Title
        {
            get { return fileName == null ? "Report" : Path.GetFileNameWithoutExtension(fileName.Replace('\\', '/')); }
        }

        // The tables and parameter values as HTML; viewerFields are the viewer's ParameterFieldInfo.
        internal void WriteHtml(TextWriter w, ParameterFields viewerFields)
        {
            w.Write("<div class=\"crReport\"><h3>" + Enc(Title) + "</h3>");
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>(parameters);
            if (viewerFields != null)
                foreach (ParameterField f in viewerFields)
                    foreach (ParameterValue v in f.CurrentValues)
                        if (v is ParameterDiscreteValue)
                            values.Add(new KeyValuePair<string, object>(f.Name, ((ParameterDiscreteValue)v).Value));
            if (values.Count > 0)
            {
                w.Write("<table class=\"crParameters\" border=\"1\"><tr><th>Parameter</th><th>Value</th></tr>");
                foreach (KeyValuePair<string, object> p in values)
                    w.Write("<tr><td>" + Enc(p.Key) + "</td><td>" + Enc(Convert.ToString(p.Value)) + "</td></tr>");
                w.Write("</table>");
            }
            foreach (Table t in database.Tables.All)
                foreach (DataTable dt in Resolve(t.Source))
                {
                    w.Write("<table class=\"crTable\" border=\"1\" data-table=\"" + Enc(t.Name) + "\"><caption>" + Enc(t.Name) + "</caption><tr>");
                    foreach (DataColumn c in dt.Columns)
                        w.Write("<th>" + Enc(c.ColumnName) + "</th>");
                    w.Write("</tr>");
                    foreach (DataRow r in dt.Rows)
                    {
                        w.Write("<tr>");
                        foreach (object o in r.ItemArray)
                            w.Write("<td>" + Enc(Convert.ToString(o)) + "</td>");
                        w.Write("</tr>");
                    }
                    w.Write("</table>");
                }
            w.Write("</div>");
        }

        static string Enc(string s)
        {
            return HttpUtility.HtmlEncode(s);
        }

        static IEnumerable<DataTable> Resolve(object source)
        {
            if (source is DataSet)
            {
                foreach (DataTable t in ((DataSet)source).Tables)
                    yield return t;
            }
            else if (source is DataTable)
                yield return (DataTable)source;
            else if (source is DataView)
                yield return ((DataView)source).ToTable();
            else if (source is IEnumerable)
            {
                DataTable t = new DataTable();
                foreach (object item in (IEnumerable)source)
                {
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(item);
                    if (t.Columns.Count == 0)
                        foreach (PropertyDescriptor p in props)
                            t.Columns.Add(p.Name, typeof(string));
                    DataRow r = t.NewRow();
                    foreach (DataColumn c in t.Columns)
                        r[c] = Convert.ToString(props[c.ColumnName] == null ? null : props[c.ColumnName].GetValue(item));
                    t.Rows.Add(r);
                }
                yield return t;
            }
        }
    }

    public class PrintOptions
    {
        public PaperSize PaperSize { get; set; }
    }

    public class Database
    {
        readonly Tables tables = new Tables();

        public Tables Tables { get { return tables; } }
    }

    public class Tables
    {
        readonly List<Table> list = new List<Table>();

        // The report's tables are those given a data source (there is no .rpt file to list them).
        public Table this[string name]
        {
            get
            {
                // Any table name is accepted and created on first use, case-insensitively.
                Table t = list.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (t == null)
                    list.Add(t = new Table(name));
                return t;
            }
        }

        internal IEnumerable<Table> All { get { return list.FindAll(t => t.Source != null); } }
    }

    public class Table
    {
        internal Table(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
        internal object Source { get; private set; }

        public void SetDataSource(object val)
        {
            Source = val;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Issue 13: leave/permission daily report (R3), leave analysis with its notes (R7), movements entry (R8), year closure (R10),
    /// after the service processed the seeded punches.</summary>
    public class ReportPages13Tests : IClassFixture<ServiceFixture>
    {
        private const string P = "ctl00$BodyContentPH$", Login = "rpt13";

        private static Dictionary<string, string> F(params string[] pairs)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>Chooses the company (level 1) in the page's level picker.</summary>
        private static string PickCompany(Site site, string url, string page, string picker)
        {
            return site.Post(url, page, F("__EVENTTARGET", P + picker + "$tvLevels", "__EVENTARGUMENT", "sel|0"));
        }

        [Fact]
        public void LeavePermissionDailyReportShowsTheDaysLeavesAndPermissionsInItsGrids()
        {
            const string url = "Reports/TA_UI_LeavePermissionDailyReport.aspx";
            Db.Execute("INSERT INTO TA_Tbl_Permission (Employee_Code_Id, Permission_Date, Permission_FromTime, Permission_ToTime, No_Of_Hours, Reason) " +
                "VALUES ('E002', '2026-11-13', '17:00', '18:00', '01:00', 'R13 dentist')");
            try
            {
                using (Site site = Site.LoggedIn(Login, "rpt13"))
                {
                    string page = site.Get(url);
                    string grid = site.Post(url, page, F("__EVENTTARGET", P + "btn_View", P + "txtFromDate", "13/11/2026"));
                    Assert.Contains("TA_UI_LeavePermissionDailyReportGrid.aspx?", site.LastUrl);
                    string unplannedLeaves = Between(grid, "Unplanned leaves", "Planned permissions");
                    Assert.Contains("Ben Thomas", unplannedLeaves);
                    Assert.Contains("Bank work", unplannedLeaves);
                    Assert.Contains("R13 dentist", Between(grid, "Planned permissions", "Unplanned permissions"));
                    Assert.Contains("There is no record", Between(grid, "Planned leaves", "Unplanned leaves"));

                    // The sanctioning authority chosen is kept through the post-back: Asha sanctions neither of Ben's.
                    page = site.Get(url);
                    Assert.Contains("alert('There is no record ');", site.Post(url, page, F("__EVENTTARGET", P + "btn_View", P + "txtFromDate", "13/11/2026", P + "ddl_LeaveSancAuthorityNew", "1")));
                    page = site.Get(url);
                    Assert.Contains("alert('There is no record ');", site.Post(url, page, F("__EVENTTARGET", P + "btn_View", P + "txtFromDate", "01/11/2026")));
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_Permission WHERE Reason = 'R13 dentist'");
            }
        }

        [Fact]
        public void LeavePermissionScheduleDialogHandsItsFilterStringToTheOpener()
        {
            const string url = "Reports/TA_UI_LeavePermissionDailyReport.aspx?Source=Email";
            using (Site site = Site.LoggedIn(Login, "rpt13"))
            {
                string page = PickCompany(site, url, site.Get(url), "TA_uc_OrgLevel_Filter1$ucOrganizationLevel");
                string saved = site.Post(url, page, F(P + "btnSave", "Save", P + "ddl_ReportingToNew", "1"));
                Assert.Contains("getElementById('ctl00_BodyContentPH_hdnFilters').value='@fromDat= Duration_From ,@LevelID=1~2~3~4,@IntimationType=IntimationType," +
                    "@EmpAutoId=0,@ReportingTo= 1,@SanctioningAuthority= 0,@ParentId=1,@UserGroupName=SuperAdmin'", saved);
                Assert.Contains("self.close();", saved);
            }
        }

        [Fact]
        public void LeaveAnalysisNeedsACompanyAndOpensTheViewerWithTheTickedIntimations()
        {
            const string url = "Reports/TA_UI_Report_LeaveAnalysis.aspx";
            using (Site site = Site.LoggedIn(Login, "rpt13"))
            {
                string page = site.Get(url);
                Dictionary<string, string> view = F("__EVENTTARGET", P + "btn_View", P + "txtFromDate", "01/11/2026", P + "txtToDate", "30/11/2026");
                Assert.Contains("alert('Select a company');", site.Post(url, page, view));
                page = PickCompany(site, url, site.Get(url), "ucOrganizationLevel");
                Dictionary<string, string> form = Site.Fields(page);
                form.Remove(P + "chkUnPlannedLeaveWOI");
                foreach (KeyValuePair<string, string> v in view) form[v.Key] = v.Value;
                string result = Send(site, url, form, out string type);
                Match open = Regex.Match(result, "window.open\\('(TA_UI_Report_ReportViewer.aspx\\?[^']*)'");
                Assert.True(open.Success, result);
                Assert.StartsWith("TA_UI_Report_ReportViewer.aspx?ReportName=LeaveAnalysis&dtFrom=2026-11-01&dtTo=2026-11-30&empid=&EmpName=&Level=1,2,3,4&ParentLevelId=1&", open.Groups[1].Value);
                Assert.Contains("&strLeavePlanned=Planned&strLeaveWI=WI&strLeaveWOI=", open.Groups[1].Value);
                Assert.EndsWith("strLeaveWOI=", open.Groups[1].Value);
                string viewer = site.Get("Reports/" + open.Groups[1].Value);
                Assert.Contains("Leave Analysis Report</td><td>01-Nov-2026</td><td>30-Nov-2026", viewer);
                Assert.Contains("<td>E001</td><td>Asha Rao</td><td>Administration</td><td>Manager</td><td>Female</td><td>12 (09:00-10:00)</td><td>09(CL)</td>", viewer);
                Assert.Contains("<td>E002</td><td>Ben Thomas</td><td>Production</td><td>Operator</td><td>Male</td><td></td><td>13(CL)</td>", viewer);
                Assert.DoesNotContain("04(CL)", viewer);
            }
        }

        [Fact]
        public void LeaveAnalysisNotesAreAddedEditedAndDeletedInTheMonthGrid()
        {
            const string url = "Reports/TA_UI_Report_LeaveAnalysis.aspx";
            string note = "R13 note " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (Site site = Site.LoggedIn(Login, "rpt13"))
                {
                    string page = site.Get(url);
                    Assert.Contains("Notes Saved Successfully", site.Post(url, page, F(P + "btnSave", "Add note", P + "txtEntryDate", "20/11/2026", P + "txtRemarks", note + " o'clock")));
                    Assert.Equal("2026-11-20", Convert.ToString(Db.Scalar("SELECT DATE_FORMAT(EntryDate, '%Y-%m-%d') FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes = '" + note + " o''clock'")));

                    page = site.Post(url, site.Get(url), F("__EVENTTARGET", P + "ddlMonth", P + "ddlMonth", "11", P + "ddlYear", "2026"));
                    Assert.Contains("Foundation Day holiday", page);
                    Assert.Contains("20/11/2026", page);
                    string row = Regex.Match(page, "<tr>(?:(?!</tr>).)*" + note + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
                    string edit = Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;(Edit\\$\\d+)&#39;\\)").Groups[2].Value;
                    page = site.Post(url, page, F("__EVENTTARGET", P + "grdRemarks", "__EVENTARGUMENT", edit));
                    string box = Regex.Match(page, "name=\"([^\"]*txtNotes)\"").Groups[1].Value;
                    string update = Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;(Update\\$\\d+)&#39;\\)").Groups[2].Value;
                    Assert.Contains("Notes Saved Successfully", site.Post(url, page, F("__EVENTTARGET", P + "grdRemarks", "__EVENTARGUMENT", update, box, note + " edited")));
                    Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes = '" + note + " edited'")));

                    page = site.Post(url, site.Get(url), F("__EVENTTARGET", P + "ddlMonth", P + "ddlMonth", "11", P + "ddlYear", "2026"));
                    row = Regex.Match(page, "<tr>(?:(?!</tr>).)*" + note + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
                    string delete = Regex.Match(row, "__doPostBack\\(&#39;([^&]+lnkDelete)&#39;").Groups[1].Value;
                    Assert.Contains("Notes Deleted Successfully", site.Post(url, page, F("__EVENTTARGET", delete)));
                    Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes LIKE '" + note + "%'")));
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes LIKE '" + note + "%'");
            }
        }

        [Fact]
        public void MovementsEntryListsTheSwipesOfTheTimeWindowAndExportsThem()
        {
            const string url = "Reports/TA_UI/XGReportMovementsEntry.aspx";
            using (Site site = Site.LoggedIn(Login, "rpt13"))
            {
                Dictionary<string, string> view = F("__EVENTTARGET", P + "btn_View", P + "txtFromDate", "02/11/2026", P + "txtToDate", "02/11/2026",
                    P + "txtFromTime", "08:00", P + "txtToTime", "12:00");
                string grid = site.Post(url, site.Get(url), view);
                foreach (string swipe in new[] { "Asha Rao</td><td>Administration</td><td>Manager</td><td>C1001</td><td>02-Nov-2026</td><td>08:55", "C1004</td><td>02-Nov-2026</td><td>10:00" })
                {
                    Assert.Contains(swipe, grid);
                }
                Assert.DoesNotContain("18:05", grid);
                Assert.Equal(5, Regex.Matches(grid, "<td>02-Nov-2026</td>").Count);
                view[P + "ddlDesignation"] = "1";
                Assert.Equal(1, Regex.Matches(site.Post(url, grid, view), "<td>02-Nov-2026</td>").Count);
                view.Remove(P + "ddlDesignation");

                Dictionary<string, string> form = Site.Fields(grid);
                form["__EVENTTARGET"] = P + "btnExportToResponse";
                string pdf = Send(site, url, form, out string type);
                Assert.Equal("application/pdf", type);
                Assert.StartsWith("%PDF", pdf);
                Assert.Contains("(Asha Rao)", pdf);
                form["__EVENTTARGET"] = P + "btnExportToExcel";
                Send(site, url, form, out type);
                Assert.Equal("application/vnd.ms-excel", type);

                view[P + "txtFromTime"] = "12:00";
                view[P + "txtToTime"] = "08:00";
                Assert.Contains("From time should not be greater than to time", site.Post(url, site.Get(url), view));
            }
        }

        [Fact]
        public void YearClosureNeedsAYearAndOpensTheViewerForIt()
        {
            const string url = "Reports/TA_UI_Report_YearClosure.aspx";
            using (Site site = Site.LoggedIn(Login, "rpt13"))
            {
                string page = site.Get(url);
                Assert.Contains("2026 (01-Jan-2026 - 31-Dec-2026)", page);
                Assert.DoesNotContain("window.open", site.Post(url, page, F("__EVENTTARGET", P + "btn_View", P + "ddlYear", "-Select-")));
                string result = site.Post(url, page, F("__EVENTTARGET", P + "btn_View", P + "ddlYear", "1"));
                Match open = Regex.Match(result, "window.open\\('(TA_UI_Report_ReportViewer.aspx\\?[^']*)'");
                Assert.True(open.Success, result);
                Assert.StartsWith("TA_UI_Report_ReportViewer.aspx?ReportName=YearClosure&dtFrom=&dtTo=&empid=&shft=0&EmpName=&Level=1,2,3,4&EmpCategory=0&EmpType=0&", open.Groups[1].Value);
                Assert.Contains("&YearSettingsId=1&SwipeCard=&Designation=0&Gender=Both", open.Groups[1].Value);
                string viewer = site.Get("Reports/" + open.Groups[1].Value);
                Assert.Contains("Year Closure Report", viewer);
                Assert.Contains("<td>E002</td><td>Ben Thomas</td><td>Production</td><td>Operator</td><td>Male</td><td>2026</td><td>EL</td><td>Earned Leave</td>" +
                    "<td>15.00</td><td>2.00</td><td>3.00</td><td>10.00</td>", viewer);
                Assert.Equal(5, Regex.Matches(viewer, "<td>Earned Leave</td>").Count);
            }
        }

        private static string Between(string text, string from, string to)
        {
            int i = text.IndexOf(from, StringComparison.Ordinal), j = text.IndexOf(to, i + 1, StringComparison.Ordinal);
            return i < 0 || j < 0 ? "" : text.Substring(i, j - i);
        }

        /// <summary>Posts a form as is and reads the body as Latin-1 text, with its content type (exports).</summary>
        private static string Send(Site site, string url, Dictionary<string, string> form, out string type)
        {
            HttpClient client = (HttpClient)typeof(Site).GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(site);
            HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
            type = Convert.ToString(response.Content.Headers.ContentType == null ? null : response.Content.Headers.ContentType.MediaType);
            return System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(response.Content.ReadAsByteArrayAsync().Result);
        }
    }
}

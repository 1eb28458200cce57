/*
 * Tests the shared page frame through Site sessions: login and logout redirects, a menu that
 * depends on the user's group, a single live session per login, and the footer. Each test opens
 * its own Site objects and disposes them at the end.
 */
using System;
using Xunit;

namespace Tests
{
    /// <summary>The frame: login and logout, the menu by group, one session a login, the footer.</summary>
    public class FrameTests
    {
        [Fact]
        public void LoginLandsOnHomeAndLogoutEndsTheSession()
        {
            using (Site site = new Site())
            {
                string home = site.Login("admin", "admin123");
                Assert.EndsWith("/Masters/MasterLandingPage.aspx", site.LastUrl);
                Assert.Contains("Elena Cruz", home);
                // Posting the master page link button's unique name as __EVENTTARGET raises its
                // click, which logs out. The following GET of a protected page is sent back to
                // Index, which shows the session is gone.
                string after = site.Post("Masters/MasterLandingPage.aspx", home, new System.Collections.Generic.Dictionary<string, string> { { "__EVENTTARGET", "ctl00$lbtn_logout" } });
                Assert.EndsWith("/Index.aspx", site.LastUrl);
                site.Get("Reports/ReportsLandingPage.aspx");
                Assert.EndsWith("/Index.aspx", site.LastUrl);
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            using (Site site = new Site())
            {
                string page = site.Login("admin", "wrong");
                Assert.EndsWith("/Index.aspx", site.LastUrl);
                Assert.Contains("Invalid user name or password", page);
                // An upper-case form of the right password is refused too, so the comparison is
                // case-sensitive.
                Assert.Contains("Invalid user name or password", site.Login("admin", "ADMIN123"));
            }
        }

        [Fact]
        public void MenuShowsTheGroupsPagesWithReportSubMenus()
        {
            // Two users of different groups: the first group sees configuration pages and the
            // leave report submenu, the second only the pages its group allows.
            using (Site admin = Site.LoggedIn("superadmin", "super123"))
            using (Site employee = Site.LoggedIn("employee", "emp123"))
            {
                string full = admin.Get("Reports/ReportsLandingPage.aspx");
                string small = employee.Get("Reports/ReportsLandingPage.aspx");
                Assert.Contains("Policy Configuration", full);
                Assert.Contains("<ul class='treeview-menu' id='Menu_LeaveReports'>", full);
                Assert.Contains("Leave Analysis", full);
                Assert.DoesNotContain("Policy Configuration", small);
                Assert.DoesNotContain("Leave Analysis", small);
                Assert.Contains("Muster Roll", small);
                // The leave year that holds today stays in the header once the menu comes from the session.
                string year = Convert.ToString(Db.Scalar("SELECT YearName FROM TA_Tbl_YearSettings WHERE CURDATE() BETWEEN FromDate AND ToDate ORDER BY YearSettings_Id LIMIT 1"));
                Assert.Contains("id=\"ctl00_lblYearData\">" + year + "<", full);
            }
        }

        [Fact]
        public void SecondLoginEndsTheFirstSession()
        {
            // The same user logs in twice; the first session's next request lands on Index.
            using (Site first = Site.LoggedIn("employee", "emp123"))
            using (Site second = Site.LoggedIn("employee", "emp123"))
            {
                first.Get("Reports/ReportsLandingPage.aspx");
                Assert.EndsWith("/Index.aspx", first.LastUrl);
            }
        }

        [Fact]
        public void FooterShowsTheConfiguredCopyright()
        {
            using (Site site = new Site())
            {
                // The footer is on the login page itself, so no login is needed.
                Assert.Contains("Copyright © 2026 TimeCheck", site.Get("Index.aspx"));
            }
        }
    }
}

using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Net.Mail;
using System.Web;
using DataAccessLayer;
using MySqlConnector;

/// <summary>Common business calls of the pages and the master page: menus, the licence check, dates, e-mail and the Database
/// Configuration page's connection checks.</summary>
public class cls_Common
{
    private const string MenuSelect =
        "SELECT p.PageId AS pageId, p.DisplayName AS displayName, p.Path AS path, p.Css AS Css, p.ParentIdForSubMenu " +
        "FROM TA_Tbl_Pages p JOIN TA_Tbl_UserRights r ON r.PageId = p.PageId AND r.UserGroup_Id = @Group AND r.viewPrv = 'True' " +
        "WHERE (@Demo = '' OR p.DemoType IN ('', @Demo)) AND ";

    /// <summary>The menu entries under a parent (0: the top entries) that the user group may open.</summary>
    public DataSet getUserMenu(int parentId, int userGroupId, string demoType)
    {
        return DBHelper.ExecuteDataSet(MenuSelect + "p.ParentId = @Parent ORDER BY p.SortOrder, p.PageId",
            "@Group", userGroupId, "@Demo", demoType ?? string.Empty, "@Parent", parentId);
    }

    /// <summary>"ReportsMenu": the menu entries that have a report sub-menu; else the sub-menu entries under that parent.</summary>
    public DataSet getReportMenu(string parent, int userGroupId)
    {
        return getReportMenu(parent, userGroupId, string.Empty);
    }

    public DataSet getReportMenu(string parent, int userGroupId, string demoType)
    {
        if (parent == "ReportsMenu")
        {
            return DBHelper.ExecuteDataSet("SELECT DISTINCT p.ParentIdForSubMenu FROM TA_Tbl_Pages p JOIN TA_Tbl_UserRights r ON r.PageId = p.PageId " +
                "AND r.UserGroup_Id = @Group AND r.viewPrv = 'True' WHERE p.ParentIdForSubMenu IS NOT NULL", "@Group", userGroupId);
        }
        return DBHelper.ExecuteDataSet(MenuSelect + "p.ParentIdForSubMenu = @Parent ORDER BY p.SortOrder, p.PageId",
            "@Group", userGroupId, "@Demo", demoType ?? string.Empty, "@Parent", Convert.ToInt32(parent));
    }

    /// <summary>Marks the menu and page that the master page shows as the current one.</summary>
    public void menu(string menuName, string pageId)
    {
        HttpContext.Current.Session["ActiveMenu"] = menuName;
        HttpContext.Current.Session["ActivePageId"] = pageId;
    }

    /// <summary>1 when the licence row lists the page id, else 0 (no licence row: 0), as Proc_TA_CheckPageExistsInLicense answers.</summary>
    public int CheckPageExistsInLicense(int pageId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("CALL Proc_TA_CheckPageExistsInLicense(@Page)", "@Page", pageId)) > 0 ? 1 : 0;
    }

    /// <summary>A date typed in the user's date format (e.g. dd/MM/yyyy) as yyyy-MM-dd; "" when it is no date.</summary>
    public string DateConvertion(string dateFormat, string date)
    {
        DateTime d;
        if (DateTime.TryParseExact(Convert.ToString(date).Trim(), new[] { dateFormat, "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
        {
            return d.ToString("yyyy-MM-dd");
        }
        return string.Empty;
    }

    /// <summary>The server time moved by the employee's time-zone offset.</summary>
    public DateTime TimezoneGetDateTime(int hours, int minutes)
    {
        return DateTime.Now.AddHours(hours).AddMinutes(minutes);
    }

    /// <summary>The first day of the current month, the report pages' default from-date.</summary>
    public DateTime CurrentMonthStartDate()
    {
        return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
    }

    /// <summary>Sends the message through the SMTP server of the settings SmtpHost and SmtpPort (web.config), as HTML.</summary>
    public void SendMail(MailMessage mailMessage)
    {
        mailMessage.IsBodyHtml = true;
        using (SmtpClient client = new SmtpClient(ConfigurationManager.AppSettings["SmtpHost"], Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"])))
        {
            client.Send(mailMessage);
        }
    }

    /// <summary>"1" when the connection opens its database, "0" when the server refuses it (no server, no database, wrong login),
    /// else the error's text (e.g. a malformed connection string).</summary>
    public string CheckDatabaseExists(string connectionString)
    {
        try
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(connectionString) { ConnectionTimeout = 5 };
            using (MySqlConnection con = new MySqlConnection(builder.ConnectionString))
            {
                con.Open();
                return "1";
            }
        }
        catch (MySqlException)
        {
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>The number of users of the SuperAdmin group with this login and password in the given database.</summary>
    public int CheckSuperAdminUser(string connectionString, string loginId, string password)
    {
        using (MySqlConnection con = new MySqlConnection(connectionString))
        using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM TA_Tbl_Users u JOIN TA_Tbl_UserGroup g ON g.UserGroup_Id = u.UserGroup_Id " +
            "WHERE u.LoginId = @Login AND u.Password = @Password AND g.UserGroupName = 'SuperAdmin'", con))
        {
            cmd.Parameters.AddWithValue("@Login", loginId);
            cmd.Parameters.AddWithValue("@Password", password);
            con.Open();
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
    }
}

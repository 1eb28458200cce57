using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CrystalDecisions.Shared;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using Base;
using CrystalDecisions.CrystalReports.Engine;

public partial class Reports_ReportViewer : BasePage
{



}

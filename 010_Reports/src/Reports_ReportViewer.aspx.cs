using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Base;
using System.Data;
using CrystalDecisions.Web;
using CrystalDecisions.Shared;



public partial class Reports_ReportViewer : BasePage
{



}

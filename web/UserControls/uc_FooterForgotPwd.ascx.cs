using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class TA_uc_FooterForgotPwd : System.Web.UI.UserControl
{
    protected Label Label1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing Footer_CopyRightInfo key makes the lookup return null, so ToString throws.
        Label1.Text = ConfigurationManager.AppSettings["Footer_CopyRightInfo"].ToString();
    }
}

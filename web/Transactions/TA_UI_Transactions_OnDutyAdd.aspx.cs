/*
 * Converts the on-duty entry dates into the date format in gstrDateFormat, reading them from
 * different text boxes depending on which single-day radio button is checked.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Transactions_TA_UI_Transactions_OnDutyAdd : Base.BasePage
{
    #region Methods

    /// <summary>
    /// If neither radio button is checked, both ref arguments keep their incoming values.
    /// </summary>
    private void ToConvertProperFormat(ref string strInDate, ref string strOutDate)
    {
        if (rbSingleDayYes.Checked)
        {
            // A single-day entry uses the shift date as both the in and out date.
            strInDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
            strOutDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
        }
        else if (rbSingleDayNo.Checked)
        {
            strInDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
            strOutDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
        }

    }
    #endregion
   
}

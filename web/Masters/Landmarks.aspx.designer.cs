using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>Controls of Masters/Landmarks.aspx.</summary>
public partial class Masters_Landmarks
{
    protected SiteMapPath site;
    protected UpdatePanel updPanel;
    protected UpdatePanel UpdPanel2;
    protected UpdatePanel UpdPanel3;
    protected UpdatePanel UpdPanel4;
    protected HtmlGenericControl landmarkGrid;
    protected HtmlGenericControl landamarkDiv;
    protected HtmlGenericControl FencingGrid;
    protected HtmlGenericControl FencingDiv;
    protected LinkButton btn_Add;
    protected LinkButton lnkbtnDelete;
    protected LinkButton lnkbtnSave;
    protected LinkButton btnCancel;
    protected Button btnAddress;
    protected Label lblfenchType;
    protected Label lblLocat;
    protected Label lblDescript;
    protected Label lblAddress;
    protected Label lbllatelng;
    protected Label lblcompany;
    protected DropDownList ddlType;
    protected TextBox txtLocationName;
    protected TextBox txtRadius;
    protected TextBox txtLocationDesc;
    protected TextBox txtstreet;
    protected TextBox txtcity;
    protected TextBox txtstate;
    protected TextBox txtCountry;
    protected TextBox txtlat;
    protected TextBox txtlong;
    protected DevExpress.Web.ASPxGridView grvLandmarks;
    protected DevExpress.Web.ASPxGridView grvFencing;
    protected GridView grvLandmarkIds;
    protected DropDownList ddlCompany;
    protected TextBox txtFencName;
    protected LinkButton lbtnFecingAdd;
    protected LinkButton lbtnFencingDelete;
    protected LinkButton lbtnAddFencing;
    protected LinkButton lbtnFencingCancel;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnSelectFencingRow;
    protected HiddenField hdnSelectLandamrkIdsRow;
    protected HiddenField hdnSelectedLandmarkValue;
    protected HiddenField hdnSelectedLat;
    protected HiddenField hdnSelectedLong;
}

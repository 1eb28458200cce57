<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_Landmarks" Title="Landmarks" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    // The map is Google's (script from appSetting googleMapKey); without it these only show and hide the fields.
    var map, shapes = [];
    function el(id) { return document.getElementById('ctl00_BodyContentPH_' + id); }
    function val(id) { return el(id) ? el(id).value : ''; }
    function mapReady() { return window.google && google.maps && document.getElementById('map_canvas'); }
    function loadMapControl() { if (mapReady()) map = new google.maps.Map(document.getElementById('map_canvas'), { zoom: 5, center: { lat: 20.59, lng: 78.96 } }); }
    function showControls(i) {
      var a = document.getElementById('divAddress'), c = document.getElementById('divLatLng');
      if (a) a.style.display = i == 2 ? 'none' : '';
      if (c) c.style.display = i == 1 ? 'none' : '';
    }
    function clearShapes() { for (var i = 0; i < shapes.length; i++) shapes[i].setMap(null); shapes = []; }
    function mark(pos) {
      clearShapes(); map.setCenter(pos); map.setZoom(14);
      shapes.push(new google.maps.Marker({ map: map, position: pos }));
      shapes.push(new google.maps.Circle({ map: map, center: pos, radius: Number(val('txtRadius')) || 0 }));
      if (el('txtlat')) { el('txtlat').value = pos.lat(); el('txtlong').value = pos.lng(); }
    }
    function showAddress() {
      if (!mapReady()) return;
      if (!map) loadMapControl();
      if (val('ddlType') == 'ltlng') { mark(new google.maps.LatLng(Number(val('txtlat')), Number(val('txtlong')))); return; }
      var address = [val('txtstreet'), val('txtcity'), val('txtstate'), val('txtCountry')].join(', ');
      new google.maps.Geocoder().geocode({ address: address }, function (r, s) { if (s == 'OK') mark(r[0].geometry.location); });
    }
    function SetCenter() { showAddress(); }
    function FencingPolygon(a, b) {
      if (!mapReady()) return;
      if (!map) loadMapControl();
      var lat = val('hdnSelectedLat').split(','), lng = val('hdnSelectedLong').split(','), path = [];
      for (var i = 0; i < lat.length; i++) if (lat[i] != '') path.push({ lat: Number(lat[i]), lng: Number(lng[i]) });
      clearShapes();
      if (path.length > 0) { shapes.push(new google.maps.Polygon({ map: map, paths: path })); map.setCenter(path[0]); }
    }
    function Fencingpolygon() { FencingPolygon(1, 1); }
    function collapeshow() { }
    // Puts the values of the checked boxes of the class into the hidden field.
    function Checked(cls, hidden) {
      var ids = [], boxes = document.querySelectorAll('input.' + cls);
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      el(hidden).value = ids.join(',');
      return true;
    }
  </script>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="map_canvas" style="height:300px"></div>
  <asp:UpdatePanel ID="updPanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <div id="landamarkDiv" runat="server" visible="false">
      <p><asp:Label ID="lblfenchType" runat="server" /><br /><asp:DropDownList ID="ddlType" runat="server" onchange="showControls(this.selectedIndex);" /></p>
      <p><asp:Label ID="lblLocat" runat="server" /><br /><asp:TextBox ID="txtLocationName" runat="server" MaxLength="100" /> Radius (m) <asp:TextBox ID="txtRadius" runat="server" MaxLength="4" /></p>
      <p><asp:Label ID="lblDescript" runat="server" /><br /><asp:TextBox ID="txtLocationDesc" runat="server" MaxLength="200" /></p>
      <div id="divAddress"><asp:Label ID="lblAddress" runat="server" /><br />
        Street <asp:TextBox ID="txtstreet" runat="server" /> City <asp:TextBox ID="txtcity" runat="server" /> State <asp:TextBox ID="txtstate" runat="server" />
        Country <asp:TextBox ID="txtCountry" runat="server" /></div>
      <div id="divLatLng"><asp:Label ID="lbllatelng" runat="server" /><br /><asp:TextBox ID="txtlat" runat="server" /> <asp:TextBox ID="txtlong" runat="server" /></div>
      <p><asp:Button ID="btnAddress" runat="server" OnClick="btnAddress_Click" />
        <asp:LinkButton ID="lnkbtnSave" runat="server" OnClick="lnkbtnSave_Click" />
        <asp:LinkButton ID="btnCancel" runat="server" OnClick="btnCancel_Click" /></p>
    </div>
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdPanel3" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <asp:HiddenField ID="hdnSelectRow" runat="server" />
    <div id="landmarkGrid" runat="server">
      <p><asp:LinkButton ID="btn_Add" runat="server" Text="Add Landmark" OnClick="btn_Add_Click" />
        <asp:LinkButton ID="lnkbtnDelete" runat="server" Text="Delete" OnClick="lnkbtnDelete_Click" OnClientClick="return Checked('landmarkSelect', 'hdnSelectRow');" /></p>
      <dx:ASPxGridView ID="grvLandmarks" runat="server" KeyFieldName="id" OnHtmlRowCreated="grvLandmarks_HtmlRowCreated">
        <Columns>
          <dx:GridViewDataColumn Caption=" ">
            <DataItemTemplate><input type="checkbox" id="chkSelect" class="landmarkSelect" runat="server" value='<%# Eval("id") %>' /></DataItemTemplate>
          </dx:GridViewDataColumn>
          <dx:GridViewDataColumn Caption="Edit">
            <DataItemTemplate><asp:LinkButton ID="ibEdit" runat="server" Text="Edit" CommandArgument='<%# Eval("id") %>' OnClick="ibEdit_Click" /></DataItemTemplate>
          </dx:GridViewDataColumn>
          <dx:GridViewDataColumn Caption="Delete">
            <DataItemTemplate><asp:LinkButton ID="ibDelete" runat="server" Text="Delete" CommandArgument='<%# Eval("id") %>' OnClick="ibDelete_Click" OnClientClick="return confirm('Delete the location?');" /></DataItemTemplate>
          </dx:GridViewDataColumn>
          <dx:GridViewDataTextColumn FieldName="LocationName" Caption="Location Name" />
          <dx:GridViewDataTextColumn FieldName="OptionsText" Caption="Type" />
          <dx:GridViewDataTextColumn FieldName="Address" Caption="Address" />
          <dx:GridViewDataTextColumn FieldName="latitude" Caption="Latitude" />
          <dx:GridViewDataTextColumn FieldName="longitude" Caption="Longitude" />
          <dx:GridViewDataTextColumn FieldName="Radius" Caption="Radius" />
        </Columns>
      </dx:ASPxGridView>
    </div>
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdPanel2" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <div id="FencingDiv" runat="server" visible="false">
      <p><asp:Label ID="lblcompany" runat="server" /><br /><asp:DropDownList ID="ddlCompany" runat="server" /></p>
      <p>Fencing Name<br /><asp:TextBox ID="txtFencName" runat="server" MaxLength="100" /></p>
      <asp:GridView ID="grvLandmarkIds" runat="server" AutoGenerateColumns="false">
        <Columns>
          <asp:TemplateField>
            <ItemTemplate><input type="checkbox" id="chkSelects" class="fenceLandmark" runat="server" value='<%# Eval("id") %>' />
              <asp:Label ID="lblLandID" runat="server" Text='<%# Eval("id") %>' Visible="false" /></ItemTemplate>
          </asp:TemplateField>
          <asp:BoundField DataField="LocationName" HeaderText="Landmark" />
          <asp:TemplateField HeaderText="Latitude"><ItemTemplate><asp:Label ID="lbllatitude" runat="server" Text='<%# Eval("latitude") %>' /></ItemTemplate></asp:TemplateField>
          <asp:TemplateField HeaderText="Longitude"><ItemTemplate><asp:Label ID="lbllongitude" runat="server" Text='<%# Eval("longitude") %>' /></ItemTemplate></asp:TemplateField>
        </Columns>
      </asp:GridView>
      <asp:HiddenField ID="hdnSelectLandamrkIdsRow" runat="server" />
      <asp:HiddenField ID="hdnSelectedLandmarkValue" runat="server" />
      <asp:HiddenField ID="hdnSelectedLat" runat="server" />
      <asp:HiddenField ID="hdnSelectedLong" runat="server" />
      <p><asp:LinkButton ID="lbtnAddFencing" runat="server" Text="Save Fencing" OnClick="lbtnAddFencing_Click" OnClientClick="return Checked('fenceLandmark', 'hdnSelectRow');" />
        <asp:LinkButton ID="lbtnFencingCancel" runat="server" Text="Cancel" OnClick="lbtnCancel_Click" /></p>
    </div>
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdPanel4" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <div id="FencingGrid" runat="server">
      <p><asp:LinkButton ID="lbtnFecingAdd" runat="server" Text="Add Fencing" OnClick="lbtnFecingAdd_Click" />
        <asp:LinkButton ID="lbtnFencingDelete" runat="server" Text="Delete" OnClick="lbtnFencingDelete_Click" OnClientClick="return Checked('fenceSelect', 'hdnSelectFencingRow');" /></p>
      <asp:HiddenField ID="hdnSelectFencingRow" runat="server" />
      <dx:ASPxGridView ID="grvFencing" runat="server" KeyFieldName="FencingId" OnHtmlRowCreated="grvLandmarkFencing_HtmlRowCreated">
        <Columns>
          <dx:GridViewDataColumn Caption=" ">
            <DataItemTemplate><input type="checkbox" id="chkSelect" class="fenceSelect" runat="server" value='<%# Eval("FencingId") %>' /></DataItemTemplate>
          </dx:GridViewDataColumn>
          <dx:GridViewDataColumn Caption="Edit">
            <DataItemTemplate><asp:LinkButton ID="ibtnFencingEdit" runat="server" Text="Edit" CommandArgument='<%# Eval("FencingId") %>' OnClick="ibtnFencingEdit_Click" /></DataItemTemplate>
          </dx:GridViewDataColumn>
          <dx:GridViewDataColumn Caption="Delete">
            <DataItemTemplate><asp:LinkButton ID="ibFencingDelete" runat="server" Text="Delete" CommandArgument='<%# Eval("FencingId") %>' OnClick="ibFencingDelete_Click" OnClientClick="return confirm('Delete the fencing?');" /></DataItemTemplate>
          </dx:GridViewDataColumn>
          <dx:GridViewDataTextColumn FieldName="Fencing_Name" Caption="Fencing Name" />
          <dx:GridViewDataTextColumn FieldName="CompanyName" Caption="Company" />
          <dx:GridViewDataTextColumn FieldName="Landmarks" Caption="Landmarks" />
        </Columns>
      </dx:ASPxGridView>
    </div>
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>

// Client functions that the pages' registered scripts call.
// The alert texts that a page registers (SetAlertMessages) and its maximum-length text (MaxLengthh).
var AlertMessages = [];
var gstrAlertMessage = '';
var MaxLengthMessage = '';
function SetAlertMessages() { AlertMessages = Array.prototype.slice.call(arguments); gstrAlertMessage = AlertMessages[0] || ''; }
function MaxLengthh(message) { MaxLengthMessage = message; }

// Save confirmation of the master pages.
function ConfirmSave() { return confirm(gstrAlertMessage); }

// Group edit: individual users chosen.
function CheckUser() {
  var list = document.getElementById('ctl00_BodyContentPH_rbtnIndUsers_0');
  if (list) { list.checked = true; }
}

// Policy configuration: the value box of row n is editable only while its box is ticked.
function EnableDisableControls(n) {
  var pairs = [['chkboxDailyRqrd', 'txtDailyHrs'], ['chkboxDayDeviation', 'txtdayDeviation'], ['chkboxWeeklyDeviation', 'txtWeeklyDeviationHrs'],
    ['chkboxQuarterlyDeviation', 'txtQuarterDeviationHrs'], ['chkboxContinuousAbsent', 'txtContinuousAbsentdays']];
  var box = document.getElementById('ctl00_BodyContentPH_' + pairs[n - 1][0]), text = document.getElementById('ctl00_BodyContentPH_' + pairs[n - 1][1]);
  if (box && text) { text.readOnly = !box.checked; }
}

// OT round-off rows (Masters/ConfigurationControlsCreation.aspx): hh:mm check of a From/To box; removal of the last row only.
function RoundoffValidation(box, n, msgStartRange, msgStart) {
  if (box.value !== '' && !/^([01]?\d|2[0-3]):[0-5]\d$/.test(box.value)) { alert(msgStart); box.focus(); return false; }
  return true;
}
function removeRowOT(n, button, message) {
  if (document.getElementById('txt_From' + (n + 1))) { alert(message); return false; }
  var table = button.parentNode;
  while (table && table.tagName !== 'TABLE') { table = table.parentNode; }
  if (table) { table.parentNode.removeChild(table); }
  return false;
}

// Report filter pages: date alert texts, the schedule dialog's filters from the opener, the exception type's colour.
var DateAlertMessages = [];
function SetAlertCheckDate() { DateAlertMessages = Array.prototype.slice.call(arguments); }
function GethiddenValue() {
  var opener = window.parent && window.parent.document, source = opener && opener.getElementById('ctl00_BodyContentPH_hdnFilters');
  var target = document.getElementById('ctl00_BodyContentPH_hdnReportFilters'), modify = document.getElementById('ctl00_BodyContentPH_IDTest1');
  if (source && target) { target.value = source.value; if (modify) { modify.click(); } }
}
function Click_Option(colour) { }

// Entrance modify: the reader of the n-th In/Out terminal row, kept in the session by EntranceServer.aspx until Save.
function SetEntranceReader(type, ddlno, newvalue) {
  var request = new XMLHttpRequest();
  request.open('GET', 'EntranceServer.aspx?type=' + type + '&ddlno=' + ddlno + '&newvalue=' + newvalue, false);
  request.send(null);
}

// Client functions that the pages' registered scripts call.

// Issue 7 (masters M1-M8).
var AlertMessages = [];
function SetAlertMessages() { AlertMessages = Array.prototype.slice.call(arguments); }
function ConfirmSave() { return confirm(AlertMessages[0]); }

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

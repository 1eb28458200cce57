// Client functions that the pages' registered scripts call.
// Encashment modify (issue 9): keeps the alert texts and the maximum-length text that the page's client checks show.
var AlertMessages = [];
var MaxLengthMessage = '';
function SetAlertMessages() { AlertMessages = Array.prototype.slice.call(arguments); }
function MaxLengthh(message) { MaxLengthMessage = message; }

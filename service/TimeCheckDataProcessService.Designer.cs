// The designer fields of TimeCheckDataProcessService; its Dispose and InitializeComponent are in
// TimeCheckDataProcessService.Queries.cs.
namespace TimecheckDataProcess
{
    partial class TimeCheckDataProcessService
    {
        private System.ComponentModel.IContainer components = null;
        private System.Diagnostics.EventLog eventLog1;
    }
}

// The designer fields of TimeCheckDataProcessService that no first-commit piece declares;
// Dispose and InitializeComponent stand in 019_.../TimeCheckDataProcessService/TimeCheckDataProcessService.cs.
namespace TimecheckDataProcess
{
    partial class TimeCheckDataProcessService
    {
        private System.ComponentModel.IContainer components = null;
        private System.Diagnostics.EventLog eventLog1;
    }
}

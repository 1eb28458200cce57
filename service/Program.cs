using System.ServiceProcess;

namespace TimecheckDataProcess
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
			{ 

				new TimeCheckDataProcessService() 
			};
            // Blocks until the service stops; only works when started by the Service Control
            // Manager.
            ServiceBase.Run(ServicesToRun);


        }
    }
}

// Stand-in for the Magnet enterprise server, which cannot be had here. It hosts the five service
// contracts in memory on 127.0.0.1, one ServiceHost per contract under /MagnetWS, and reads its
// users from users.txt beside it. What no contract offers (deleting a project, adding or removing
// a member) is typed on its console, as an administrator would on the real server.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Magnet.BasicServices.ServicesContracts;
using Magnet.SurveyServices.ServicesContracts;

namespace MagnetServer
{
    class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            MagnetService service = new MagnetService(Path.Combine(dir, "users.txt"));
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = 67108864;
            string root = "http://127.0.0.1:" + port + "/MagnetWS/";
            // Mono's listener serves one request at a time per address, so each contract has its own.
            foreach (Type contract in new Type[] { typeof(ISessionService), typeof(IChatService), typeof(IFileTransferService), typeof(IProjectService), typeof(ISurveyService) })
            {
                ServiceHost host = new ServiceHost(service);
                host.AddServiceEndpoint(contract, binding, root + contract.Name.Substring(1));
                host.Open();
            }
            Console.WriteLine("MagnetServer listening on " + root);
            Console.WriteLine("Commands: delete <projectID> | add <projectID> <login> | remove <projectID> <login>");
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(service.Command(line));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

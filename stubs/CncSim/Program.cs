// Command line of the controller stand-in (see CncController and CncClient).
using System;
using System.IO;

namespace CncSim
{
    public static class Program
    {
        private const string USAGE =
            "CncSim <folder> [port]                   serve <folder> as the controller's B:\\ (CF:) and D:\\ (USB:)\n" +
            "                                         on 127.0.0.1:port (6000); stdin: run, idle, deny, allow, quit\n" +
            "CncSim list <pcport> [N:\\pattern]        list N: through the PC's share server\n" +
            "CncSim get <pcport> <N:\\name> <file>     read an N: file into <file>\n" +
            "CncSim feed <pcport> <N:\\name> [ms]      feed an N: file line by line (DNC), ms per line (500)";

        public static int Main(string[] args)
        {
            try
            {
                if (args.Length >= 2 && args[0] == "list")
                {
                    using (CncClient client = new CncClient(Convert.ToInt32(args[1])))
                    {
                        client.FindAll(args.Length > 2 ? args[2] : "N:\\*.*").ForEach(Console.WriteLine);
                    }
                }
                else if (args.Length == 4 && args[0] == "get")
                {
                    using (CncClient client = new CncClient(Convert.ToInt32(args[1])))
                    {
                        byte[] content = client.ReadAll(args[2]);
                        if (content == null)
                        {
                            Console.WriteLine("refused: " + client.m_strLastReply);
                            return 1;
                        }
                        File.WriteAllBytes(args[3], content);
                    }
                }
                else if (args.Length >= 3 && args[0] == "feed")
                {
                    using (CncClient client = new CncClient(Convert.ToInt32(args[1])))
                    {
                        byte[] fed = client.Feed(args[2], args.Length > 3 ? Convert.ToInt32(args[3]) : 500, n => Console.WriteLine("line " + (n + 1)));
                        Console.WriteLine(fed == null ? "refused" : fed.Length + " bytes fed");
                    }
                }
                else if (args.Length >= 1 && args.Length <= 2 && !args[0].StartsWith("-"))
                {
                    Serve(args[0], args.Length > 1 ? Convert.ToInt32(args[1]) : CncController.DEFAULT_PORT);
                }
                else
                {
                    Console.WriteLine(USAGE);
                    return 2;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }

        private static void Serve(string strFolder, int nPort)
        {
            using (CncController cnc = new CncController(strFolder, nPort))
            {
                Console.WriteLine("controller on 127.0.0.1:" + nPort + ", drives in " + Path.GetFullPath(strFolder));
                string strLine;
                while ((strLine = Console.ReadLine()) != null && strLine != "quit")
                {
                    if (strLine == "run" || strLine == "idle")
                    {
                        cnc.m_bRunning = strLine == "run";
                    }
                    else if (strLine == "deny" || strLine == "allow")
                    {
                        cnc.m_bTransferAllowed = strLine == "allow";
                    }
                    Console.WriteLine("running " + cnc.m_bRunning + ", transfers allowed " + cnc.m_bTransferAllowed);
                }
                if (strLine == null)
                {
                    // no console: serve until stopped
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}

/*
 * Connects over SSH to the host given as the first argument, or a fixed default, then runs a fixed
 * sequence of shell commands and prints each one with its output. Main owns the client, and
 * SendCommand runs one command at a time in call order. Any exception is printed, and the program
 * then waits for a key.
 */
using System;
using System.Threading;
using Renci.SshNet;

namespace EdgeRouterVpnReset
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                using (var client = new SshClient(args.Length > 0 ? args[0] : "172.28.5.1", "ubnt", "YOUR_PASSWORD"))
                {
                    // The three-second timeout makes an unreachable host fail quickly into the
                    // catch block.
                    client.ConnectionInfo.Timeout = TimeSpan.FromSeconds(3);
                    Console.WriteLine("Connecting to {0}", client.ConnectionInfo.Host);
                    client.Connect();
                   
                    SendCommand(client, "sudo ping -c 1 8.8.8.8");
                    SendCommand(client, "sudo ping -c 1 172.16.11.17");
                    // The pings run before and after the restart, so their output shows
                    // reachability on both sides of it.
                    SendCommand(client, "sudo ipsec restart");
                    SendCommand(client, "sudo ping -c 1 172.16.11.17");

                    SendCommand(client, "exit");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            // Reached after both success and failure.
            Console.WriteLine("\r\nPress any key to continue. . .");
            Console.ReadKey();
        }


        private static void SendCommand(SshClient client, string cmd)
        {
            // Waits one second before each command.
            Thread.Sleep(1000);
            var command = client.CreateCommand(cmd);
            Console.WriteLine("Executing '{0}'", command.CommandText);
            // Execute blocks until the command finishes, then its returned output is printed.
            Console.WriteLine(command.Execute());
        }
    }
}

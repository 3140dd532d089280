// Stand-in for the LanraDex gateway node: the console program around Gateway. It opens the far end
// of a serial line (for example one end of a socat pseudo-terminal pair), sets up the network named
// on the command line and takes commands on standard input that let its nodes act.
using System;
using System.Linq;
using System.Threading;

namespace LanraDexGateway
{
    public static class Program
    {
        const string Usage =
            "usage: LanraDexGateway <port> [--id <gateway id>] [--type <gateway type>] [--node <id>:<type>]...\n" +
            "commands on standard input:\n" +
            "  event <node> <text>            the node sends an event\n" +
            "  record <node> <record> <hex>   the node sets its record and sends it\n" +
            "  reply <node> <record> <answer> on receiving <record>, the node sends its record <answer>\n" +
            "  add <node> <type> | remove <node> | list | quit";

        public static int Main(string[] args)
        {
            if (args.Length < 1 || args[0].StartsWith("-"))
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            int id = 1;
            string type = "gateway";
            var nodes = new System.Collections.Generic.List<string>();
            for (int i = 1; i < args.Length - 1; i += 2)
            {
                switch (args[i])
                {
                    case "--id": id = int.Parse(args[i + 1]); break;
                    case "--type": type = args[i + 1]; break;
                    case "--node": nodes.Add(args[i + 1]); break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }

            using (Gateway gateway = new Gateway(args[0], id, type))
            {
                foreach (string node in nodes)
                {
                    string[] parts = node.Split(':');
                    gateway.AddNode(int.Parse(parts[0]), parts[1]);
                }

                gateway.LineReceived += line => Console.WriteLine("> " + line);
                gateway.LineSent += line => Console.WriteLine("< " + line);
                gateway.Start();
                Console.WriteLine("Gateway {0} on {1}; nodes: {2}", id, args[0],
                    string.Join(", ", gateway.Nodes.Select(n => n.Id + ":" + n.TypeId)));

                string command;
                while ((command = Console.ReadLine()) != null)
                {
                    if (command.Trim() == "quit")
                        return 0;
                    try
                    {
                        Console.WriteLine(Run(gateway, command.Trim()));
                    }
                    catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException)
                    {
                        Console.WriteLine(Usage);
                    }
                }

                // Without standard input the gateway serves until it is stopped.
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        private static string Run(Gateway gateway, string command)
        {
            string[] words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return string.Empty;

            switch (words[0])
            {
                case "event":
                    return gateway.SendEvent(int.Parse(words[1]), words[2]) ? "sent" : "node unknown or not connected";
                case "record":
                    string[] record = words[2].Split(' ');
                    return gateway.SendRecord(int.Parse(words[1]), int.Parse(record[0]), record[1]) ? "sent" : "node unknown or not connected";
                case "reply":
                    string[] reply = words[2].Split(' ');
                    return gateway.SetReply(int.Parse(words[1]), int.Parse(reply[0]), int.Parse(reply[1])) ? "ok" : "node unknown";
                case "add":
                    gateway.AddNode(int.Parse(words[1]), words[2]);
                    return "ok";
                case "remove":
                    return gateway.RemoveNode(int.Parse(words[1])) ? "ok" : "node unknown";
                case "list":
                    return string.Join(Environment.NewLine, gateway.Nodes.Select(n => String.Format("{0} {1} connected to {2}, records {3}",
                        n.Id, n.TypeId, n.ConnectedTo?.ToString() ?? "none",
                        string.Join(" ", n.Records.Select(r => r.Key + "=" + r.Value)))));
                default:
                    return Usage;
            }
        }
    }
}

/*
 * Builds a command-line tool over the crawler sitemap provider: Main creates a DefaultProvider,
 * initialises it from the application settings, then turns the first argument into one provider
 * call. Node commands print each node through the Print overloads as one comma-separated line. Any
 * exception, including a missing argument or a malformed Guid or number, is reported by its
 * message with exit code 1. An unknown or absent command prints the usage and returns 2, and
 * success returns 0.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using Telerik.CrawlerSitemaps.Data.Providers;

namespace Telerik.CrawlerSitemaps.Example
{
    /// <summary>
    /// Does the host's part: creates and initialises the provider, then runs the one command its arguments give.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs a command: add URL [ITEMID] [PRIORITY], get URL, list [FROM MAX], item ITEMID, priority URL VALUE,
        /// delete URL, set NAME VALUE [global], var NAME [global].
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                DefaultProvider provider = new DefaultProvider();
                // The settings are copied into a new collection, so the provider gets a writable
                // one and AppSettings itself is left untouched.
                provider.Initialize("CrawlerSitemaps", new NameValueCollection(ConfigurationManager.AppSettings));
                // With no arguments the command is empty and falls to the default case.
                string command = args.Length > 0 ? args[0] : string.Empty;
                ICrawlerNode node;
                switch (command)
                {
                    case "add":
                        node = provider.CreateNode();
                        node.Url = args[1];
                        node.ItemId = args.Length > 2 ? new Guid(args[2]) : Guid.Empty;
                        // Invariant culture makes "0.5" parse as 0.5 on any machine; without a
                        // priority the node gets 0.
                        node.Priority = args.Length > 3 ? decimal.Parse(args[3], CultureInfo.InvariantCulture) : 0m;
                        node.LastModified = DateTime.Now;
                        provider.SaveNode(node);
                        Print(node);
                        break;
                    case "get":
                        node = provider.GetNode(args[1]);
                        if (node == null)
                            Console.WriteLine("No node for " + args[1]);
                        else
                            Print(node);
                        break;
                    case "list":
                        // Paging needs both FROM and MAX: "list 10" has only two arguments and so
                        // lists every node.
                        Print(args.Length > 2 ? provider.GetNodes(int.Parse(args[1]), int.Parse(args[2])) : provider.GetNodes());
                        break;
                    case "item":
                        Print(provider.GetNodes(new Guid(args[1])));
                        break;
                    case "priority":
                        node = provider.GetNode(args[1], true);
                        node.Priority = decimal.Parse(args[2], CultureInfo.InvariantCulture);
                        provider.SaveNode(node);
                        Print(node);
                        break;
                    case "delete":
                        provider.DeleteNode(provider.GetNode(args[1]));
                        Console.WriteLine("Deleted " + args[1]);
                        break;
                    case "set":
                        // Only a fourth argument of exactly "global" sets the global variable;
                        // anything else sets the application's own.
                        provider.SetVariable(args[1], args[2], args.Length > 3 && args[3] == "global");
                        Console.WriteLine(args[1] + " = " + args[2]);
                        break;
                    case "var":
                        Console.WriteLine(args[1] + " = " + provider.GetVariable(args[1], args.Length > 2 && args[2] == "global"));
                        break;
                    default:
                        Console.WriteLine("Commands: add URL [ITEMID] [PRIORITY], get URL, list [FROM MAX], item ITEMID, priority URL VALUE, delete URL, set NAME VALUE [global], var NAME [global]");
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

        private static void Print(IList nodes)
        {
            // Each element is cast to ICrawlerNode, so an element of another type throws
            // InvalidCastException.
            foreach (ICrawlerNode node in nodes)
                Print(node);
        }

        private static void Print(ICrawlerNode node)
        {
            // Priority and time use the invariant culture, the time in the sortable "s" pattern,
            // so the output doesn't change with the machine's culture.
            Console.WriteLine(string.Join(", ", node.ID, node.Url, node.ItemId, node.Priority.ToString(CultureInfo.InvariantCulture), node.LastModified.ToString("s", CultureInfo.InvariantCulture)));
        }
    }
}

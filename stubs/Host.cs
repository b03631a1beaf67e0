// Stand-in for the browser plug-in as host: starts App, prints the page as text, and runs each
// line of standard input on the dispatcher as a user's action (see README.md).
namespace System.Windows
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    public static class Host
    {
        public static void Main()
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            var app = new TriStateModeInDeep.App();
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            dispatcher.BeginInvoke(app.OnStartup);
            // Unlike the plug-in, whose dispatcher runs queued work on its own, nothing queued
            // here runs until Run is called, so startup and each input line finish before the page
            // is printed.
            dispatcher.Run();
            Print(app.RootVisual);
            for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
            {
                dispatcher.BeginInvoke(() => Do(app.RootVisual, line));
                dispatcher.Run();
                Print(app.RootVisual);
            }
            app.OnExit();
        }

        private static void Do(FrameworkElement page, string command)
        {
            string[] words = command.Split(' ', 3);
            object named = page.FindName(words[1]) ?? throw Missing(words[1]);
            if (words[0] == "click")
            {
                ((Button)named).OnClick();
                return;
            }
            RadTreeViewItem node = All(((RadTreeView)named).Containers).FirstOrDefault(c => Text(c) == words[2]) ?? throw Missing(words[2]);
            if (words[0] == "select")
            {
                node.IsSelected = true;
            }
            else if (words[0] == "check")
            {
                // A click on the node's check box.
                node.IsChecked = node.IsChecked != true;
            }
            else
            {
                throw new ArgumentException("Unknown command \"" + command + "\"");
            }
        }

        private static Exception Missing(string name) => new ArgumentException("Nothing on the page is named \"" + name + "\"");

        private static IEnumerable<RadTreeViewItem> All(List<RadTreeViewItem> containers) => containers.SelectMany(c => All(c.Containers).Prepend(c));

        private static string Text(RadTreeViewItem container) => ((TextBlock)container.Header).Text;

        private static void Print(FrameworkElement element)
        {
            switch (element)
            {
                case UserControl control:
                    Print(control.Content);
                    break;
                case Panel panel:
                    panel.Children.ForEach(Print);
                    break;
                case RadTreeView tree:
                    Console.WriteLine(tree.Name);
                    Print(tree.Containers, "");
                    break;
                case Button button:
                    Console.WriteLine("(" + button.Name + ") " + button.Content);
                    break;
            }
        }

        private static void Print(List<RadTreeViewItem> containers, string indent)
        {
            foreach (RadTreeViewItem container in containers)
            {
                Console.WriteLine(indent + "[" + " x-"[(int)container.CheckState] + "] " + Text(container));
                Print(container.Containers, indent + "  ");
            }
        }
    }
}

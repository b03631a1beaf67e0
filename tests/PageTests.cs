/*
 * Drives the whole program through Host.Main with scripted standard input, then checks the two
 * printed trees, the view models behind them, the scripts sent to the page and the converter. Each
 * Run starts a new App, so Application.Current and the models that Model reads belong to the
 * latest run. The output and error writers keep growing across runs within one test, so Run reads
 * only the last print.
 */
namespace TriStateModeInDeep.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using Xunit;

    public class PageTests
    {
        // Each tree at the start: x, . or - a node; a space before each root and each child of one.
        private const string Start = "x xxxx xxxx xxxx - xxxx .... .... - -x.. .... ....";
        private readonly StringWriter output = new();
        private readonly StringWriter errors = new();

        // Starts the program with these commands on standard input; returns the trees as last printed.
        private string[] Run(params string[] commands)
        {
            Console.SetIn(new StringReader(string.Join("\n", commands)));
            Console.SetOut(this.output);
            Console.SetError(this.errors);
            Host.Main();
            string page = this.output.ToString();
            // Cuts the page at the last "treeView" heading and splits it into the two trees. Each
            // line with a check box becomes one character: x for [x], . for [ ] and - for [-]. The
            // character is led by a space unless the line is indented four spaces. Trim drops the
            // space before the first root.
            return page.Substring(page.LastIndexOf("treeView\n")).Split("treeView2").Select(tree => string.Concat(tree.Split('\n').Where(line => line.Contains("] "))
                .Select(line => (line.StartsWith("    ") ? "" : " ") + "x.-"["x -".IndexOf(line.Trim()[1])])).Trim()).ToArray();
        }

        /// <summary>
        /// Searches roots, their items and those items' items in the model bound to the named tree;
        /// Single throws if the name matches none or more than one.
        /// </summary>
        private static bool? Model(string tree, string name)
        {
            var model = (SampleViewModel)((FrameworkElement)Application.Current.RootVisual.FindName(tree)).DataContext;
            return model.SelectMany(root => root.Items.SelectMany(data => data.Items.Prepend(data)).Prepend(root)).Single(node => node.Name == name).IsChecked;
        }

        [Fact]
        public void StartShowsBothTreesAndWritesTheirStateBack()
        {
            Assert.Equal(new[] { Start, Start }, this.Run());
            Assert.StartsWith("treeView\n[x] Data 1\n  [x] Data 1.1\n    [x] Item 1.1.1\n", this.output.ToString());
            Assert.Contains("\n(CheckButton) Toggle check state\ntreeView2\n[x] Data 1\n", this.output.ToString());
            Assert.EndsWith("\n(CheckButton2) Toggle check state\n", this.output.ToString());
            Assert.Equal(new bool?[] { null, null, true, true, false }, new[] { "Data 2", "Data 3.1", "Item 1.3.3", "Item 2.1.2", "Item 2.2.1" }.Select(n => Model("treeView", n)));
        }

        [Fact]
        public void FirstButtonTogglesDataTwoTwoInTheFirstTreeOnlyAndLeavesItPartlyChecked()
        {
            // One click checks all of Data 2.2 and a second clears it again. Once only Item 2.2.1
            // is checked, the click leaves Data 2.2 partly checked in both the tree and the model.
            Assert.Equal(new[] { "x xxxx xxxx xxxx - xxxx xxxx .... - -x.. .... ....", Start }, this.Run("click CheckButton"));

            Assert.Equal(new[] { Start, Start }, this.Run("click CheckButton", "click CheckButton"));

            Assert.Equal("x xxxx xxxx xxxx - xxxx -x.. .... - -x.. .... ....", this.Run("check treeView Item 2.2.1", "click CheckButton")[0]);
            Assert.Null(Model("treeView", "Data 2.2"));
        }

        [Fact]
        public void SecondButtonTogglesDataTwoTwoInTheSecondTreeOnly()
        {
            Assert.Equal(new[] { Start, "x xxxx xxxx xxxx - xxxx xxxx .... - -x.. .... ...." }, this.Run("click CheckButton2"));
        }

        [Fact]
        public void SelectingInTheFirstTreeChecksAndLogsTheNode()
        {
            Assert.Equal(new[] { "x xxxx xxxx xxxx - xxxx .... .... - -x.. -x.. ....", Start }, this.Run("select treeView Item 3.2.1", "select treeView2 Item 3.3.3"));
            Assert.Equal(new[] { "Item 3.2.1 : IsChecked True : Container IsChecked True : Container CheckState On" }, this.output.ToString().Split('\n').Where(line => line.Contains(" : ")));
        }

        [Fact]
        public void CheckBoxClickSetsTheBranchAndItsParents()
        {
            // Data 1.3 was checked, so the click clears its branch and Data 1 turns partly
            // checked. Data 3 was partly checked, and since the click sets IsChecked to "not
            // true", it checks the whole branch.
            Assert.Equal(new[] { "- xxxx xxxx .... - xxxx .... .... - -x.. .... ....", "x xxxx xxxx xxxx - xxxx .... .... x xxxx xxxx xxxx" }, this.Run("check treeView Data 1.3", "check treeView2 Data 3"));
            Assert.Equal(new bool?[] { null, false, true }, new[] { Model("treeView", "Data 1"), Model("treeView", "Item 1.3.1"), Model("treeView2", "Item 3.3.3") });
        }

        [Fact]
        public void ParentFollowsWhenAllOrNoneOfItsChildrenAreChecked()
        {
            Assert.Equal(new[] { "x xxxx xxxx xxxx - xxxx .... .... - xxxx .... ....", "x xxxx xxxx xxxx - xxxx .... .... . .... .... ...." }, this.Run("check treeView Item 3.1.2", "check treeView Item 3.1.3", "check treeView2 Item 3.1.1"));
            Assert.Equal(new bool?[] { true, false }, new[] { Model("treeView", "Data 3.1"), Model("treeView2", "Data 3") });
        }

        [Fact]
        public void ErrorsOnTheDispatcherAreReportedToThePageAndTheProgramGoesOn()
        {
            // The command splits into three words, so the node name 'No "such" node' is not found.
            // The script on standard error shows its quotes as single quotes, and the click after
            // it still runs.
            Assert.Equal("x xxxx xxxx xxxx - xxxx xxxx .... - -x.. .... ....", this.Run("select treeView No \"such\" node", "click CheckButton")[0]);
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application Nothing on the page is named 'No 'such' node'", this.errors.ToString());
        }

        [Fact]
        public void ConverterMapsBothWays()
        {
            var converter = new BooleanToToggleStateConverter();
            object[] states = { ToggleState.On, ToggleState.Off, ToggleState.Indeterminate, ToggleState.Indeterminate };

            // The string "yes" gives Indeterminate, and ConvertBack gives null for Indeterminate
            // and for the string "On".
            Assert.Equal(states, new object[] { true, false, null, "yes" }.Select(v => converter.Convert(v, null, null, null)));
            Assert.Equal(new object[] { true, false, null, null }, states.SkipLast(1).Append("On").Select(v => converter.ConvertBack(v, null, null, null)));
        }
    }
}

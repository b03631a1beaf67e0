/*
 * Hosts two tree views, each bound to its own SampleViewModel instance, so checking in one tree
 * leaves the other tree's objects unchanged. The two buttons flip one fixed node in their own
 * model. A selection handler checks the selected container and writes item and container states to
 * the debug output.
 */
namespace TriStateModeInDeep
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Separate instances give each tree its own copy of the same sample data.
        /// </summary>
        private SampleViewModel sampleVM;
        private SampleViewModel sampleVM2;

        public MainPage()
        {
            InitializeComponent();
            this.sampleVM = new SampleViewModel();
            this.sampleVM2 = new SampleViewModel();
            this.treeView.DataContext = this.sampleVM;
            this.treeView2.DataContext = this.sampleVM2;
        }

        private void CheckButton_Click(object sender, RoutedEventArgs e)
        {
            // Index [1].Items[1] is the second child of the second root, "Data 2.2". The view
            // model always builds three roots with three children each, so this index exists.
            SampleBusinessObject selected = this.sampleVM[1].Items[1];
            // Flips true to false and false to true. A null value is assigned null again, and
            // since the setter ignores unchanged values, nothing is raised.
            if (selected.IsChecked == true)
            {
                selected.IsChecked = false;
            }
            else if (selected.IsChecked == false)
            {
                selected.IsChecked = true;
            }
            else
            {
                selected.IsChecked = null;
            }
        }

        private void CheckButton2_Click(object sender, RoutedEventArgs e)
        {
            // Same as CheckButton_Click, but acts on "Data 2.2" in the second tree's model.
            SampleBusinessObject selected = this.sampleVM2[1].Items[1];
            if (selected.IsChecked == true)
            {
                selected.IsChecked = false;
            }
            else if (selected.IsChecked == false)
            {
                selected.IsChecked = true;
            }
            else
            {
                selected.IsChecked = null;
            }
        }

        private void treeView_Selected(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem selected = e.OriginalSource as RadTreeViewItem;
            // Checks the container, not the bound object. The log below prints both, so any
            // difference between them shows up.
            selected.IsChecked = true;
            var item = selected.Item as SampleBusinessObject;
            System.Diagnostics.Debug.WriteLine(item.Name
                + " : IsChecked " + item.IsChecked
                + " : Container IsChecked " + selected.IsChecked
                + " : Container CheckState " + selected.CheckState);
        }
    }
}

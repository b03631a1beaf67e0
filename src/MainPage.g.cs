// What the markup compiler generates from MainPage.xaml.
namespace TriStateModeInDeep
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal RadTreeView treeView;
        internal Button CheckButton;
        internal RadTreeView treeView2;
        internal Button CheckButton2;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TriStateModeInDeep;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.treeView = (RadTreeView)this.FindName("treeView");
            this.CheckButton = (Button)this.FindName("CheckButton");
            this.treeView2 = (RadTreeView)this.FindName("treeView2");
            this.CheckButton2 = (Button)this.FindName("CheckButton2");
        }
    }
}

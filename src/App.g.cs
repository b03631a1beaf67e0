// What the markup compiler generates from App.xaml.
namespace TriStateModeInDeep
{
    using System;
    using System.Windows;

    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TriStateModeInDeep;component/App.xaml", UriKind.Relative));
        }
    }
}

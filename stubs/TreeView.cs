// Stand-in for the tree-view control library that MainPage uses: a container for each node of
// ItemsSource, built with the hierarchical template, and check boxes in tri-state mode only.
namespace Telerik.Windows
{
    using System.Windows;

    public class RadRoutedEventArgs : RoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Data;

    public class RadTreeView : FrameworkElement
    {
        private IEnumerable itemsSource;

        public event EventHandler<RadRoutedEventArgs> Selected;

        public IEnumerable ItemsSource
        {
            get => this.itemsSource;
            set
            {
                this.itemsSource = value;
                this.Containers = RadTreeViewItem.Generate(this, null, value);
            }
        }

        public HierarchicalDataTemplate ItemTemplate { get; set; }

        public bool IsOptionElementsEnabled { get; set; }

        /// <summary>
        /// Both flags are only stored: check boxes and tri-state propagation work here whatever
        /// they hold, whereas the library shows check boxes only with IsOptionElementsEnabled and
        /// links parents to children only with IsTriStateMode.
        /// </summary>
        public bool IsTriStateMode { get; set; }

        internal List<RadTreeViewItem> Containers { get; private set; }

        internal void OnSelected(RadTreeViewItem container) => this.Selected?.Invoke(this, new RadRoutedEventArgs { OriginalSource = container });
    }

    public class RadTreeViewItem : FrameworkElement
    {
        private readonly RadTreeView treeView;
        private readonly RadTreeViewItem parent;
        private ToggleState checkState;
        private bool isSelected;

        private RadTreeViewItem(RadTreeView treeView, RadTreeViewItem parent, object item)
        {
            this.treeView = treeView;
            this.parent = parent;
            this.Item = item;
            this.Header = treeView.ItemTemplate.LoadContent();
            this.Header.DataContext = item;
            foreach (ContainerBinding binding in ContainerBinding.GetContainerBindings(treeView.ItemTemplate))
            {
                this.SetBinding(binding.PropertyName, binding.Binding);
            }
            this.DataContext = item;
            if (parent?.checkState == ToggleState.On)
            {
                this.Store(ToggleState.On);
            }
            // Containers is set once the children are built; till then they leave this one alone.
            this.Containers = Generate(treeView, this, (IEnumerable)treeView.ItemTemplate.ItemsSource.Read(item));
            if (this.Containers.Count > 0)
            {
                this.Store(this.FromChildren());
            }
        }

        public object Item { get; }

        public FrameworkElement Header { get; }

        // On or Off goes down the branch; then each parent follows its children.
        public ToggleState CheckState
        {
            get => this.checkState;
            set
            {
                this.SetDown(value);
                for (RadTreeViewItem up = this.parent; up?.Containers != null; up = up.parent)
                {
                    up.Store(up.FromChildren());
                }
            }
        }

        public bool? IsChecked
        {
            get => this.checkState == ToggleState.Indeterminate ? null : this.checkState == ToggleState.On;
            set => this.CheckState = value == null ? ToggleState.Indeterminate : value == true ? ToggleState.On : ToggleState.Off;
        }

        public bool IsSelected
        {
            get => this.isSelected;
            // Selecting here leaves any other selected node selected, unlike the library's default
            // single selection.
            set
            {
                this.isSelected = value;
                if (value)
                {
                    this.treeView.OnSelected(this);
                }
            }
        }

        internal List<RadTreeViewItem> Containers { get; private set; }

        internal static List<RadTreeViewItem> Generate(RadTreeView treeView, RadTreeViewItem parent, IEnumerable items) =>
            items.Cast<object>().Select(item => new RadTreeViewItem(treeView, parent, item)).ToList();

        private ToggleState FromChildren() =>
            this.Containers.Select(c => c.checkState).Distinct().Count() == 1 ? this.Containers[0].checkState : ToggleState.Indeterminate;

        private void SetDown(ToggleState value)
        {
            this.Store(value);
            if (value != ToggleState.Indeterminate)
            {
                this.Containers?.ForEach(child => child.SetDown(value));
            }
        }

        private void Store(ToggleState value)
        {
            if (this.checkState != value)
            {
                this.checkState = value;
                this.OnPropertyChanged("CheckState");
            }
        }
    }

    public class HierarchicalDataTemplate : DataTemplate
    {
        // Binds the children of each node; the same template serves them too.
        public Binding ItemsSource { get; set; }
    }

    public class ContainerBinding
    {
        public string PropertyName { get; set; }

        public Binding Binding { get; set; }

        public static ContainerBindingCollection GetContainerBindings(DependencyObject target) => (ContainerBindingCollection)target.GetValue("ContainerBinding.ContainerBindings");
    }

    public class ContainerBindingCollection : List<ContainerBinding>
    {
    }
}

namespace TriStateModeInDeep
{
    using System.ComponentModel;
    using System.Windows.Automation;

    /// <summary>
    /// A tree node with a name, a three-state check value and a child collection. It raises
    /// PropertyChanged only for IsChecked, and only when that value really changes.
    /// </summary>
    public class SampleBusinessObject : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Nodes start unchecked (false), not indeterminate.
        /// </summary>
        private bool? isChecked = false;
        #endregion

        public SampleBusinessObject(string name)
        {
            this.Name = name;
            // The child collection is created here, so new nodes can have children added at once.
            this.Items = new System.Collections.ObjectModel.ObservableCollection<SampleBusinessObject>();
        }

        #region Public Properties

        public string Name { get; set; }

        public bool? IsChecked
        {
            get 
            {
                return this.isChecked;
            }
            set
            {
                // Skipping equal values means assigning the current value sends no notification.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SampleBusinessObject> Items { get; set; }

        #endregion

        #region INotifyPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is tested before the call, so raising with no subscribers does nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}

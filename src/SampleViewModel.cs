/*
 * Builds a fixed three-level sample tree as an observable collection of root nodes, for binding to
 * a tree view. There are three roots, each with three children, and each child has three leaf
 * items, for 39 nodes in all. Exactly one node is checked in each branch, and at a different depth
 * each time. In "Data 1" it is the root, in "Data 2" the first child, and in "Data 3" the first
 * leaf. Every other node keeps the default of false.
 */
namespace TriStateModeInDeep
{
    using System.Windows.Automation;

    public class SampleViewModel : System.Collections.ObjectModel.ObservableCollection<SampleBusinessObject>
    {
        public SampleViewModel()
        {
            // Root checked: "Data 1" is true while its descendants are false.
            SampleBusinessObject temp = new SampleBusinessObject("Data 1")
            {
                IsChecked = true
            };
            temp.Items.Add(new SampleBusinessObject("Data 1.1"));
            // Items[0] refers to the child added on the line above. Children are reached by
            // insertion index, so the Add calls must stay in this order.
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 1.1.1"));
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 1.1.2"));
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 1.1.3"));
            temp.Items.Add(new SampleBusinessObject("Data 1.2"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 1.2.1"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 1.2.2"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 1.2.3"));
            temp.Items.Add(new SampleBusinessObject("Data 1.3"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 1.3.1"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 1.3.2"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 1.3.3"));
            // The root is added only after its subtree is filled. The variable is then reused for
            // the next root.
            this.Add(temp);

            temp = new SampleBusinessObject("Data 2");
            // Middle level checked: "Data 2" stays false while its first child is true.
            temp.Items.Add(new SampleBusinessObject("Data 2.1"){IsChecked = true});
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 2.1.1"));
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 2.1.2"));
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 2.1.3"));
            temp.Items.Add(new SampleBusinessObject("Data 2.2"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 2.2.1"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 2.2.2"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 2.2.3"));
            temp.Items.Add(new SampleBusinessObject("Data 2.3"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 2.3.1"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 2.3.2"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 2.3.3"));
            this.Add(temp);

            temp = new SampleBusinessObject("Data 3");
            temp.Items.Add(new SampleBusinessObject("Data 3.1"));
            // Leaf level checked: only "Item 3.1.1" is true, and its parent and the root stay
            // false.
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 3.1.1"){IsChecked = true});
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 3.1.2"));
            temp.Items[0].Items.Add(new SampleBusinessObject("Item 3.1.3"));
            temp.Items.Add(new SampleBusinessObject("Data 3.2"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 3.2.1"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 3.2.2"));
            temp.Items[1].Items.Add(new SampleBusinessObject("Item 3.2.3"));
            temp.Items.Add(new SampleBusinessObject("Data 3.3"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 3.3.1"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 3.3.2"));
            temp.Items[2].Items.Add(new SampleBusinessObject("Item 3.3.3"));
            // After this the collection holds three roots, so index [1] used by MainPage is "Data
            // 2".
            this.Add(temp);
        }
    }
}

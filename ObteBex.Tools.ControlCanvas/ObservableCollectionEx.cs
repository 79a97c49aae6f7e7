using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ObteBex.Tools.ControlCanvas
{
    /// <summary>
    /// Exposes a “drop-in” replacement for ObservableCollection that 
    /// raises PropertyChange notifications when the contained elements 
    /// raise PropertyChange events.
    /// </summary> 
    public class ObservableCollectionEx<T> : System.Collections.ObjectModel.ObservableCollection<T> where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Handles the ItemChanged event of the contained elements
        /// </summary> 
        /// <param name="sender">The sender.</param> 
        /// <param name="e">The event args.</param> 
        private void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {           
            // The item's event args are forwarded unchanged, so listeners on the collection see
            // the item's property name rather than a collection property such as Count; the sender
            // they receive is the collection, not the item.
            OnPropertyChanged(e);
        }

        /// <summary> 
        /// Raises the CollectionChanged event and keeps track of (un)subscribing to the ItemChanged event.
        /// </summary> 
        /// <param name="e">The event args.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Old items are detached before new ones are attached, so a Replace that puts back the
            // same instance ends with exactly one subscription.
            Unsubscribe(e.OldItems);
            Subscribe(e.NewItems);

            // Subscriptions are updated before listeners run, so a handler that reads an added
            // item already receives its changes.
            base.OnCollectionChanged(e);
        }

        /// <summary> 
        ///  Subscribes all elements in the list to the ItemChanged event.
        /// </summary>
        /// <param name="iList">The list with elements that should subscribe.</param>
        private void Subscribe(IList iList)
        {
            if (iList != null)
            {

                // Each element is cast to T; a null element in the list would throw when its
                // PropertyChanged is touched.
                foreach (T element in iList)
                {
                    element.PropertyChanged += new PropertyChangedEventHandler(ContainedElementChanged);
                }
            }

        }

        /// <summary> 
        ///  Unsubscribes all elements in the list from the ItemChanged event.
        /// </summary>
        /// <param name="iList">The list with elements that should unsubscribe.</param>
        private void Unsubscribe(IList iList)
        {
            if(iList != null)
                foreach (T element in iList)
                {
                    // Removing a fresh delegate works because delegate equality compares target
                    // and method, not the instance.
                    element.PropertyChanged -= new PropertyChangedEventHandler(ContainedElementChanged);
                }
        }

        /// <summary>
        /// Clears all items.
        /// </summary>
        protected override void ClearItems()
        {
            // Reset notifications carry no OldItems, so handlers must be detached here before the
            // base class empties the list, or cleared items would keep raising changes on the
            // collection.
            foreach (T element in this)
            {
                element.PropertyChanged -= new PropertyChangedEventHandler(ContainedElementChanged);
            }
            base.ClearItems();
        }
    }
}

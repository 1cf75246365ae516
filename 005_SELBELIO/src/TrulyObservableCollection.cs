/*
 * A collection that also reports changes made inside its items. Each item's PropertyChanged is
 * subscribed when the item is added, and detached when it is removed, replaced or cleared. Any
 * item property change raises ItemChanged with that item, followed by a Reset CollectionChanged so
 * that bound views refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace SELBELIO
{
    public class TrulyObservableCollectionEventArgs : EventArgs
    {
        public object ChangedItem { get; private set; }

        public TrulyObservableCollectionEventArgs(object changedObject)
        {
            ChangedItem = changedObject;
        }
    }

    public class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public event EventHandler<TrulyObservableCollectionEventArgs> ItemChanged;

        public TrulyObservableCollection()
            : base()
        {
            // Only the parameterless constructor exists, so every item arrives through the
            // collection's own change events and gets subscribed.
            CollectionChanged += TrulyObservableCollectionCollectionChanged;
        }

        void TrulyObservableCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // A Replace carries both lists, so the new item is attached and the old one detached.
            // The Reset raised in ItemPropertyChanged carries neither list and passes through here
            // unchanged.
            if (args.NewItems != null)
            {
                foreach (var item in args.NewItems)
                {
                    (item as INotifyPropertyChanged).PropertyChanged += ItemPropertyChanged;
                }
            }
            if (args.OldItems != null)
            {
                foreach (var item in args.OldItems)
                {
                    (item as INotifyPropertyChanged).PropertyChanged -= ItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Clear raises a Reset that carries no old items, so the items are detached here, before
        /// they leave.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in Items)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }
            base.ClearItems();
        }

        void ItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var resetEvent = new
            NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);

            // ItemChanged fires before the Reset, so its handlers see the changed item before
            // views rebuild.
            RaiseItemChanged(new TrulyObservableCollectionEventArgs(sender));

            OnCollectionChanged(resetEvent);
        }

        private void RaiseItemChanged(TrulyObservableCollectionEventArgs args)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot make the call fail.
            var handler = ItemChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}

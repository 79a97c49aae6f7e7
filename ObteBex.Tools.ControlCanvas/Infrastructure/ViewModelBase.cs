using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace ObteBex.Tools.ControlCanvas.Infrastructure
{
    /// <summary>
    /// Implementation of <see cref="INotifyPropertyChanged"/> to simplify models.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One args instance per property name is reused for every raise, so repeated notifications
        /// allocate nothing after the first.
        /// </summary>
        private readonly Dictionary<string, PropertyChangedEventArgs> eventArgsCache;

        /// <summary>
        /// Initializes a new instance of ViewModelBase.
        /// </summary>
        protected ViewModelBase()
        {
            eventArgsCache = new Dictionary<string, PropertyChangedEventArgs>();
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
 
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs args;
            // A null propertyName throws here, since Dictionary keys cannot be null; pass an args
            // instance directly to signal all properties.
            if (!eventArgsCache.TryGetValue(propertyName, out args))
            {
                args = new PropertyChangedEventArgs(propertyName);
                eventArgsCache.Add(propertyName, args);
            }

            RaisePropertyChanged(args);
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="args">The PropertyChangedEventArgs</param>
  
        protected void RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}

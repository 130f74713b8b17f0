/*
 * Gives view models property change notification, and through the generic subclass one shared,
 * lazily created instance per view model type.
 */
using LogonWindows.Desktop.SO;
using LogonWindows.Desktop.Util;
using MvvmFoundation.Wpf;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LogonWindows.Desktop.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name when a property setter calls this without arguments;
        /// with no subscribers, nothing is raised.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class ViewModelBase<T> : ViewModelBase where T : class, new()
    {
        private static T _instancia;
        public static T Instancia
        {
            get
            {
                // Locking on typeof(T) lets concurrent first reads create a single instance; each
                // closed generic type keeps its own _instancia.
                lock (typeof(T))
                {
                    if (_instancia == null)
                    {
                        _instancia = new T();
                    }

                    return _instancia;
                }
            }
        }
    }
}

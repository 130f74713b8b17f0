// Stand-in for the MVVM Foundation library's Messenger: string messages delivered to the callbacks
// registered under the same name, with or without a parameter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmFoundation.Wpf
{
    public class Messenger
    {
        private readonly Dictionary<string, List<Delegate>> _callbacks = new Dictionary<string, List<Delegate>>();

        public void Register(string message, Action callback)
        {
            Adicionar(message, callback);
        }

        public void Register<T>(string message, Action<T> callback)
        {
            Adicionar(message, callback);
        }

        /// <summary>Reaches only the callbacks registered without a parameter.</summary>
        public void NotifyColleagues(string message)
        {
            Notificar(message);
        }

        /// <summary>Reaches only the callbacks registered with a parameter.</summary>
        public void NotifyColleagues(string message, object parameter)
        {
            Notificar(message, parameter);
        }

        private void Adicionar(string message, Delegate callback)
        {
            lock (_callbacks)
            {
                if (!_callbacks.ContainsKey(message))
                    _callbacks[message] = new List<Delegate>();

                _callbacks[message].Add(callback);
            }
        }

        private void Notificar(string message, params object[] argumentos)
        {
            List<Delegate> callbacks;
            lock (_callbacks)
            {
                if (!_callbacks.TryGetValue(message, out callbacks))
                    return;

                callbacks = callbacks.Where(c => c.Method.GetParameters().Length == argumentos.Length).ToList();
            }

            foreach (var callback in callbacks)
                callback.DynamicInvoke(argumentos);
        }
    }
}

using System;
using System.Collections.Generic;

namespace FolderVisualizer.BehaviorPatterns
{
    /// <summary>
    /// Passes messages between the view models. Callbacks run at once, on the thread that sends the
    /// message, in the order they were registered.
    /// </summary>
    public sealed class Mediator
    {
        private readonly Dictionary<MediatorMessages, List<Action<object>>> _callbacks = new Dictionary<MediatorMessages, List<Action<object>>>();

        public static Mediator Instance { get; } = new Mediator();

        public void Register(MediatorMessages message, Action<object> callback)
        {
            lock (_callbacks)
            {
                List<Action<object>> callbacks;
                if (!_callbacks.TryGetValue(message, out callbacks))
                    _callbacks[message] = callbacks = new List<Action<object>>();
                callbacks.Add(callback);
            }
        }

        public void NotifyColleagues(MediatorMessages message, object args)
        {
            Action<object>[] callbacks;
            lock (_callbacks)
            {
                List<Action<object>> registered;
                if (!_callbacks.TryGetValue(message, out registered))
                    return;
                callbacks = registered.ToArray();
            }
            foreach (var callback in callbacks)
                callback(args);
        }
    }
}

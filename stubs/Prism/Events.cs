// Stand-in for Prism.Core's Prism.Events (the package is not served here): an event aggregator that hands
// each published payload to every subscriber of that event.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            if (!_events.TryGetValue(typeof(TEventType), out var existing))
            {
                existing = new TEventType();
                _events[typeof(TEventType)] = existing;
            }
            return (TEventType)existing;
        }
    }

    public abstract class EventBase
    {
    }

    public class PubSubEvent : EventBase
    {
        private readonly List<Action> _subscribers = new List<Action>();

        /// <summary>
        /// Subscribe keeps a strong reference to each action and returns nothing, here and in the
        /// generic event below; Prism's Subscribe holds a weak reference by default and returns a
        /// SubscriptionToken.
        /// </summary>
        public void Subscribe(Action action) => _subscribers.Add(action);

        public void Publish()
        {
            foreach (var subscriber in _subscribers.ToArray())
            {
                subscriber();
            }
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action) => _subscribers.Add(action);

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in _subscribers.ToArray())
            {
                subscriber(payload);
            }
        }
    }
}

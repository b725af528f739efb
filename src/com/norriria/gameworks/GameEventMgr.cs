using System;
using System.Collections.Generic;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Layered event bus: handlers are subscribed per event and layer; Send calls those of the same
    /// event and layer, in subscription order, with the event as key.
    /// </summary>
    public class GameEventMgr
    {
        public delegate void EventHandler(int key, params Object[] paramList);

        private Dictionary<TEventLayer.LayerEnum, Dictionary<int, List<EventHandler>>> mLayers = new Dictionary<TEventLayer.LayerEnum, Dictionary<int, List<EventHandler>>>();

        public void Subscribe(TGlobalEvents evt, EventHandler handler, TEventLayer.LayerEnum layer)
        {
            Dictionary<int, List<EventHandler>> events;
            if (!mLayers.TryGetValue(layer, out events))
            {
                events = new Dictionary<int, List<EventHandler>>();
                mLayers.Add(layer, events);
            }
            List<EventHandler> handlers;
            if (!events.TryGetValue((int)evt, out handlers))
            {
                handlers = new List<EventHandler>();
                events.Add((int)evt, handlers);
            }
            handlers.Add(handler);
        }

        public void Unsubscribe(TGlobalEvents evt, EventHandler handler, TEventLayer.LayerEnum layer)
        {
            Dictionary<int, List<EventHandler>> events;
            List<EventHandler> handlers;
            if (mLayers.TryGetValue(layer, out events) && events.TryGetValue((int)evt, out handlers))
            {
                handlers.Remove(handler);
            }
        }

        public void Send<T>(T evt, TEventLayer.LayerEnum layer, params Object[] paramList) where T : struct, IConvertible
        {
            int key = evt.ToInt32(null);
            Dictionary<int, List<EventHandler>> events;
            List<EventHandler> handlers;
            if (mLayers.TryGetValue(layer, out events) && events.TryGetValue(key, out handlers))
            {
                // A copy, so a handler may subscribe or unsubscribe while the event is sent.
                foreach (EventHandler handler in handlers.ToArray())
                {
                    handler(key, paramList);
                }
            }
        }
    }
}

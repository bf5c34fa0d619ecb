/*
 * Keeps one multicast delegate per channel name and invokes it with a new Message on Send; a
 * channel nobody subscribed to ignores sends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Sends messages to whoever subscribed to their channel.
public class Messenger : MonoBehaviour
{
    public static Messenger instance;

    Dictionary<string, Action<Message>> _channels = new Dictionary<string, Action<Message>>();

    void Awake()
    {
        instance = this;
    }

    public void Subscribe(string channel, Action<Message> callback)
    {
        _channels.TryGetValue(channel, out var callbacks);
        // A missing channel gives null, and null plus a callback is just that callback;
        // subscribing twice makes it run twice per send.
        _channels[channel] = callbacks + callback;
    }

    public void Unsubscribe(string channel, Action<Message> callback)
    {
        if (_channels.ContainsKey(channel))
        {
            _channels[channel] -= callback;
        }
    }

    public void Send(string channel, string message)
    {
        if (_channels.TryGetValue(channel, out var callbacks) && callbacks != null)
        {
            callbacks(new Message { message = message });
        }
    }
}

// Stand-in for the socket.io Unity plug-in's connection component: it connects with the
// SocketIOClient package, queues what arrives and calls the handlers from Update, on the main loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

public class SocketIOMessage
{
	public string eventName;
	/// <summary>The event's arguments as JSON.</summary>
	public string args;
}

public class SocketIOConnection : MonoBehaviour
{
	private SocketIOClient.SocketIO _client;
	private ConcurrentQueue<SocketIOMessage> _received = new ConcurrentQueue<SocketIOMessage>();
	private Dictionary<string, List<Action<SocketIOConnection, SocketIOMessage>>> _handlers = new Dictionary<string, List<Action<SocketIOConnection, SocketIOMessage>>>();

	public string url;

	public bool Ready { get { return _client != null && _client.Connected; } }

	public void On(string eventName, Action<SocketIOConnection, SocketIOMessage> handler)
	{
		if (!_handlers.ContainsKey(eventName)) { _handlers[eventName] = new List<Action<SocketIOConnection, SocketIOMessage>>(); }
		_handlers[eventName].Add(handler);
	}

	public void Emit(string eventName, string data)
	{
		_client.EmitAsync(eventName, data);
	}

	private void Start()
	{
		_client = new SocketIOClient.SocketIO(url);
		_client.OnAny((eventName, response) => _received.Enqueue(new SocketIOMessage { eventName = eventName, args = response.ToString() }));
		_client.ConnectAsync();
	}

	private void Update()
	{
		SocketIOMessage message;
		while (_received.TryDequeue(out message))
		{
			if (!_handlers.ContainsKey(message.eventName)) { continue; }
			foreach (Action<SocketIOConnection, SocketIOMessage> handler in _handlers[message.eventName]) { handler(this, message); }
		}
	}
}

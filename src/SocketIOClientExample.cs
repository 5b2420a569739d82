/*
 * Registers a logging handler for "news" events, waits one frame at a time until the connection is
 * Ready, then emits one event.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SocketIOConnection))]
public class SocketIOClientExample : MonoBehaviour
{
	IEnumerator Start () {

		var io = GetComponent<SocketIOConnection>();
		io.On("news", HandleNewsEvent);

		while(!io.Ready) { yield return null; }

		io.Emit("my other event", "boo!");
	}
	
	void HandleNewsEvent(SocketIOConnection socket, SocketIOMessage msg) {
		Debug.Log("Received Event: "+ msg.eventName + "(" + msg.args + ")");
	}
}

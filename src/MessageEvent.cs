using UnityEngine;

/// <summary>
/// Event carrying a raw network message string under the MESSAGE_EVENT type.
/// </summary>
public class MessageEvent : TheEvent {

	public const string MESSAGE_EVENT = "MESSAGE_EVENT";
	
	public string message;
	
	public MessageEvent (string message) : base (MESSAGE_EVENT) {
		this.message = message;
	}
}

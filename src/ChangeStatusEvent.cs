/*
 * Event that carries an integer connection status under the CHANGE_STATUS_EVENT type string.
 */
using UnityEngine;

public class ChangeStatusEvent : TheEvent
{
	public const string CHANGE_STATUS_EVENT = "CHANGE_STATUS_EVENT";
	public int status;
	
	public ChangeStatusEvent (int status) : base (CHANGE_STATUS_EVENT)
	{
		this.status = status;
	}
}

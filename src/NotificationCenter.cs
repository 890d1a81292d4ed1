/*
 * Provides name-based broadcast messaging between GameObjects through one lazily created shared
 * instance. A Hashtable maps each notification name to an ArrayList of observer GameObjects. The
 * static methods forward to that instance. SendMessage wraps the sender, name and data in a
 * Message. It then calls Unity's GameObject.SendMessage on each observer, using the notification
 * name as the method to invoke. Observers destroyed since registration are pruned during delivery.
 * Clear with an empty name wipes every registration. Clear with a specific name, or RemoveObserver
 * with only a name, drops that one entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	private static NotificationCenter instance ;
	
	public static NotificationCenter Instance {
			get {
					if (instance == null) {
							instance = new NotificationCenter ();
					}
					return instance;
			}
	} 
	
	/// <summary>
	/// The first constructed object becomes the shared instance when none exists. Any later object
	/// built with new keeps its own separate table and is not the one the static methods use.
	/// </summary>
	public NotificationCenter()
	{
		if (instance == null) {
			instance = this;	
		}
		
	}
	
	private readonly Hashtable messages = new Hashtable();
	
	public static void AddObserver( GameObject observer, string name) {
		Instance._AddObserver(observer , name);
	}
	
	// Registers an observer for the named notification,
	// when that notification is sent out, the observer will be notified.
	private void _AddObserver(GameObject observer, string name) {
		if ( name == null )
		{
			Debug.Log("Null name specified for notification in AddObserver." );
			return;
		}
		
		// The list for a name is created on first registration.
		if ( ! messages.Contains(name) )
			messages[name] = new ArrayList();
		
		ArrayList gameObjects = (ArrayList) messages[name];
		// Registering the same observer twice for a name has no extra effect, so it is notified
		// once.
		if ( ! gameObjects.Contains(observer) )
			gameObjects.Add( observer );
	}
	

	public static void RemoveObserver(string name) {
		Instance._Clear(name);
	}
	// Removes the observer from the list of observer for the named notification
	public static void RemoveObserver(GameObject observer, string name)
	{
		Instance._RemoveObserver(observer, name);
	}
	
	private void _RemoveObserver(GameObject observer, string name)
	{
		// An unknown name yields null, so removing from it does nothing.
		ArrayList gameObjects = (ArrayList) messages[name];
		if (gameObjects != null)
		{
			if (gameObjects.Contains(observer))
				gameObjects.Remove(observer);
			
			// An emptied list removes its key; the next AddObserver for that name creates a fresh
			// list.
			if (gameObjects.Count == 0)
				messages.Remove(name);
			
			Debug.Log("RemoveObserver");
		}
		
	}
	
	public static void Clear ()
	{
		// An empty name means clear every notification.
		Clear(string.Empty);
		
	}
	
	public static void Clear(string name)
	{
		Instance._Clear(name);
	}
	
	private void _Clear (string name)
	{
		if (string.Empty == name) 
		{
			// Each list is emptied before the table itself is cleared.
			foreach ( DictionaryEntry entry in messages ) {
				ArrayList gameObjects = entry.Value as ArrayList;
				if ( gameObjects == null ) {
					continue;
				}
				gameObjects.Clear();
			}
			messages.Clear();
			
		}else {
			ArrayList gameObjects = (ArrayList)messages[name];
			if (gameObjects != null) {
				gameObjects.Clear ();
				messages.Remove(name);
			}
				
		}
		Debug.Log ("ClearObserver");
	}
	
	private void _SendMessage(GameObject aSender, string aName)
	{
		_SendMessage(aSender, aName, null);
	}
	
	private void _SendMessage(GameObject aSender, string aName, object aData)
	{
		_SendMessage( new Message(aSender, aName, aData) );
	}
	
	private void _SendMessage(Message aMessage)
	{
		if ( aMessage.name == null )
		{
			Debug.Log("Null name sent to SendMessage." );
			return;
		}
		
		ArrayList gameObjects = (ArrayList) messages[ aMessage.name ];
		
		if (gameObjects == null)
			return;
		
		// Destroyed observers are collected and removed after the loop, because removing from an
		// ArrayList while enumerating it throws InvalidOperationException.
		ArrayList removeList = new ArrayList();
		foreach ( GameObject observer in gameObjects )
		{

			// Unity's bool conversion is false for destroyed GameObjects as well as null ones.
			if (!observer) {
				removeList.Add ( observer );
				continue;
			} 


			// The receiving method must match the notification name and gets the Message as its
			// argument. DontRequireReceiver lets objects without that method be skipped silently.
			observer.SendMessage( aMessage.name , aMessage, SendMessageOptions.DontRequireReceiver);
		}
		
		foreach ( GameObject observer in removeList )
		{
			gameObjects.Remove ( observer );
		}
	}
	
	public static void SendMessage(GameObject aSender, string aName)
	{
		SendMessage( aSender, aName, null);
	}
	
	public static void SendMessage(GameObject aSender, string aName, object aData)
	{
		SendMessage( new Message(aSender, aName, aData) );
	}
	
	public static void SendMessage(Message aMessage)
	{
		Instance._SendMessage(aMessage);
	}
}

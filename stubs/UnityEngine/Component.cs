// Stand-in for the Unity engine (UnityEngine): Component, a part attached to a GameObject. Its lookups and
// messages go to its GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Component : Object
{
	internal GameObject game_object_;
	internal bool awoken_;

	public GameObject gameObject { get { return game_object_; } }
	public Transform transform { get { return game_object_?.transform; } }
	/// <summary>
	/// With no GameObject, the name falls back to the Object's own name here; in Unity a Component
	/// always has a GameObject.
	/// </summary>
	public override string name { get { return game_object_ != null ? game_object_.name : base.name; } set { if (game_object_ != null) game_object_.name = value; else base.name = value; } }
	public string tag { get { return game_object_.tag; } set { game_object_.tag = value; } }
	/// <summary>
	/// Any string is compared as it is here, while Unity first checks that the tag is defined.
	/// </summary>
	public bool CompareTag(string t) { return game_object_.tag == t; }

	public T GetComponent<T>() { return game_object_.GetComponent<T>(); }
	public Component GetComponent(Type type) { return game_object_.GetComponent(type); }
	public Component GetComponent(string type) { return game_object_.GetComponent(type); }
	public T[] GetComponents<T>() { return game_object_.GetComponents<T>(); }
	public Component[] GetComponents(Type type) { return game_object_.GetComponents(type); }
	public T GetComponentInChildren<T>() { return game_object_.GetComponentInChildren<T>(false); }
	public T GetComponentInChildren<T>(bool includeInactive) { return game_object_.GetComponentInChildren<T>(includeInactive); }
	public Component GetComponentInChildren(Type type) { return game_object_.GetComponentInChildren(type, false); }
	public T[] GetComponentsInChildren<T>() { return game_object_.GetComponentsInChildren<T>(false); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return game_object_.GetComponentsInChildren<T>(includeInactive); }
	public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return game_object_.GetComponentsInChildren(type, includeInactive); }
	public T GetComponentInParent<T>() { return game_object_.GetComponentInParent<T>(); }
	public Component GetComponentInParent(Type type) { return game_object_.GetComponentInParent(type); }
	public T[] GetComponentsInParent<T>(bool includeInactive = false) { return game_object_.GetComponentsInParent<T>(includeInactive); }

	public void SendMessage(string methodName) { game_object_.SendMessage(methodName); }
	public void SendMessage(string methodName, object value) { game_object_.SendMessage(methodName, value); }
	public void SendMessage(string methodName, SendMessageOptions options) { game_object_.SendMessage(methodName, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { game_object_.SendMessage(methodName, value, options); }
	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { game_object_.SendMessageUpwards(methodName, value, options); }
	public void BroadcastMessage(string methodName) { game_object_.BroadcastMessage(methodName); }
	public void BroadcastMessage(string methodName, object parameter) { game_object_.BroadcastMessage(methodName, parameter); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { game_object_.BroadcastMessage(methodName, options); }
	public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { game_object_.BroadcastMessage(methodName, parameter, options); }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	internal override void DoDestroy() { EngineLoop.DestroyComponent(this); }
}
}

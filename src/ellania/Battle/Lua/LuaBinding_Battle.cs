/*
 * Exposes battle effects and full-screen fade quads to Lua scripts through binder class
 * attributes. EffectObject wraps a live effect and caches its transform and starting parent. Its
 * transform accessors return identity values, and its setters do nothing, once the effect is gone.
 * When the effect raises on_end or on_stop, the wrapper unsubscribes, restores the starting parent
 * and drops its references. FadeObject builds a large quad and forwards colour and alpha calls to
 * it until Destroy.
 */
using UnityEngine;
using UniLua;
using UniLuaBinder;
using ellania;
using ellania.Battle;

namespace ellania.Battle.Lua {
[Class("Battle.EffectObject")]
public class EffectObject : GetTransformInterface
{
	/// <summary>
	/// A null instance leaves the wrapper inert from the start: is_playing is false and every
	/// setter is skipped.
	/// </summary>
	public EffectObject(ellania.Battle.EffectObject instance)
	{
		instance_ = instance;

		if (instance_ != null) {
			this_transform_ = instance_.transform;
			// Recorded so OnStopOrEnd can reattach the transform after scripts reparent it through
			// the parent setter.
			original_parent_ = this_transform_.parent;
			instance_.on_end += OnStopOrEnd;
			instance_.on_stop += OnStopOrEnd;
		}
	}

	public Vector3 local_position {
		get
		{
			return this_transform_ != null ? this_transform_.localPosition : Vector3.zero;
		}
		set
		{
			if (this_transform_ != null) {
				this_transform_.localPosition = value;
			}
		}
	}

	public Vector3 position {
		get
		{
			return this_transform_ != null ? this_transform_.position : Vector3.zero;
		}
		set
		{
			if (this_transform_ != null) {
				this_transform_.position = value;
			}
		}
	}

	public Quaternion local_rotation {
		get
		{
			return this_transform_ != null ? this_transform_.localRotation : Quaternion.identity;
		}
		set
		{
			if (this_transform_ != null) {
				this_transform_.localRotation = value;
			}
		}
	}

	public Quaternion rotation {
		get
		{
			return this_transform_ != null ? this_transform_.rotation : Quaternion.identity;
		}
		set
		{
			if (this_transform_ != null) {
				this_transform_.rotation = value;
			}
		}
	}

	public Vector3 local_scale {
		get
		{
			return this_transform_ != null ? this_transform_.localScale : Vector3.one;
		}
		set
		{
			if (this_transform_ != null) {
				this_transform_.localScale = value;
			}
		}
	}

	public object parent {
		set {
			if (this_transform_ != null) {
				var trans_interface = value as GetTransformInterface;
				// Only null or a GetTransformInterface changes the parent, and null moves the
				// transform to the scene root; any other value is ignored.
				if (value == null || trans_interface != null) {
					this_transform_.parent = trans_interface != null ? trans_interface.GetTransform() : null;
				}
			}
		}
	}

	public bool is_playing {
		get {
			// Stays true until an end or stop event clears instance_.
			return instance_ != null;
		}
	}

	// particle_scale(self, scale, scale_lifetime)
	public static int particle_scale(ILuaState lua)
	{
		// Lua method syntax is expected: argument 1 is the self table holding the wrapper in
		// _this, argument 2 the scale, and argument 3 scale_lifetime, which defaults to false when
		// nil.
		if (!lua.IsTable(1)) {
			return lua.L_Error("particle_scale() is not static.");
		}

		lua.GetField(1, "_this");
		var impl = lua.ToObject(-1) as EffectObject;
		lua.Pop(1);

		float scale = (float)lua.ToNumber(2);

		bool scale_lifetime = false;
		if (!lua.IsNil(3)) {
			scale_lifetime = lua.ToBoolean(3);
		}

		if (impl.GetInstance() != null) {
			impl.GetInstance().SetScale(scale, scale_lifetime);
		}

		// Leaves only the self table on the stack and returns it as the single result.
		lua.SetTop(1);
		return 1;
	}

	public void Stop()
	{
		if (instance_ != null) {
			instance_.Stop();
		}
	}

	[NotBind]
	public Transform GetTransform()
	{
		return this_transform_;
	}

	public ellania.Battle.EffectObject GetInstance()
	{
		return instance_;
	}

	private void OnStopOrEnd(ellania.Battle.EffectObject effect_object)
	{
		// After the first event both handlers are removed, so this body runs once.
		if (instance_ != null) {
			instance_.on_end -= OnStopOrEnd;
			instance_.on_stop -= OnStopOrEnd;
			instance_ = null;

			// Restoring the parent before dropping the transform undoes any reparenting done by
			// scripts.
			this_transform_.parent = original_parent_;
			this_transform_ = null;
		}
	}

	private ellania.Battle.EffectObject instance_;
	private Transform this_transform_;
	private Transform original_parent_;
}

[Class("Battle.FadeObject")]
public class FadeObject
{
	/// <summary>
	/// Instances come only from Create, which always assigns fade_.
	/// </summary>
	private FadeObject() {}

	public Color color {
		get {
			return fade_.color;
		}
		set {
			fade_.SetColor(value);
		}
	}

	public float alpha {
		get {
			return fade_.color.a;
		}
		set {
			fade_.SetAlpha(value);
		}
	}

	public bool is_fading {
		get {
			return fade_.is_fading;
		}
	}

	public void ColorTo(Color color, float time)
	{
		fade_.FadeColorTo(color, time);
	}

	public void AlphaTo(float alpha, float time)
	{
		fade_.FadeAlphaTo(alpha, time);
	}

	public void Destroy()
	{
		if (fade_ != null) {
			GameObject.Destroy(fade_.gameObject);
			// Clearing fade_ makes later Destroy calls do nothing.
			fade_ = null;
		}
	}

	public static FadeObject Create()
	{
		var fade_object = new FadeObject();

		var o = new GameObject("FadeObject");
		o.layer = LayerMask.NameToLayer("Default");

		var t = o.transform;
		// The quad is placed at z = -30 and sized 10000 by 10000.
		t.position = new Vector3(0, 0, -30);

		fade_object.fade_ = o.AddComponent<FadeQuad>();
		fade_object.fade_.size_x = 10000;
		fade_object.fade_.size_y = 10000;

		return fade_object;
	}

	private FadeQuad fade_;
}

} // namespace ellania.Battle.Lua {

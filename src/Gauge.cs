/*
 * Base for gauges that keeps now between 0 and max and keeps max at or above 0, calling the
 * subclass's UpdateGauge only when a stored value actually changes.
 */
using UnityEngine;

public abstract class Gauge : MonoBehaviour {

	[SerializeField]
	private float now_ = 1.0f;

	[SerializeField]
	private float max_ = 1.0f;

	public float now {
		get { return now_; }
		set {
			if(value != now_){
				float new_value = Mathf.Clamp(value, 0f, max_);
				if(new_value != now_){
					now_ = new_value;
					UpdateGauge();
				}
			}
		}
	}

	public float max {
		get { return max_; }
		set {
			if(value != max_){
				float new_max = Mathf.Max(value, 0f);
				if(new_max != max_){
					max_ = new_max;
					
					// Lowering max pulls now down with it, and one UpdateGauge call covers both
					// changes.
					if(now_ > max_){
						now_ = max_;
					}

					UpdateGauge();
				}
			}
		}
	}
	
	abstract public void UpdateGauge();
}

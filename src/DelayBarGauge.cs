/*
 * Drives one or two BarGauges so that a value change shows at once and is then followed by a
 * trailing bar that catches up over delay_time_ seconds. The now setter stores the target and
 * updates the bar that jumps immediately; Update moves delayed_percent_ toward now_percent_ and
 * writes the trailing value; DelayEnd snaps both bars when they meet.
 */
using UnityEngine;

public class DelayBarGauge : MonoBehaviour {

	[SerializeField]
	private BarGauge gauge_;

	[SerializeField]
	private BarGauge secondaly_gauge_;

	[SerializeField]
	private float delay_time_ = 1.0f;

	private float now_, max_, delayed_;
	private float now_percent_;
	private float delayed_percent_;

	public BarGauge gauge{
		get { return gauge_; }
		set { SetGauge(value); }
	}

	public BarGauge secondaly_gauge{
		get { return secondaly_gauge_; }
		set { secondaly_gauge_ = value; }
	}
	
	public float now {
		get { return now_; }
		set {
			if(value != now_){
				float new_value = Mathf.Clamp(value, 0f, max_);
				if(new_value != now_){
					if(delay_time_ > 0f){
						now_ = new_value;
						now_percent_ = ClaculatePercent(now_, max_);
						if(secondaly_gauge_ != null){
							// With a second gauge, a drop sets the second gauge at once and leaves
							// gauge_ to trail down, while a rise sets gauge_ at once and the
							// second gauge trails up; without one, only Update moves gauge_.
							if(now_percent_ < delayed_percent_){
								secondaly_gauge_.now = now_;
							}else{
								gauge_.now = now_;
							}
						}
					}else{
						SetNowDirect(new_value);
					}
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
					
					if(now_ > max_){
						now_ = max_;
					}
					now_percent_ = ClaculatePercent(now_, max_);

					if(delayed_ > max_){
						delayed_ = max_;
					}
					delayed_percent_ = ClaculatePercent(delayed_, max_);
					
					if(gauge_ != null){
						gauge_.max = max_;
					}
					
					if(secondaly_gauge_ != null){
						secondaly_gauge_.max = max_;
					}
				}
			}
		}
	}

	public float delayed{
		get { return delayed_; }
	}

	public void SetNowDirect(float now)
	{
		now_ = now;
		delayed_ = now_;
		now_percent_ = ClaculatePercent(now_, max_);
		delayed_percent_ = now_percent_;
		
		if(gauge_ != null){
			gauge_.now = now_;
		}
		
		if(secondaly_gauge_ != null){
			secondaly_gauge_.now = now_;
		}
	}

	void Awake()
	{
		if(gauge_ == null){
			gauge_ = GetComponent<BarGauge>();
		}
		SetGauge(gauge_);
	}

	void Update()
	{
		if(now_percent_ != delayed_percent_){
			if(delay_time_ > 0f){
				BarGauge gauge = gauge_;
				// The rate is in fractions of the full bar per second, so an empty-to-full change
				// takes delay_time_ seconds. Example: max 100, delay 1, now 80 to 50 covers 0.3 of
				// the bar in about 0.3 seconds.
				float speed = Time.deltaTime / delay_time_;
				bool is_end = false;
				
				if(delayed_percent_ < now_percent_){
					if(secondaly_gauge_ != null){
						gauge = secondaly_gauge_;
					}
					
					delayed_percent_ += speed;
					if(delayed_percent_ >= now_percent_){
						is_end = true;
					}
					
				}else{
					delayed_percent_ -= speed;
					if(delayed_percent_ <= now_percent_){
						is_end = true;
					}
				}
				
				if(is_end){
					DelayEnd();
				}else{
					delayed_ = delayed_percent_ * max_;
					if(gauge != null) {
						gauge.now = delayed_;
					}
				}
				
			}else{
				DelayEnd();
			}
		}
	}

	private void DelayEnd()
	{
		delayed_ = now_;
		delayed_percent_ = now_percent_;
		
		if(gauge_ != null){
			gauge_.now = now_;
		}
		
		if(secondaly_gauge_ != null){
			secondaly_gauge_.now = now_;
		}
	}


	private void SetGauge(BarGauge gauge)
	{
		gauge_ = gauge;
		if(gauge_ != null){
			gauge_.max = max_;
			gauge_.now = delayed_;
		}
	}
	
	private void SetSecondalyGauge(BarGauge gauge)
	{
		secondaly_gauge_ = gauge;
		if(secondaly_gauge_ != null){
			secondaly_gauge_.max = max_;
			secondaly_gauge_.now = now_;
		}
	}

	private static float ClaculatePercent(float value, float total)
	{
		// A zero total gives 0 rather than dividing by zero, which is the case before max is first
		// set.
		return (total != 0.0f)? value / total : 0.0f;	
	}
}

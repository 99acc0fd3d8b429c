/*
 * Fixed-capacity double-ended queue over an array: items are added or removed at either end while
 * first_index_ and last_index_ move around the array, wrapping at Capacity. When the buffer is
 * full, adding at one end overwrites the item at the other end instead of growing. The indexer,
 * ToArray and the enumerator all count positions from first_index_, so they read items in
 * first-to-last order.
 */
using UnityEngine;
using System.Collections;

public class CircularBuffer<T> :IEnumerable, System.Collections.Generic.IEnumerable<T>  {
	
	private T[] buffer_;

	private int count_;
	private int first_index_;
	private int last_index_;

	/// <summary>
	/// Chosen once in the constructor: a bit mask when the capacity is a power of two, otherwise a
	/// modulo; both map an offset from the first item to an array slot.
	/// </summary>
	private System.Func<int, int> index_calculator_;

	public CircularBuffer(int size)
	{
		buffer_ = new T[size];

		if(IsPowerOfTwo(size) == true){
			index_calculator_ = IndexCalculatorPowerOfTwo;
		}
		else{
			index_calculator_ = IndexCalculatorSurplus;
		}
	}
	
	#region IEnumerable Members
	
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
	
	#endregion
	
	
	#region Accessor
	
	public int Capacity {
		get{ return buffer_.Length; }
	}
	
	public int Count {
		get{ return count_; }
	}
	
	public T this[int index] {
		get {
			return buffer_[index_calculator_(index)];
		}
		set {
			buffer_[index_calculator_(index)] = value;
		}
	}
	
	#endregion
	
	public void Clear()
	{
		for(int i = 0; i < buffer_.Length; ++i){
			buffer_[i] = default(T);
		}
		count_ = 0;
		
		first_index_ = 0;
		last_index_ = 0;
	}
	
	public void AddFirst(T value)
	{
		// With at most one item, first_index_ equals last_index_, so the first add into an empty
		// buffer writes at the shared slot without moving either index.
		if(count_ <= 0){
			++count_;

		}else{

			--first_index_;

			if(first_index_ < 0){
				first_index_ = buffer_.Length - 1;
			}

			if(first_index_ != last_index_){
				++count_;
			}else{
				--last_index_;
				if(last_index_ < 0){
					last_index_ = buffer_.Length - 1;
				}
			}

		}
		
		buffer_[first_index_] = value;
	}
	
	public void AddLast(T value)
	{
		if(count_ <= 0){
			++count_;
			
		}else{
			
			++last_index_;
			if(last_index_ >= buffer_.Length){
				last_index_ = 0;
			}

			// Meeting first_index_ means the buffer was full, so the item at the far end is
			// dropped by advancing first_index_. Example: capacity 3 holding A,B,C in slots 0..2,
			// AddLast(D) wraps last to 0, first moves to 1, slot 0 becomes D, giving B,C,D with
			// Count still 3.
			if(first_index_ != last_index_){
				++count_;

			}else{

				++first_index_;

				if(first_index_ >= buffer_.Length){
					first_index_ = 0;
				}

			}

		}
		
		buffer_[last_index_] = value;
	}
	
	public void RemoveFirst()
	{
		if(count_ > 0){
			buffer_[first_index_] = default(T);

			--count_;

			// When the last item goes, the index stays put, keeping first_index_ equal to
			// last_index_ for the next add.
			if(count_ > 0){
				++first_index_;
				if(first_index_ >= buffer_.Length){
					first_index_ = 0;
				}
			}
		}
	}
	
	public void RemoveLast()
	{
		if(count_ > 0){
			buffer_[last_index_] = default(T);

			--count_;

			if(count_ > 0){
				--last_index_;
				if(last_index_ < 0){
					last_index_ = buffer_.Length - 1;
				}
			}
		}
	}
	
	public T PeekFirst()
	{
		if(count_ > 0){
			return buffer_[first_index_];
		}
		
		return default(T);
	}
	
	public T PeekLast()
	{
		if(count_ > 0){
			return buffer_[last_index_];
		}
		
		return default(T);
	}
	
	public T[] ToArray()
	{
		T[] values = new T[count_];
		
		if(count_ > 0){
			int index = first_index_;
			for(int i = 0; i < count_; ++i){
				values[i] = buffer_[index];

				if(index == last_index_){
					break;
				}

				++index;
				if(index >= buffer_.Length){
					index = 0;
				}
			}
		}
		
		return values;
	}
	
	public System.Collections.Generic.IEnumerator<T> GetEnumerator()
	{
		if(count_ > 0){
			int index = first_index_;
			while(true){
				yield return buffer_[index];
				
				if(index == last_index_){
					break;
				}
				
				++index;
				if(index >= buffer_.Length){
					index = 0;
				}
			}
		}
	}

	private int IndexCalculatorSurplus(int index)
	{
		return (first_index_ + index) % buffer_.Length;
	}

	/// <summary>
	/// Example: capacity 8, first_index_ 6, index 3 gives 9 &amp; 7 = 1, the same slot that 9 % 8
	/// gives.
	/// </summary>
	private int IndexCalculatorPowerOfTwo(int index)
	{
		return (first_index_ + index) & (buffer_.Length - 1);
	}

	private static bool IsPowerOfTwo(int number)
	{
		return (number != 0) && ((number & (number - 1)) == 0);
	}
}

/// <summary>
/// アニメーションインターフェース.
/// </summary>
public interface IAnimation
{
	/// <summary>アニメーション再生</summary>
	void play();

	/// <summary>逆回転再生</summary>
	void reverse();

	/// <summary>アニメーション終了判定</summary>
	bool isEnd();
}

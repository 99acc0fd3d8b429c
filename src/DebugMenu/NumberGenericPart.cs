using UnityEngine;

namespace DebugMenu {
    /// <summary>
    /// Supplies the arithmetic for a numeric type T, because C# generics cannot apply +, - or
    /// comparisons to T directly.
    /// </summary>
    public interface NumberGenericPart<T> {
        /// <summary>
        /// 最小値最大値内に数値を変換して返します。
        /// </summary>
        /// <param name="value">変換前の値。</param>
        /// <param name="min">最小値。</param>
        /// <param name="max">最大値。</param>
        T Clamp(T value, T min, T max);

        /// <summary>
        /// 足し算を実行します。
        /// </summary>
        /// <param name="lhs">足される側。</param>
        /// <param name="rhs">足す側。</param>
        /// <returns>実行結果。</returns>
        T Add(T lhs, T rhs);

        /// <summary>
        /// 引き算を実行します。
        /// </summary>
        /// <param name="lhs">引かれる側。</param>
        /// <param name="rhs">引く側。</param>
        /// <returns>実行結果。</returns>
        T Sub(T lhs, T rhs);
    }
}
